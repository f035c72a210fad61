/*
 * Builds a flat text mesh from a bitmap-font character table held by LocalizeManager. Start looks
 * up a localized string by strAddress and passes it to SetText, which stores it, assigns the font
 * material for fontNum and calls RefreshMesh. RefreshMesh walks the text twice: once to total
 * glyph advances for alignment, then to emit one four-vertex quad per glyph into the submesh of
 * that glyph's texture page.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class ExText : MonoBehaviour
{
	public string _text;
	public Color _defaultColor = Color.white;
	public HAlign _hAlign = HAlign.Center;
	public VAlign _vAlign = VAlign.Center;
	public FontCount fontNum;
	public string strAddress = "TITLE";

	void Start ()
	{
		// With an empty address, Start builds no mesh and leaves _text as it was set in the
		// inspector.
		if (strAddress != string.Empty)
		{
			SetLanguageText();
		}
	}

	public void SetLanguageText()
	{
		SetText(Language.Get(strAddress));
	}

	public FontCount GetFontNum()
	{
		return fontNum;
	}

	public void SetText(string t)
	{
		_text = t;
		MeshRenderer mr = GetComponent<MeshRenderer>();
		// The material is reassigned on every call, so a changed fontNum takes effect together
		// with the rebuilt mesh.
		mr.material = LocalizeManager.instance.GetMaterial(fontNum);
		RefreshMesh();
	}
	
	void Update ()
	{
	}

	private void RefreshMesh()
	{
		if (_text == string.Empty)
		{
			GetComponent<MeshFilter>().mesh = new Mesh();
			return;
		}

		Mesh mesh = new Mesh();
		LocalizeManager.XmlFontElement xmlFont = LocalizeManager.instance.GetXmlFontElement(fontNum);

		// Create Vertex List
		List<Vector3> V = new List<Vector3>();// Vertex
		List<Vector2> UV = new List<Vector2>();// UV
		List<Color> color = new List<Color>();
		List<int>[] submesh = new List<int>[xmlFont._common._pageCount];// Triangle List
		for (int i = 0; i < submesh.Length; i++)
		{
			submesh[i] = new List<int>();
		}

		// Get Sum of String Width 
		Vector2 sum = new Vector2(0f, 1f);
		foreach (char chr in _text)
		{
			ExChrInfo uvs;
			// Characters missing from the table are skipped here and in the second pass, so the
			// measured width matches the laid-out glyphs.
			if (!LocalizeManager.instance.GetCharacterSet(fontNum).TryGetValue(chr, out uvs))
			{
				// None Character !!!
				continue;
			}
			sum.x += uvs.xAdvance;
		}

		// Get Default Position
		Vector2 offset = new Vector2();
		switch (_hAlign)
		{
		case HAlign.Left:
			offset.x = 0f;
			break;
		case HAlign.Center:
			// Centers on the origin: a total advance of 40 gives offset.x -20, so the line spans
			// -20 to 20.
			offset.x = sum.x * -0.5f;
			break;
		case HAlign.Right:
			offset.x = -sum.x;
			break;
		}
		switch (_vAlign)
		{
		case VAlign.Top:
			offset.y = 0f;
			break;
		case VAlign.Center:
			offset.y = sum.y * 0.5f;
			break;
		case VAlign.Bottom:
			offset.y = sum.y;
			break;
		}
		offset.y += xmlFont._common._offsetY;

		// Set UV and Vertices
		foreach (char chr in _text)
		{
			ExChrInfo uvs;
			if (!LocalizeManager.instance.GetCharacterSet(fontNum).TryGetValue(chr, out uvs))
			{
				// None Character !!!
				continue;
			}
			int cnt = V.Count;
			// Indices 0,1,2 and 1,3,2 form the quad's two triangles in the submesh for the glyph's
			// texture page.
			List<int> T = submesh[uvs.subMesh];
			T.Add(cnt);
			T.Add(cnt + 1);
			T.Add(cnt + 2);
			T.Add(cnt + 1);
			T.Add(cnt + 3);
			T.Add(cnt + 2);

			// Glyph offsets grow downward, so y is subtracted from the running offset.
			Vector2 p1 = new Vector2(offset.x + uvs.offset1.x, offset.y - uvs.offset1.y);
			Vector2 p2 = new Vector2(offset.x + uvs.offset2.x, offset.y - uvs.offset2.y);

			V.Add(new Vector2(p1.x, p1.y));
			V.Add(new Vector2(p2.x, p1.y));
			V.Add(new Vector2(p1.x, p2.y));
			V.Add(new Vector2(p2.x, p2.y));

			offset.x += uvs.xAdvance;

			// UVs are added in the same corner order as the vertices, with the v values swapped
			// relative to p1 and p2.
			Vector2 v1 = new Vector2(uvs.uv1.x, uvs.uv2.y);
			Vector2 v2 = new Vector2(uvs.uv2.x, uvs.uv2.y);
			Vector2 v3 = new Vector2(uvs.uv1.x, uvs.uv1.y);
			Vector2 v4 = new Vector2(uvs.uv2.x, uvs.uv1.y);

			UV.Add(v1);
			UV.Add(v2);
			UV.Add(v3);
			UV.Add(v4);

			Color c = _defaultColor;

			color.Add(c);
			color.Add(c);
			color.Add(c);
			color.Add(c);
		}

		// Set Mesh's Vertex List & UV List
		mesh.vertices = V.ToArray();
		mesh.uv = UV.ToArray();
		mesh.colors = color.ToArray();

		// Create Triangles
		mesh.subMeshCount = xmlFont._common._pageCount;
		for (int n = 0; n < submesh.Length; n++)
		{
			// Pages with no glyphs are skipped and get no triangles.
			if (submesh[n].Count > 0)
			{
				mesh.SetTriangles(submesh[n].ToArray(), n);
			}
		}

		// Set Mesh
		MeshFilter mf = GetComponent<MeshFilter>();
		mf.mesh = mesh;
	}

	public enum FontCount
	{
		FontOne,
		FontTwo,
	}
	public enum HAlign
	{
		Left,
		Center,
		Right,
	}
	public enum VAlign
	{
		Top,
		Center,
		Bottom,
	}
}
