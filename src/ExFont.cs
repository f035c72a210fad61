/*
 * Caches the LocalizeManager material for the chosen font on Awake.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ExFont : MonoBehaviour
{
	public ExText.FontCount fontNum;
	public Material _materials;

	void Awake()
	{
		_materials = LocalizeManager.instance.GetMaterial(fontNum);
    }
}
