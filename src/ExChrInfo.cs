/*
 * Serializable per-character glyph record: sub-mesh index, two UV and offset pairs, and horizontal
 * advance.
 */
using System;
using UnityEngine;

[Serializable]
public class ExChrInfo
{
	public int subMesh;

	public Vector2 uv1;

	public Vector2 uv2;

	public Vector2 offset1;

	public Vector2 offset2;

	public float xAdvance;
}
