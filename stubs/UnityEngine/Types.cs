// Stand-in for Unity's engine: the values, assets, input and log that the game's scripts use. There
// is no art: loading a resource gives a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public record struct Vector2Int(int x, int y)
    {
        public override string ToString() => "(" + x + ", " + y + ")";
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static float Distance(Vector3 a, Vector3 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    }

    /// <summary>Two colliders overlap while their world positions are closer than their radii added.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>A blank placeholder of the type, named by the path's last part.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Keys and touches are set by the host and last for the next frame only.</summary>
    public static class Input
    {
        static readonly List<KeyCode> pressed = new List<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        public static void Press(KeyCode key) => pressed.Add(key);
        public static void AddTouch(Touch touch) => touches.Add(touch);

        internal static void Clear()
        {
            pressed.Clear();
            touches.Clear();
        }
    }

    /// <summary>Its size is set by the host.</summary>
    public static class Screen
    {
        public static int width, height;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
