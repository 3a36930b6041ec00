/*
 * Holds one robot part's mesh components, read from its first child. Callers use it to swap mesh
 * and material or apply a tint.
 */
using UnityEngine;

public class RobotPartRig : MonoBehaviour
{
	public MeshFilter m_MeshFilter;
	public MeshRenderer m_MeshRenderer;
	public string m_PartType;

	void Awake()
	{
		m_MeshFilter = transform.GetChild(0).GetComponent<MeshFilter> ();
		m_MeshRenderer = transform.GetChild(0).GetComponent<MeshRenderer> ();
		// The part type is the object name before the first underscore, e.g. "Chest_L" gives
		// "Chest".
		m_PartType = transform.name.Split ('_')[0];
	}

	public void SetMesh(Mesh meshSet, Material material)
	{
		m_MeshFilter.mesh = meshSet;
		m_MeshRenderer.material = material;
	}

	public void ChangeTintColor()
	{
		MaterialPropertyBlock materialBlock = new MaterialPropertyBlock ();
		m_MeshRenderer.GetPropertyBlock (materialBlock);

		Color colorTint = new Color (0.32f, 0.43f, 0.96f);

		materialBlock.SetColor ("_ColorTint", colorTint);

		m_MeshRenderer.SetPropertyBlock (materialBlock);
	}
}
