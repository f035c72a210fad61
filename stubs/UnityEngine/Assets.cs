// Stand-in for Unity's asset classes: Texture, Texture2D, TextureFormat, TextAsset, Material, Mesh,
// AudioClip and AnimationClip. They keep what is set; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		// The pixels, all clear until set; kept only once a pixel is read or written.
		Color[] Pixels
		{
			get
			{
				if (pixels == null) pixels = new Color[width * height];
				return pixels;
			}
		}

		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return Pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && x < width && y >= 0 && y < height) Pixels[y * width + x] = color;
		}

		internal override Object CloneObject()
		{
			Texture2D copy = (Texture2D)base.CloneObject();
			if (pixels != null) copy.pixels = (Color[])pixels.Clone();
			return copy;
		}

		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length)); }
		public void Apply() { }
		public void Compress(bool highQuality) { }

		// Nothing is rendered, so the screen reads as black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, Color.black);
		}

		// Takes the size from a PNG header; other images keep Unity's 8x8 placeholder size. Pixels stay clear.
		public bool LoadImage(byte[] data)
		{
			bool png = data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
			width = png ? (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19] : 8;
			height = png ? (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23] : 8;
			pixels = null;
			return png || (data != null && data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8);
		}

		// An 8-bit RGBA PNG of the pixels (Unity's rows run bottom-up, PNG's top-down).
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = Pixels[y * width + x];
					raw.WriteByte(ToByte(c.r)); raw.WriteByte(ToByte(c.g)); raw.WriteByte(ToByte(c.b)); raw.WriteByte(ToByte(c.a));
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
			byte[] header = new byte[13];
			PutInt(header, 0, width); PutInt(header, 4, height);
			header[8] = 8; header[9] = 6;
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte ToByte(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f); }

		static void PutInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			PutInt(chunk, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
			data.CopyTo(chunk, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++)
			{
				crc ^= chunk[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			PutInt(chunk, data.Length + 8, (int)~crc);
			s.Write(chunk);
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset(byte[] data) { this.data = data; }

		// UTF-8, without a byte order mark.
		public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }

		public override string ToString() { return text; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, Color> pair in source.colors) colors[pair.Key] = pair.Value;
		}

		internal override Object CloneObject()
		{
			Material copy = (Material)base.CloneObject();
			copy.colors = new Dictionary<string, Color>(colors);
			return copy;
		}

		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color color;
			return colors.TryGetValue(propertyName, out color) ? color : Color.white;
		}
	}

	public class Mesh : Object
	{
		List<int[]> triangles = new List<int[]>();

		internal override Object CloneObject()
		{
			Mesh copy = (Mesh)base.CloneObject();
			copy.triangles = new List<int[]>(triangles);
			return copy;
		}

		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public Color[] colors { get; set; }

		public int subMeshCount
		{
			get { return triangles.Count; }
			set
			{
				while (triangles.Count < value) triangles.Add(new int[0]);
				if (triangles.Count > value) triangles.RemoveRange(value, triangles.Count - value);
			}
		}

		public void SetTriangles(int[] indices, int submesh) { triangles[submesh] = indices; }
	}

	public class AudioClip : Object
	{
		// Seconds; a stand-in clip holds no sound, so it lasts no time unless a test sets a length.
		public float length { get; set; }
	}

	public class AnimationClip : Object
	{
		// Seconds; a stand-in clip holds no keys, so it lasts no time unless a test sets a length.
		public float length { get; set; }
	}
}
