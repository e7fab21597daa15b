// Plain stand-in of Unity's engine API (UnityEngine): Camera, Renderer, MeshRenderer, Material, Shader, Texture, Texture2D as plain state.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				GameObject[] found = GameObject.FindGameObjectsWithTag("MainCamera");
				foreach (GameObject go in found)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// Screen pixels map linearly onto the camera's position ± orthographicSize (vertically), rotation ignored.
		float UnitsPerPixel { get { return orthographicSize / (Screen.height * 0.5f); } }

		/// <summary>
		/// Every camera maps as orthographic here, ignoring fieldOfView, the projection mode and
		/// the camera's viewport rect, unlike Unity's ScreenToWorldPoint.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float k = UnitsPerPixel;
			return transform.position + new Vector3((position.x - Screen.width * 0.5f) * k, (position.y - Screen.height * 0.5f) * k, position.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_shared;

		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; } }

		// Like Unity, .material gives this renderer its own copy of the shared material on first use.
		public Material material
		{
			get
			{
				if (m_shared == null || m_shared.owner != this)
					m_shared = new Material(m_shared) { owner = this };
				return m_shared;
			}
			set { m_shared = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here; Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		internal Renderer owner;
		public Shader shader;
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; name = "Material"; }

		public Material(Material source)
		{
			if (source == null) { name = "Material"; return; }
			name = source.name + " (Instance)";
			shader = source.shader;
			m_colors = new Dictionary<string, Color>(source.m_colors);
			m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
		}

		static T Get<T>(Dictionary<string, T> d, string key, T defaultValue)
		{
			T v;
			return d.TryGetValue(key, out v) ? v : defaultValue;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public Color GetColor(string propertyName) { return Get(m_colors, propertyName, Color.white); }
		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(m_offsets, propertyName, Vector2.zero); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] m_png;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Reads the size from a PNG's IHDR and keeps the bytes.
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is accepted, and its pixels are not decoded; Unity's LoadImage also
			// takes JPG.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
				return false;
			width = BigEndian(data, 16);
			height = BigEndian(data, 20);
			m_png = (byte[])data.Clone();
			return true;
		}

		public byte[] EncodeToPNG()
		{
			// With no loaded data this gives a blank transparent image, since no pixels are kept;
			// Unity encodes the texture's actual pixels.
			if (m_png == null)
				m_png = BlankPng(width, height);
			return (byte[])m_png.Clone();
		}

		static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }

		// A transparent-black RGBA PNG of the given size.
		static byte[] BlankPng(int w, int h)
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + w * 4];
				for (int y = 0; y < h; y++)
					z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutBigEndian(ihdr, 0, w);
			PutBigEndian(ihdr, 4, h);
			ihdr[8] = 8;
			ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void PutBigEndian(byte[] b, int i, int v)
		{
			b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] buf = new byte[12 + data.Length];
			PutBigEndian(buf, 0, data.Length);
			for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
			Array.Copy(data, 0, buf, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= buf[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			PutBigEndian(buf, 8 + data.Length, (int)~crc);
			s.Write(buf, 0, buf.Length);
		}
	}
}
