// Stand-in for the Unity engine (UnityEngine): random numbers, the log, mouse input, frame time,
// the screen, renderers and materials, meshes, text meshes, textures and the inspector attributes.
// Input is set only by the host (the example, a test); nothing is drawn.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(1);

        /// <summary>Makes the numbers that follow repeat for the same seed.</summary>
        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>An int from min up to but not including max; min when max is not above it.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : min + generator.Next(max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Input
    {
        /// <summary>Host side: the mouse button pressed in this frame, or -1.</summary>
        public static int buttonDownThisFrame = -1;

        /// <summary>Host side sets it: the mouse position in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) { return button == buttonDownThisFrame; }
    }

    public static class Time
    {
        /// <summary>Every frame lasts 0.02 seconds.</summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public class Material
    {
        public Color color = Color.white;

        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public class Renderer : Component
    {
        Material shared = new Material();
        Material own;

        /// <summary>The first read gives this renderer its own copy of its material.</summary>
        public Material material
        {
            get { return own ?? (own = new Material(shared)); }
        }

        public Material sharedMaterial { get { return own ?? shared; } }

        internal override void CopyTo(Component clone, Func<object, object> remap)
        {
            ((Renderer)clone).shared = sharedMaterial;
        }
    }

    public class Mesh
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];

        public int vertexCount { get { return vertices.Length; } }

        internal Mesh Copy()
        {
            return new Mesh { vertices = (Vector3[])vertices.Clone(), triangles = (int[])triangles.Clone(), colors = (Color[])colors.Clone() };
        }
    }

    public class MeshFilter : Component
    {
        Mesh shared = new Mesh();
        Mesh own;

        /// <summary>The first read gives this filter its own copy of its mesh.</summary>
        public Mesh mesh
        {
            get { return own ?? (own = shared.Copy()); }
        }

        public Mesh sharedMesh { get { return own ?? shared; } }

        internal override void CopyTo(Component clone, Func<object, object> remap)
        {
            ((MeshFilter)clone).shared = sharedMesh;
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Texture2D : Object
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

        /// <summary>The pixel at (x, y), counted from the bottom left, coordinates clamped to the image.</summary>
        public Color GetPixel(int x, int y)
        {
            x = Math.Max(0, Math.Min(width - 1, x));
            y = Math.Max(0, Math.Min(height - 1, y));
            return pixels[y * width + x];
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
