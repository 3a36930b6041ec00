/*
 * Shows weapon meshes on a robot's four weapon anchors. Each Display method destroys the slot's
 * current mesh, loads a weapon prefab from Resources by enum name, parents it to the anchor and
 * snaps it into place. Equip-part events update a single slot. The game-data-loaded event redraws
 * every saved weapon.
 */
using UnityEngine;

public class BuildRobotDisplayMesh : MonoBehaviour 
{
	/// <summary>
	/// Anchor transforms for the four slots; each spawned weapon mesh becomes a child of one of
	/// these.
	/// </summary>
	public GameObject m_LWeapon;
	public GameObject m_RWeapon;
	public GameObject m_LShoulderWeapon;
	public GameObject m_RShoulderWeapon;

	/// <summary>
	/// The mesh currently shown in each slot, kept so the next call can destroy it before spawning
	/// a replacement.
	/// </summary>
	GameObject m_CurrentLWeapon_Mesh;
	GameObject m_CurrentRWeapon_Mesh;
	GameObject m_CurrentLShoulderWeapon_Mesh;
	GameObject m_CurrentRShoulderWeapon_Mesh;

	/// <summary>
	/// EWeapon.None removes the left mesh. Any other value loads the prefab at Resources path
	/// "Weapon/" plus the enum name and replaces the current mesh. The right and shoulder methods
	/// below repeat these steps for their own anchors.
	/// </summary>
	public void DisplayLWeapon(EWeapon weaponIndex)
	{
		if (weaponIndex == EWeapon.None) {
			Destroy (m_CurrentLWeapon_Mesh);
			return;
		}

		if (m_CurrentLWeapon_Mesh)
			Destroy (m_CurrentLWeapon_Mesh);

		GameObject go = Instantiate (Resources.Load ("Weapon/" + weaponIndex.ToString ()) as GameObject, transform.position, transform.rotation);
		// Setting the parent keeps the world pose taken from this object, so ResetTransform is
		// needed afterwards to snap the mesh onto the anchor.
		go.transform.parent = m_LWeapon.transform;

		m_CurrentLWeapon_Mesh = go;
		ResetTransform (go);
	}

	public void DisplayRWeapon(EWeapon weaponIndex)
	{
		if (weaponIndex == EWeapon.None) {
			Destroy (m_CurrentRWeapon_Mesh);
			return;
		}
		if (m_CurrentRWeapon_Mesh)
			Destroy (m_CurrentRWeapon_Mesh);

		GameObject go = Instantiate (Resources.Load ("Weapon/" + weaponIndex.ToString ()) as GameObject, transform.position, transform.rotation);
		go.transform.parent = m_RWeapon.transform;

		m_CurrentRWeapon_Mesh = go;
		ResetTransform (go);
	}

	public void DisplayLShoulderWeapon(EWeapon weaponIndex)
	{
		if (weaponIndex == EWeapon.None) {
			Destroy (m_CurrentLShoulderWeapon_Mesh);
			return;
		}
		if (m_CurrentLShoulderWeapon_Mesh)
			Destroy (m_CurrentLShoulderWeapon_Mesh);

		GameObject go = Instantiate (Resources.Load ("Weapon/" + weaponIndex.ToString ()) as GameObject, transform.position, transform.rotation);
		go.transform.parent = m_LShoulderWeapon.transform;

		m_CurrentLShoulderWeapon_Mesh = go;
		ResetTransform (go);
	}

	public void DisplayRShoulderWeapon(EWeapon weaponIndex)
	{
		if (weaponIndex == EWeapon.None) {
			Destroy (m_CurrentRShoulderWeapon_Mesh);
			return;
		}
		if (m_CurrentRShoulderWeapon_Mesh)
			Destroy (m_CurrentRShoulderWeapon_Mesh);

		GameObject go = Instantiate (Resources.Load ("Weapon/" + weaponIndex.ToString ()) as GameObject, transform.position, transform.rotation);
		go.transform.parent = m_RShoulderWeapon.transform;

		m_CurrentRShoulderWeapon_Mesh = go;
		ResetTransform (go);
	}

	/// <summary>
	/// Zeroes local position and rotation and sets unit scale, so the mesh sits exactly on its
	/// parent anchor.
	/// </summary>
	void ResetTransform(GameObject mesh)
	{
		mesh.transform.localPosition = Vector3.zero;
		mesh.transform.localRotation = Quaternion.identity;
		mesh.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Listeners are added only while playing or on a mobile platform, and OnDisable removes the
	/// same pair under the same test.
	/// </summary>
	void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform){
			CEventManager.AddListener<CEventPlayer_OnEquipPart> (CPlayer_OnOnEquipPart);
			CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded> (CPlayer_OnStartGame);
		}
	}
	void OnDisable()
	{
		if (Application.isPlaying || Application.isMobilePlatform) {
			CEventManager.RemoveListener<CEventPlayer_OnEquipPart> (CPlayer_OnOnEquipPart);
			CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded> (CPlayer_OnStartGame);
		}
	}
	void CPlayer_OnOnEquipPart(CEventPlayer_OnEquipPart evt)
	{
		// For parts of type Weapon the slot comes from m_WeaponSlot. Anything other than the four
		// weapon slots falls to the default case and is ignored.
		EPartSlot partSlot = evt.m_PartData.m_PartType;
        if (partSlot == EPartSlot.Weapon)
        {
            partSlot = evt.m_PartData.m_WeaponSlot;
        }
        switch (partSlot) {
			case EPartSlot.LWeapon:
				DisplayLWeapon (evt.m_PartData.m_WeaponIndex);
				return;
			case EPartSlot.RWeapon:
				DisplayRWeapon (evt.m_PartData.m_WeaponIndex);
				return;
			case EPartSlot.LShoulderWeapon:
				DisplayLShoulderWeapon (evt.m_PartData.m_WeaponIndex);
				return;
			case EPartSlot.RShoulderWeapon:
				DisplayRShoulderWeapon (evt.m_PartData.m_WeaponIndex);
				return;
			default:
				return;
		}

	}

	/// <summary>
	/// Shows each saved slot that is not null; empty slots keep whatever mesh they already have.
	/// </summary>
	void CPlayer_OnStartGame(CEventPlayer_GameDataFinishLoaded evt)
	{
		if (CPlayerData.LWeapon != null) {
			DisplayLWeapon (CPlayerData.LWeapon.m_WeaponIndex);
		}
		if (CPlayerData.RWeapon != null) {
			DisplayRWeapon (CPlayerData.RWeapon.m_WeaponIndex);
		}
		if (CPlayerData.LShoulderWeapon != null) {
			DisplayLShoulderWeapon (CPlayerData.LShoulderWeapon.m_WeaponIndex);
		}
		if (CPlayerData.RShoulderWeapon != null) {
			DisplayRShoulderWeapon (CPlayerData.RShoulderWeapon.m_WeaponIndex);
		}
	}
}
