// Stands in for UnityEngine's asset classes (Material, Texture, Texture2D, TextAsset) and RenderSettings and Cursor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material()
        {
        }

        /// <summary>
        /// Copies only the name, color, main texture and set floats, while Unity's copy takes the
        /// shader and all its properties.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
        }

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;

        internal override Object Clone() => new Material(this);
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int ApplyCount { get; private set; }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            if (colors.Length < pixels.Length)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            Array.Copy(colors, pixels, pixels.Length);
        }

        /// <summary>
        /// Only counts calls, while Unity's Apply uploads the set pixels to the GPU.
        /// </summary>
        public void Apply() { ApplyCount++; }

        internal override Object Clone()
        {
            var copy = new Texture2D(width, height);
            pixels.CopyTo(copy.pixels, 0);
            return copy;
        }
    }

    public class TextAsset : Object
    {
    }

    public sealed class RenderSettings : Object
    {
        static RenderSettings()
        {
            UnityStandIn.Host.Resetting += () => skybox = null;
        }

        RenderSettings()
        {
        }

        public static Material skybox { get; set; }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        static Cursor()
        {
            UnityStandIn.Host.Resetting += () => { lockState = CursorLockMode.None; visible = true; };
        }

        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }
}
