/*
 * Builds a per-object copy of BaseTexture with the colorPicker image stamped onto it at offset
 * (iXpos, iYpos), then makes that copy this renderer's main texture.
 */
using UnityEngine;

public class SimDecal : MonoBehaviour 
{
	public 	Texture2D 	BaseTexture;
	public	Texture2D	colorPicker;
	public	int			iXpos;
	public	int			iYpos;
	
	// private vars
	private Texture2D 	texture;
	
	void Start() 
	{
		// The stamp is read from this uncompressed ARGB32 copy, because colorPicker itself is
		// compressed right after.
		Texture2D tmpTex = new Texture2D(colorPicker.width, colorPicker.height, TextureFormat.ARGB32 , false);
		tmpTex.SetPixels(colorPicker.GetPixels());
		tmpTex.Apply();

		colorPicker.Compress(false);	
		
		// initialize variables
		texture = new Texture2D(BaseTexture.width, BaseTexture.height, TextureFormat.ARGB32 , false);
		Texture2D compareFirstTexture = new Texture2D (BaseTexture.width, BaseTexture.height, TextureFormat.ARGB32 , false);
		
		texture.SetPixels(BaseTexture.GetPixels());
		for (int i = 0;i < tmpTex.width; i++) {
			for (int j = 0;j < tmpTex.height; j++) {
				// A decal pixel is written only where both the base pixel and the decal pixel have
				// alpha above zero, so transparent areas of either keep the base.
				if( 0 < texture.GetPixel(i+iXpos, j + iYpos).a )
				if(0 < tmpTex.GetPixel(i, j).a)
				{
					texture.SetPixel(i+iXpos, j + iYpos, tmpTex.GetPixel(i, j));
				}
			}	
		}
		
		texture.Apply();
		
		// assign the new texture
		this.renderer.material.mainTexture = texture;
	}

    void Update()
    {
    }
}
