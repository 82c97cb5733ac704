// Stand-in for the Unity engine (UnityEngine): time, input and picking. The host sets the input of each
// frame and names the collider under the pointer; there is no renderer to cast rays into.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Return, Q, A, D, LeftArrow, RightArrow }

    /// <summary>What the host sets: keys and pad buttons pressed in this frame, keys held, the
    /// Horizontal axis, the left button released and the pointer's pixel.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static float horizontal;
        public static bool mouseUp;
        public static Vector3 mousePosition;

        public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Count > 0; } }

        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0f; }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void ClearFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            mouseUp = false;
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public class Collider : Component { }
    public class CapsuleCollider : Collider { }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The collider the host says is under the pointer.</summary>
        public static Collider underPointer;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (underPointer != null && underPointer.gameObject.activeInHierarchy)
                hitInfo.collider = underPointer;
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = transform.position, direction = transform.rotation * new Vector3(0f, 0f, 1f) };
        }
    }
}
