// Stand-in for Unity's rendering types (Camera, Renderer, Material, Shader, Texture, Texture2D, Sprite,
// RenderTexture, Mesh, LensFlare, Terrain, TerrainData, RenderSettings, Gizmos): nothing is drawn, the
// components and assets hold their values; Texture2D holds real pixels and encodes/decodes PNG and JPG
// through StbImageWriteSharp / StbImageSharp.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// ---------------------------------------------------------------- Camera
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;
		float[] m_layerCullDistances = new float[32];

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		public float[] layerCullDistances
		{
			get { return (float[])m_layerCullDistances.Clone(); }
			set
			{
				if (value == null || value.Length != 32)
					throw new ArgumentException("Array needs to contain exactly 32 floats for layerCullDistances.");
				m_layerCullDistances = (float[])value.Clone();
			}
		}

		// A ray from the camera through a screen point (pixels, origin bottom-left), starting on the
		// near plane; the camera covers the whole screen.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float w = Screen.width, h = Screen.height;
			float nx = pos.x / w * 2f - 1f;
			float ny = pos.y / h * 2f - 1f;
			float aspect = w / h;
			Quaternion rot = transform.rotation;
			Vector3 camPos = transform.position;
			if (orthographic) {
				Vector3 local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane);
				return new Ray(camPos + rot * local, rot * Vector3.forward);
			}
			float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f);
			return new Ray(camPos + rot * (dir * nearClipPlane), rot * dir.normalized);
		}
	}

	// ---------------------------------------------------------------- Renderers
	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		// Instance id of the renderer whose own material copies m_materials holds (0: still shared).
		// An id, not a reference, so a cloned renderer makes its own copies.
		int m_instancedFor;

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set
			{
				if (m_materials.Length == 0) m_materials = new Material[1];
				else m_materials = (Material[])m_materials.Clone();
				m_materials[0] = value;
				m_instancedFor = 0;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_materials.Clone(); }
			set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); m_instancedFor = 0; }
		}

		// Reading material(s) gives this renderer its own copies of its materials, as Unity does.
		public Material material
		{
			get { Instance(); return m_materials.Length > 0 ? m_materials[0] : null; }
		}

		public Material[] materials
		{
			get { Instance(); return (Material[])m_materials.Clone(); }
		}

		void Instance()
		{
			if (m_instancedFor == GetInstanceID()) return;
			Material[] own = new Material[m_materials.Length];
			for (int i = 0; i < own.Length; i++) {
				if (m_materials[i] == null) continue;
				own[i] = new Material(m_materials[i]);
				own[i].name = m_materials[i].name + " (Instance)";
			}
			m_materials = own;
			m_instancedFor = GetInstanceID();
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	// ---------------------------------------------------------------- Material and Shader
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		internal Shader() { }

		// Shaders are not compiled here: each name gives one Shader object.
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_shaders.TryGetValue(name, out s)) {
				s = new Shader();
				s.name = name;
				s_shaders[name] = s;
			}
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			m_textures = new Dictionary<string, Texture>(source.m_textures);
			m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
			m_colors = new Dictionary<string, Color>(source.m_colors);
		}

		public Color color
		{
			get { Color c; return m_colors.TryGetValue("_Color", out c) ? c : Color.white; }
			set { m_colors["_Color"] = value; }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public void SetTexture(string name, Texture value) { m_textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; return m_textures.TryGetValue(name, out t) ? t : null; }
		public void SetTextureOffset(string name, Vector2 value) { m_offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return m_offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
	}

	// ---------------------------------------------------------------- Textures
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		internal int m_width, m_height;
		// RGBA bytes, row 0 at the bottom (Unity's pixel origin).
		internal byte[] m_pixels = new byte[0];

		protected internal Texture() { }

		public int width { get { return m_width; } }
		public int height { get { return m_height; } }

		internal void Allocate(int w, int h)
		{
			m_width = w;
			m_height = h;
			m_pixels = new byte[w * h * 4];
		}
	}

	public class Texture2D : Texture
	{
		TextureFormat m_format;

		// Blank placeholder (Resources.Load of an art path): a 2x2 texture.
		internal Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_format = textureFormat;
			Allocate(width, height);
			if (!HasAlpha) for (int i = 3; i < m_pixels.Length; i += 4) m_pixels[i] = 255;
		}

		public TextureFormat format { get { return m_format; } }

		bool HasAlpha { get { return m_format != TextureFormat.RGB24; } }

		static byte ToByte(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255f); }

		// Coordinates outside the texture repeat (the default wrap mode).
		public Color GetPixel(int x, int y)
		{
			if (m_width == 0 || m_height == 0) return Color.clear;
			x = ((x % m_width) + m_width) % m_width;
			y = ((y % m_height) + m_height) % m_height;
			int i = (y * m_width + x) * 4;
			return new Color(m_pixels[i] / 255f, m_pixels[i + 1] / 255f, m_pixels[i + 2] / 255f, m_pixels[i + 3] / 255f);
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
			int i = (y * m_width + x) * 4;
			m_pixels[i] = ToByte(color.r);
			m_pixels[i + 1] = ToByte(color.g);
			m_pixels[i + 2] = ToByte(color.b);
			m_pixels[i + 3] = HasAlpha ? ToByte(color.a) : (byte)255;
		}

		// Uploading to the graphics card: nothing to do here, the pixels are already the texture.
		public void Apply() { }

		// Compression to a GPU format: the pixels are kept as they are.
		public void Compress(bool highQuality) { }

		// Copies pixels from RenderTexture.active (or from the screen, which nothing draws on: black).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture src = RenderTexture.active;
			int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
			for (int y = 0; y < h; y++) {
				for (int x = 0; x < w; x++) {
					int dx = destX + x, dy = destY + y;
					if (dx < 0 || dy < 0 || dx >= m_width || dy >= m_height) continue;
					Color c = Color.black;
					int px = sx + x, py = sy + y;
					if (src != null && px >= 0 && py >= 0 && px < src.m_width && py < src.m_height) {
						int i = (py * src.m_width + px) * 4;
						c = new Color(src.m_pixels[i] / 255f, src.m_pixels[i + 1] / 255f, src.m_pixels[i + 2] / 255f, src.m_pixels[i + 3] / 255f);
					}
					SetPixel(dx, dy, c);
				}
			}
		}

		// Rows top first, as image files keep them; comps 3 (RGB) or 4 (RGBA).
		byte[] FileRows(int comps)
		{
			byte[] data = new byte[m_width * m_height * comps];
			for (int y = 0; y < m_height; y++) {
				int srcRow = (m_height - 1 - y) * m_width;
				for (int x = 0; x < m_width; x++) {
					int s = (srcRow + x) * 4, d = (y * m_width + x) * comps;
					for (int c = 0; c < comps; c++) data[d + c] = m_pixels[s + c];
				}
			}
			return data;
		}

		public byte[] EncodeToPNG()
		{
			using (MemoryStream ms = new MemoryStream()) {
				new StbImageWriteSharp.ImageWriter().WritePng(FileRows(4), m_width, m_height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
				return ms.ToArray();
			}
		}

		public byte[] EncodeToJPG() { return EncodeToJPG(75); }
		public byte[] EncodeToJPG(int quality)
		{
			using (MemoryStream ms = new MemoryStream()) {
				new StbImageWriteSharp.ImageWriter().WriteJpg(FileRows(3), m_width, m_height, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms, quality);
				return ms.ToArray();
			}
		}

		// Loads a PNG or JPG: the texture takes the image's size (RGBA32 for PNG, RGB24 for JPG).
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult img;
			try {
				img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
				return false;
			}
			if (img == null) return false;
			bool png = data.Length >= 8 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
			m_format = png ? TextureFormat.RGBA32 : TextureFormat.RGB24;
			Allocate(img.Width, img.Height);
			int rowBytes = img.Width * 4;
			for (int y = 0; y < img.Height; y++)
				Array.Copy(img.Data, (img.Height - 1 - y) * rowBytes, m_pixels, y * rowBytes, rowBytes);
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		// The render target that ReadPixels reads from (null: the screen).
		public static RenderTexture active;

		public int depth;

		internal RenderTexture() : this(256, 256, 24) { }
		public RenderTexture(int width, int height, int depth)
		{
			this.depth = depth;
			Allocate(width, height);
		}
	}

	public class Sprite : Object
	{
		Texture2D m_texture;
		Rect m_rect;

		internal Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.m_texture = texture;
			s.m_rect = rect;
			return s;
		}

		public Texture2D texture { get { return m_texture; } }
		public Rect rect { get { return m_rect; } }
	}

	public class Mesh : Object
	{
		public Mesh() { }
	}

	// ---------------------------------------------------------------- Flares
	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}

	// ---------------------------------------------------------------- Terrain
	public class TerrainLayer : Object
	{
		public TerrainLayer() { }
	}

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(1000f, 600f, 1000f);
		int m_resolution = 512;
		TerrainLayer[] m_layers = new TerrainLayer[0];
		// [y, x, layer], as GetAlphamaps returns it.
		float[,,] m_alphamaps = new float[512, 512, 0];

		public TerrainData() { }

		public int alphamapWidth { get { return m_resolution; } }
		public int alphamapHeight { get { return m_resolution; } }
		public int alphamapLayers { get { return m_layers.Length; } }

		// Setting the resolution or the layers clears the alphamaps, then the first layer covers all.
		public int alphamapResolution
		{
			get { return m_resolution; }
			set { m_resolution = Mathf.Clamp(value, 16, 2048); ResetAlphamaps(); }
		}

		public TerrainLayer[] terrainLayers
		{
			get { return (TerrainLayer[])m_layers.Clone(); }
			set { m_layers = value == null ? new TerrainLayer[0] : (TerrainLayer[])value.Clone(); ResetAlphamaps(); }
		}

		void ResetAlphamaps()
		{
			m_alphamaps = new float[m_resolution, m_resolution, m_layers.Length];
			if (m_layers.Length > 0)
				for (int y = 0; y < m_resolution; y++)
					for (int x = 0; x < m_resolution; x++)
						m_alphamaps[y, x, 0] = 1f;
		}

		static void CheckBounds(int x, int y, int width, int height, int res)
		{
			if (x < 0 || y < 0 || width < 0 || height < 0 || x + width > res || y + height > res)
				throw new ArgumentException("Trying to access out-of-bounds terrain alphamap information.");
		}

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			CheckBounds(x, y, width, height, m_resolution);
			int layers = m_layers.Length;
			float[,,] map = new float[height, width, layers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < layers; l++)
						map[j, i, l] = m_alphamaps[y + j, x + i, l];
			return map;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			if (map.GetLength(2) != m_layers.Length)
				throw new ArgumentException("Float array size wrong (layers should be " + m_layers.Length + ")");
			CheckBounds(x, y, map.GetLength(1), map.GetLength(0), m_resolution);
			for (int j = 0; j < map.GetLength(0); j++)
				for (int i = 0; i < map.GetLength(1); i++)
					for (int l = 0; l < m_layers.Length; l++)
						m_alphamaps[y + j, x + i, l] = map[j, i, l];
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;

		// The first enabled terrain on an active object.
		public static Terrain activeTerrain
		{
			get
			{
				foreach (Terrain t in Object.FindObjectsOfType<Terrain>())
					if (t.enabled && t.gameObject.activeInHierarchy)
						return t;
				return null;
			}
		}
	}

	// ---------------------------------------------------------------- Scene render settings
	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
	}

	// Gizmos are drawn only in the editor's scene view: the calls do nothing here.
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
