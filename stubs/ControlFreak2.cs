// Stand-in for the ControlFreak2 touch-controls package: the joystick's state binding and CF2Input's tap.
using UnityEngine;

namespace ControlFreak2
{
    public class JoyStateBinding
    {
        public bool enabled = true;
    }

    public class TouchJoystick : MonoBehaviour
    {
        public JoyStateBinding joyStateBinding = new JoyStateBinding();
    }

    public static class CF2Input
    {
        public static bool GetMouseButtonDown(int button) { return Input.GetMouseButtonDown(button); }
    }
}
