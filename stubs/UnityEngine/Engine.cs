// Stand-in for Unity: time, input, logging, the camera, sprites and sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        // Scaled seconds of this frame, and since the session began.
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode
    {
        A, D, F, I, P, S, W, X, Z, Space, F1, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1
    }

    /// <summary>
    /// The frame's input. The host presses keys and buttons, and releases them all at once; presses
    /// and releases count as down and up for the next frame only.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static float scrollWheel;
        public static bool pointerOverUI;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);

        public static float GetAxisRaw(string axisName)
        {
            return axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow)
                : Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse ScrollWheel" ? scrollWheel : GetAxisRaw(axisName);
        }

        static float Axis(KeyCode plus, KeyCode plusArrow, KeyCode minus, KeyCode minusArrow)
        {
            return (GetKey(plus) || GetKey(plusArrow) ? 1 : 0) - (GetKey(minus) || GetKey(minusArrow) ? 1 : 0);
        }

        public static void Press(KeyCode key)
        {
            if (held.Add(key))
            {
                down.Add(key);
            }
        }

        // Lets go of every key and button, the wheel and the UI.
        public static void Release()
        {
            up.UnionWith(held);
            held.Clear();
            scrollWheel = 0;
            pointerOverUI = false;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            Release();
            EndFrame();
            mousePosition = default;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Editor drawing: draws nothing here.
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// An orthographic camera over a fixed screen of 1600 x 900 pixels.
    /// </summary>
    public class Camera : Behaviour
    {
        const float screenWidth = 1600, screenHeight = 900;
        public float orthographicSize = 5;
        public float aspect => screenWidth / screenHeight;

        public static Camera main => Host.objects.Where(go => go.activeSelf && go.tag == "MainCamera")
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled);

        // The screen point's z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x / screenWidth - 0.5f) * 2 * orthographicSize * aspect,
                centre.y + (position.y / screenHeight - 0.5f) * 2 * orthographicSize, centre.z + position.z);
        }
    }

    public class Sprite : Object
    {
    }

    // Draws nothing: its size is the placeholder art's, set by the scene.
    public class SpriteRenderer : Behaviour
    {
        public Vector3 size;
        public Bounds bounds => new Bounds(transform.position, size);
    }

    // Stand-in for the sound device: says that the sound played.
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("sound played");
        }
    }
}
