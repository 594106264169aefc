// Stand-in for UnityEngine's built-in components: audio, physics bodies and colliders, Animator, particles, camera, GUI and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class RenderTexture : Texture { }

    // Sound output is not rebuilt: a source keeps its state and prints what the player would hear change.
    public class AudioSource : Behaviour
    {
        bool muted;
        public AudioClip clip { get; set; }

        public bool mute
        {
            get { return muted; }
            set
            {
                if (muted != value) Debug.Log("[audio] " + name + (value ? " muted" : " unmuted"));
                muted = value;
            }
        }

        public void Play()
        {
            Debug.Log("[audio] " + name + " plays " + (clip ? clip.name : "nothing") + (mute ? " (muted)" : ""));
        }

        /// <summary>
        /// Stop and PlayOneShot are empty here. In Unity, Stop halts the source and PlayOneShot
        /// plays the clip once over whatever is playing; here nothing stops and a one-shot prints
        /// nothing.
        /// </summary>
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    // The scene's ears; it prints when it is switched off or on.
    public class AudioListener : Behaviour { }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Here isPlaying only ever turns true, while Unity's turns false once the system stops or
        /// its particles have all ended.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        /// <summary>
        /// The body jumps to the position at once here, while Unity moves it during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class SphereCollider : Collider { }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        internal Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public enum AvatarIKGoal { LeftHand = 2, RightHand = 3 }
    public enum AvatarTarget { LeftFoot = 2 }

    public struct MatchTargetWeightMask
    {
        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight) { }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // The state machine is not rebuilt: parameters, weights and IK goals are kept, Play sets the state.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        readonly List<(string state, StateMachineBehaviour behaviour)> behaviours = new List<(string, StateMachineBehaviour)>();
        string state = "";

        public IReadOnlyDictionary<string, object> Parameters { get { return parameters; } }

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetTrigger(string name) { parameters[name] = "trigger"; }
        public void SetLayerWeight(int layer, float weight) { layerWeights[layer] = weight; }
        public float GetLayerWeight(int layer) { return layerWeights.TryGetValue(layer, out float w) ? w : layer == 0 ? 1 : 0; }

        /// <summary>
        /// The IK weight and rotation setters store nothing here, and MatchTarget below does
        /// nothing, while Unity uses them to pose and move the character.
        /// </summary>
        public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float weight) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { ikPositions[goal] = position; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) { }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return ikPositions.TryGetValue(goal, out Vector3 p) ? p : Vector3.zero; }

        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget target, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }

        public void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour) { behaviours.Add((stateName, behaviour)); }

        public void Play(string stateName)
        {
            foreach (var b in behaviours.FindAll(b => b.state == state)) b.behaviour.OnStateExit(this, new AnimatorStateInfo(state), 0);
            state = stateName;
            foreach (var b in behaviours.FindAll(b => b.state == state)) b.behaviour.OnStateEnter(this, new AnimatorStateInfo(state), 0);
        }
    }

    public class Camera : Behaviour { }

    public class Shader : Object
    {
        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        public Material(Shader shader) { }
        public void SetTexture(string name, Texture value) { }
        public void SetFloat(string name, float value) { }
    }

    public static class Graphics
    {
        /// <summary>
        /// Blit leaves dest as it was, while Unity renders source into it through the material.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
    }

    public enum TextAnchor { UpperLeft = 0 }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { Engine.AddLabel(text); }
    }
}
