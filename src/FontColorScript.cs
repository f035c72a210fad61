/*
 * Tints the renderer's material with the inspector-set color on Awake.
 */
using UnityEngine;

public class FontColorScript : MonoBehaviour
{
	public Color textcolor;
	void Awake()
	{
		renderer.material.color = textcolor;
	}
}
