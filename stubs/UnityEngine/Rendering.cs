// Stand-in for the Unity engine: renderers, materials, textures, sprites, meshes, lights and text meshes as data holders (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] private Material instance;

        // Unity gives each renderer its own copy of the material once it is asked for.
        public Material material
        {
            get
            {
                if (instance == null)
                    instance = sharedMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial);
                return instance;
            }
            set { instance = sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
    }

    public class Material : Object
    {
        private Dictionary<string, object> properties = new Dictionary<string, object>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return properties.TryGetValue("_MainTex", out object t) ? (Texture)t : null; }
            set { properties["_MainTex"] = value; }
        }

        public Color GetColor(string propertyName)
        {
            return properties.TryGetValue(propertyName, out object c) ? (Color)c : Color.white;
        }

        public float GetFloat(string propertyName)
        {
            return properties.TryGetValue(propertyName, out object f) ? (float)f : 0f;
        }

        public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
        public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
        public void SetTexture(string propertyName, Texture value) { properties[propertyName] = value; }
        public void SetVector(string propertyName, Vector4 value) { properties[propertyName] = value; }
    }

    public sealed class Shader : Object
    {
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    // Pixels are not kept: a blank texture of a size, encoded as a blank image and sized from the images it loads.
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        // Takes the size of a PNG or JPEG image.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24)
                return false;
            if (data[0] == 0x89 && data[1] == (byte)'P')
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return true;
            }
            for (int i = 2; i + 9 < data.Length && data[0] == 0xFF && data[1] == 0xD8; i += 2 + BigEndian(data, i + 2, 2))
            {
                if (data[i] == 0xFF && (data[i + 1] == 0xC0 || data[i + 1] == 0xC2))
                {
                    height = BigEndian(data, i + 5, 2);
                    width = BigEndian(data, i + 7, 2);
                    return true;
                }
            }
            return false;
        }

        // A black RGB image of the texture's size.
        public byte[] EncodeToPNG()
        {
            var raw = new System.IO.MemoryStream();
            using (var zlib = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                    zlib.Write(row, 0, row.Length);
            }
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var header = new byte[13];
            Put(header, 0, width, 4);
            Put(header, 4, height, 4);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // A mid-grey baseline JPEG of the texture's size: one grey channel, every block its DC level with no detail.
        public byte[] EncodeToJPG()
        {
            var jpg = new System.IO.MemoryStream();
            var head = new System.Collections.Generic.List<byte> { 0xFF, 0xD8, 0xFF, 0xDB, 0, 67, 0 };
            for (int i = 0; i < 64; i++)
                head.Add(1);
            head.AddRange(new byte[] { 0xFF, 0xC0, 0, 11, 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 1, 1, 0x11, 0 });
            foreach (byte table in new byte[] { 0x00, 0x10 })
            {
                head.AddRange(new byte[] { 0xFF, 0xC4, 0, 20, table, 1 });
                head.AddRange(new byte[16]);
            }
            head.AddRange(new byte[] { 0xFF, 0xDA, 0, 8, 1, 1, 0x00, 0, 63, 0 });
            jpg.Write(head.ToArray(), 0, head.Count);
            int blocks = ((width + 7) / 8) * ((height + 7) / 8);
            int bits = blocks * 2;
            var scan = new byte[(bits + 7) / 8];
            if (bits % 8 != 0)
                scan[scan.Length - 1] = (byte)(0xFF >> (bits % 8));
            jpg.Write(scan, 0, scan.Length);
            jpg.Write(new byte[] { 0xFF, 0xD9 }, 0, 2);
            return jpg.ToArray();
        }

        private static int BigEndian(byte[] data, int at, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
                value = value << 8 | data[at + i];
            return value;
        }

        private static void Put(byte[] data, int at, int value, int count)
        {
            for (int i = 0; i < count; i++)
                data[at + i] = (byte)(value >> (8 * (count - 1 - i)));
        }

        private static void Chunk(System.IO.Stream png, string type, byte[] data)
        {
            var bytes = new byte[12 + data.Length];
            Put(bytes, 0, data.Length, 4);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, bytes, 4);
            data.CopyTo(bytes, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= bytes[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Put(bytes, 8 + data.Length, (int)~crc, 4);
            png.Write(bytes, 0, bytes.Length);
        }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class Light : Behaviour
    {
    }

    public sealed class TextMesh : Component
    {
        public string text;
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public sealed class Canvas : Behaviour
    {
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2
    }

    public sealed class AnimationState
    {
        public WrapMode wrapMode = WrapMode.Once;
        public float speed = 1f;
        public float length = 1f;
        internal float startTime;
        internal bool playing;

        public float time
        {
            get { return (Time.time - startTime) * speed; }
            set { startTime = Time.time - value / (speed == 0f ? 1f : speed); }
        }

        internal bool IsPlaying
        {
            get { return playing && (wrapMode == WrapMode.Loop || time < length); }
        }
    }

    // Clips are known by name only; each plays for its state's length (a second unless set).
    public sealed class Animation : Behaviour
    {
        public string clip = "";
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                    states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in states.Values)
                {
                    if (state.IsPlaying)
                        return true;
                }
                return false;
            }
        }

        public bool Play()
        {
            return Play(clip);
        }

        public bool Play(string animation)
        {
            foreach (AnimationState other in states.Values)
                other.playing = false;
            AnimationState state = this[animation];
            state.time = 0f;
            state.playing = true;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }
    }

    public sealed class ParticleSystem : Component
    {
        public float startSize = 1f;
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
