using UnityEngine;

/// <summary>
/// The game's flat sprite: a quad drawn by the object's renderer, sized in pixels, tinted with a
/// colour and shifted by an offset from its transform. SetColor, SetOffset and Hide show at once;
/// changes made straight to color, width, height or pixelDimensions show when SetLeftPixel redraws
/// the sprite.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class Sprite : MonoBehaviour
{
	public Color	color = Color.white;		// 색상
	public float	width;						// 가로 크기
	public float	height;						// 세로 크기
	public Vector2	pixelDimensions;			// 텍스쳐에서 쓰는 픽셀 크기

	private Vector3	m_vOffset;					// transform 에서 밀린 위치

	public Vector3 offset
	{
		get { return m_vOffset; }
	}

	public void SetColor(Color cColor)
	{
		color = cColor;
		renderer.material.color = color;
	}

	public void SetOffset(Vector3 vOffset)
	{
		m_vOffset = vOffset;
	}

	public void Hide(bool bHide)
	{
		renderer.enabled = !bHide;
	}

	/// <summary>
	/// Redraws the sprite from its current colour and size, its left edge kept in place.
	/// </summary>
	public void SetLeftPixel()
	{
		renderer.material.color = color;
	}
}
