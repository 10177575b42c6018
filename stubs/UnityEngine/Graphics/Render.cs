// Stand-in for the Unity engine (UnityEngine): shaders, materials, meshes and renderers kept as data.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>
        /// Any name gives a new shader carrying that name in this stub, even a name that matches no
        /// shader, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };

        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
                return id;
            }
        }
    }

    public class Material : Object
    {
        static readonly int MainTex = Shader.PropertyToID("_MainTex");
        readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : string.Empty;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            name = source.name;
            foreach (var pair in source.textures) textures[pair.Key] = pair.Value;
        }

        public Texture mainTexture { get => GetTexture(MainTex); set => SetTexture(MainTex, value); }

        public void SetTexture(int nameID, Texture value) => textures[nameID] = value;
        public Texture GetTexture(int nameID) => textures.TryGetValue(nameID, out var t) ? t : null;
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];

        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = (Vector3[])value.Clone(); }
        public Vector2[] uv { get => (Vector2[])m_Uv.Clone(); set => m_Uv = (Vector2[])value.Clone(); }

        internal Mesh Copy() => new Mesh { name = name + " Instance", m_Vertices = m_Vertices, m_Uv = m_Uv };

        internal Vector2 UvCentre()
        {
            var c = Vector2.zero;
            foreach (var p in m_Uv) c += p;
            return c / m_Uv.Length;
        }

        internal string UvRect()
        {
            if (m_Uv.Length == 0) return null;
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (var p in m_Uv)
            {
                x0 = Math.Min(x0, p.x); y0 = Math.Min(y0, p.y);
                x1 = Math.Max(x1, p.x); y1 = Math.Max(y1, p.y);
            }
            string R(float v) => Math.Round(v, 3).ToString(CultureInfo.InvariantCulture);
            return "uv(" + R(x0) + "," + R(y0) + "," + R(x1) + "," + R(y1) + ")";
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        [NonSerialized] bool instanced;

        public Mesh sharedMesh { get => m_Mesh; set { m_Mesh = value; instanced = false; } }

        // Like Unity, the first read of mesh gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (!instanced) { m_Mesh = m_Mesh == null ? new Mesh() : m_Mesh.Copy(); instanced = true; }
                return m_Mesh;
            }
            set { m_Mesh = value; instanced = true; }
        }
    }

    public class Renderer : Component, IShown
    {
        [SerializeField] Material m_Material;
        [SerializeField] bool m_Enabled = true;
        [NonSerialized] bool instanced;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public Material sharedMaterial { get => m_Material; set { m_Material = value; instanced = false; } }

        // Like Unity, the first read of material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    m_Material = m_Material == null ? new Material(Shader.Find("Standard")) : new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    instanced = true;
                }
                return m_Material;
            }
            set { m_Material = value; instanced = true; }
        }

        public string Shows()
        {
            if (!enabled || !gameObject.activeInHierarchy) return null;
            var filter = GetComponent<MeshFilter>();
            if (filter == null || filter.sharedMesh == null) return null;
            var tex = m_Material != null ? m_Material.mainTexture as Texture2D : null;
            var uv = filter.sharedMesh.UvRect();
            return uv == null || tex == null || !tex.written ? uv : uv + " " + tex.Hex(filter.sharedMesh.UvCentre().x, filter.sharedMesh.UvCentre().y);
        }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>
    /// Camera has no members in this stub, while Unity's Camera carries projection, clearing and
    /// rendering settings.
    /// </summary>
    public class Camera : Behaviour { }

    public class ParticleSystem : Component
    {

        [SerializeField] float m_Duration = 5f;
        [SerializeField] bool m_Loop;
        [NonSerialized] bool playing;
        [NonSerialized] float started;

        public bool isPlaying => playing && (m_Loop || Time.time - started < m_Duration);

        public void Play() { playing = true; started = Time.time; }
    }
}
