// Stand-in for the engine's rendering modules (UnityEngine.Camera, Light, Canvas, Material, Sprite,
// Texture2D, Cubemap, the renderers, TextMesh, RenderSettings, DynamicGI, QualitySettings) and the
// UnityEngine.Rendering enums: plain state holders, nothing is drawn. Texture2D encodes a real
// (blank) PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Cubemap : Object
    {
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Object
    {
        readonly int width, height;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Copies nothing, where Unity reads that screen area into the texture; this and the empty
        /// Apply leave EncodeToPNG's output black.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        // A real PNG of the texture's size: 8-bit RGB, every pixel black (nothing was rendered).
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var chunk = new byte[8 + data.Length];
            WriteInt(chunk, 0, data.Length);
            for (int k = 0; k < 4; k++)
            {
                chunk[4 + k] = (byte)type[k];
            }
            Array.Copy(data, 0, chunk, 8, data.Length);
            var crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(chunk, 4, chunk.Length - 4));
            s.Write(chunk, 0, chunk.Length);
            s.Write(crc, 0, 4);
        }

        static uint Crc32(byte[] b, int from, int count)
        {
            uint c = 0xFFFFFFFF;
            for (int k = from; k < from + count; k++)
            {
                c ^= b[k];
                for (int bit = 0; bit < 8; bit++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
            }
            return ~c;
        }
    }

    public class Camera : Behaviour
    {
        // The first enabled camera tagged "MainCamera" among the loaded objects.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;

        /// <summary>
        /// Draws nothing, unlike Unity, which renders the camera's view.
        /// </summary>
        public void Render()
        {
        }
    }

    public enum LightShadows
    {
        None = 0,
        Soft = 2
    }

    public class Light : Behaviour
    {
        public LightShadows shadows { get; set; } = LightShadows.Soft;
    }

    public class Canvas : Behaviour
    {
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Each renderer starts with three empty materials, whatever its mesh.
        /// </summary>
        Material[] slots = { new Material(), new Material(), new Material() };

        public bool enabled { get; set; } = true;

        public Material[] materials
        {
            // The same Material objects come back in a fresh array; Unity's materials getter
            // instead gives the renderer its own copies of them.
            get { return (Material[])slots.Clone(); }
            set { slots = (Material[])value.Clone(); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])slots.Clone(); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static float ambientIntensity { get; set; } = 1f;
        public static Rendering.DefaultReflectionMode defaultReflectionMode { get; set; }
        public static Cubemap customReflection { get; set; }
    }

    public static class DynamicGI
    {
        /// <summary>
        /// Does nothing; Unity recomputes the ambient lighting from the current skybox.
        /// </summary>
        public static void UpdateEnvironment()
        {
        }
    }

    public static class QualitySettings
    {
        internal static int level = 2;

        public static string[] names => Application.Info("qualityNames").Split(',');

        public static int antiAliasing { get; set; }

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = Mathf.Clamp(index, 0, names.Length - 1);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum DefaultReflectionMode
    {
        Skybox = 0,
        Custom = 1
    }

    public enum GraphicsDeviceType
    {
        OpenGLES3 = 11
    }
}
