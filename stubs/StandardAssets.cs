// Stand-in for Unity's Standard Assets: the third-person character and its user control, and cross-platform input.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    // The character's movement is physics and animation, not rebuilt: it keeps the state that the game's scripts set.
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public static ThirdPersonCharacter Instance;
        public bool sprint, climbing, climbingPipe, reduceSpeed, performingAction, turningOnPipe;
        public float m_ForwardAmount;
        public bool m_IsGrounded;

        void Awake()
        {
            Instance = this;
        }
    }

    public class ThirdPersonUserControl : MonoBehaviour
    {
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();

        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetButtonUp(string name) { buttons[name] = false; }
    }

    public class ButtonHandler : MonoBehaviour
    {
    }
}
