// Stands in for the Unity engine: Camera (a simple perspective model over the Screen size),
// renderers, Material (a dictionary of properties) and Shader, textures, Sprite, LineRenderer, SpriteAtlas.
// Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1;
        /// <summary>
        /// Does nothing, unlike Unity, which draws the camera's view into its target texture or the
        /// screen.
        /// </summary>
        public void Render() { }

        // The enabled, active camera tagged MainCamera.
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        // Viewport (0..1, 0..1, z = distance along forward) <-> camera-local point.
        float TanHalfFov => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        Vector3 ViewportToLocal(Vector3 v)
        {
            float t = TanHalfFov;
            return new Vector3((2 * v.x - 1) * t * aspect * v.z, (2 * v.y - 1) * t * v.z, v.z);
        }
        Vector3 LocalToViewport(Vector3 l)
        {
            float t = TanHalfFov, z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3((l.x / (t * aspect * z) + 1) / 2, (l.y / (t * z) + 1) / 2, l.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p) => LocalToViewport(Quaternion.Inverse(transform.rotation) * (p - transform.position));
        public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + transform.rotation * ViewportToLocal(v);
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        public Ray ViewportPointToRay(Vector3 v)
        {
            var near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(near, ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1)) - near);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }

    public class Shader : Object
    {
        internal Shader() { }
        /// <summary>
        /// Unity gives null for a shader name it cannot find; this stub makes a new Shader for any
        /// name, so the result is never null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    // Properties are kept by name.
    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        internal Material() { }
        public Material(Shader shader) { name = shader?.name ?? ""; }
        public Material(Material source) { foreach (var p in source.m_props) m_props[p.Key] = p.Value; name = source.name; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        T Get<T>(string n, T def) => m_props.TryGetValue(n, out var v) && v is T t ? t : def;
        public void SetFloat(string n, float v) => m_props[n] = v;
        public float GetFloat(string n) => Get(n, 0f);
        public void SetColor(string n, Color v) => m_props[n] = v;
        public void SetTexture(string n, Texture v) => m_props[n] = v;
        public Texture GetTexture(string n) => Get<Texture>(n, null);
        public void SetTextureOffset(string n, Vector2 v) => m_props[n + "_ST_offset"] = v;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 64;
        public virtual int height { get; set; } = 64;
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        // Nothing is drawn, so the pixels read stay blank.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
        // Accepts a PNG; its header gives the size.
        public bool LoadImage(byte[] data)
        {
            // Only data that starts like a PNG is accepted; Unity also loads JPG data, which
            // returns false here. No pixels are decoded: only the width and height are read from
            // the IHDR header bytes.
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
        // Nothing is drawn: a sprite is known by its name.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture?.name ?? "" };
    }

    public class Renderer : Component
    {
        Material[] m_shared = new Material[0];
        bool m_instanced;
        // No meshes: a unit cube scaled by the object's scale.
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public Material sharedMaterial { get => m_shared.Length > 0 ? m_shared[0] : null; set { m_shared = new[] { value }; m_instanced = false; } }
        public Material[] sharedMaterials { get => (Material[])m_shared.Clone(); set { m_shared = (Material[])(value ?? new Material[0]).Clone(); m_instanced = false; } }
        // Reading or setting .material gives this renderer its own copies, as in Unity.
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { m_shared = new[] { Copy(value) }; m_instanced = true; }
        }
        public Material[] materials
        {
            get { Instance(); return sharedMaterials; }
            set { m_shared = (value ?? new Material[0]).Select(Copy).ToArray(); m_instanced = true; }
        }
        static Material Copy(Material m) => m == null ? null : new Material(m) { name = m.name + " (Instance)" };
        void Instance()
        {
            if (m_instanced) return;
            m_shared = m_shared.Select(Copy).ToArray();
            m_instanced = true;
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[2];
        public int positionCount { get => m_positions.Length; set => Array.Resize(ref m_positions, Math.Max(0, value)); }
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void SetPosition(int index, Vector3 position) => m_positions[index] = position;
        public Vector3 GetPosition(int index) => m_positions[index];
        public void SetVertexCount(int count) => positionCount = count;
        /// <summary>
        /// Both widths are ignored; Unity's SetWidth sets startWidth and endWidth.
        /// </summary>
        public void SetWidth(float start, float end) { }
    }

    public class ReflectionProbe : Behaviour { }
}

namespace UnityEngine.U2D
{
    // No art is packed here: each sprite asked for is a blank one of that name.
    public class SpriteAtlas : Object
    {
        /// <summary>
        /// Unity gives null for a name that is not in the atlas; here every name yields a sprite.
        /// </summary>
        public Sprite GetSprite(string name) => (Sprite)ResourceStore.Blank(typeof(Sprite), name);
    }
}

namespace UnityEngine.XR.WSA
{
    // Only named by a using in the game.
    public sealed class WorldAnchor : Component { }
}
