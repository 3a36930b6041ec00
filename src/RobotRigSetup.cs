/*
 * Dresses a robot rig in core, arm, head and leg models. Each swap turns a part enum into a name,
 * loads "<name>_SO" from Resources, and gives matching rig parts a mesh field named after their
 * type plus the shared material. Swaps come from equip-part events, or from a delayed coroutine
 * after game data loads. That coroutine applies all four parts from an AI character's machine or
 * from saved player data. Start applies the "Medium" look and fills m_RobotPartRigList, which
 * every later swap iterates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RobotRigSetup : MonoBehaviour 
{
	public PartModel_ScriptableObject m_PartModelScriptableObject;
	public string m_PartName;
	RobotPartRig[] m_RobotPartRigList;
	public List<GameObject> m_ObjectsBindedWithCore;

	public RobotCharacter m_RobotCharacter;

	public GameObject m_RobotRig;

	public GameObject m_PelvisBoosterFX;

	private ECore m_CurrentCoreIndex;
	private ELeg m_CurrentLegIndex;

	void Start()
	{
		m_PartName = "Medium";
		SetScriptableObject (m_PartName);

		m_RobotPartRigList = GetComponentsInChildren<RobotPartRig> ();
		foreach (RobotPartRig _RobotPartRig in m_RobotPartRigList) {
			SetupPartMesh (_RobotPartRig);
		}
	}


	protected void SetScriptableObject(string PartName)
	{
		m_PartModelScriptableObject = Resources.Load(PartName + "_SO") as PartModel_ScriptableObject;
	}

	/// <summary>
	/// Sets rig parts whose type equals partType. Without mirrorChecking it sets the first match
	/// and returns. With it, the first match clears the flag so a second, mirrored match is also
	/// set before returning. Returns true only when a real model was set, and false for "None" or
	/// when too few matches exist.
	/// </summary>
	protected bool SetMeshAndMaterial(string partType, bool mirrorChecking = false)
	{


		foreach (RobotPartRig _RobotPartRig in m_RobotPartRigList) {
			if (_RobotPartRig.m_PartType == partType) {

				

				Mesh partMesh;
				Material partMaterial;
				bool currentPartIsActive;

				// Part name "None" clears mesh and material, hiding the part.
				if (m_PartName == "None") {
					partMesh = null;
					partMaterial = null;
					currentPartIsActive = false;
				} else {
					currentPartIsActive = true;
					// The scriptable object needs a field named exactly as the part type;
					// otherwise GetField returns null and the GetValue call throws.
					partMesh = (Mesh)m_PartModelScriptableObject.GetType().GetField (_RobotPartRig.m_PartType).GetValue(m_PartModelScriptableObject);
					partMaterial = m_PartModelScriptableObject.Material;
				}

				_RobotPartRig.SetMesh (partMesh, partMaterial);
				if (mirrorChecking)
					mirrorChecking = false;
				else
					return currentPartIsActive;
			}
		}
		return false;
	}

	public void SwapCore(ECore coreIndex)
	{
		// The pelvis booster effect shows only when a core is fitted and no legs are; SwapLeg
		// applies the same rule from the leg side.
		if (coreIndex != ECore.None && m_CurrentLegIndex == ELeg.None) {
			m_PelvisBoosterFX.SetActive (true);
		} else if (coreIndex == ECore.None) {
			m_PelvisBoosterFX.SetActive (false);
		} else {
			m_PelvisBoosterFX.SetActive (false);
		}

		m_CurrentCoreIndex = coreIndex;

		m_PartName = coreIndex.ToString ();
		SetScriptableObject (m_PartName);


		SetMeshAndMaterial ("Pelvis");

		// Objects bound to the core are shown only if the chest received a real model.
		if(SetMeshAndMaterial ("Chest")){
			for (int i = 0; i < m_ObjectsBindedWithCore.Count; i++) {
				m_ObjectsBindedWithCore [i].SetActive (true);

			}
		} else {
			for (int i = 0; i < m_ObjectsBindedWithCore.Count; i++) {
				m_ObjectsBindedWithCore [i].SetActive (false);
			}
		}

	}

	public void SwapArm(EArm armIndex)
	{
		m_PartName = armIndex.ToString ();
		SetScriptableObject (m_PartName);

		// Arms and legs pass mirrorChecking so both the left and right parts are set.
		SetMeshAndMaterial ("Clavicle", true);
		SetMeshAndMaterial ("Shoulder", true);
		SetMeshAndMaterial ("Wrist", true);
		SetMeshAndMaterial ("Elbow", true);
	}

	public void SwapHead(EHead headIndex)
	{
		m_PartName = headIndex.ToString ();
		SetScriptableObject (m_PartName);

		SetMeshAndMaterial ("Head");
	}

	public void SwapLeg(ELeg legIndex)
	{
		if (m_CurrentCoreIndex != ECore.None && legIndex == ELeg.None) {
			m_PelvisBoosterFX.SetActive (true);
		} else {
			m_PelvisBoosterFX.SetActive (false);
		}

		m_CurrentLegIndex = legIndex;

		m_PartName = legIndex.ToString ();
		SetScriptableObject (m_PartName);

		SetMeshAndMaterial("Leg", true);
		SetMeshAndMaterial ("Feet", true);
	}

	public void SetupPartMesh(RobotPartRig robotPartRig)
	{
		Mesh partMesh = (Mesh)m_PartModelScriptableObject.GetType().GetField (robotPartRig.m_PartType).GetValue(m_PartModelScriptableObject);
		Material partMaterial = m_PartModelScriptableObject.Material;

		robotPartRig.SetMesh (partMesh, partMaterial);
	}

	void OnEnable()
	{
		if (Application.isPlaying || Application.isMobilePlatform) {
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
		EPartSlot partSlot = evt.m_PartData.m_PartType;
		if(partSlot == EPartSlot.Core){	
			SwapCore (evt.m_PartData.m_CoreIndex);
			return;
		} else if(partSlot == EPartSlot.Arm){
			SwapArm (evt.m_PartData.m_ArmIndex);
			return;
		}else if(partSlot == EPartSlot.Head){
			SwapHead (evt.m_PartData.m_HeadIndex);
			return;
		}else if(partSlot == EPartSlot.Leg){
			SwapLeg (evt.m_PartData.m_LegIndex);
			return;
		}

		return;
	}

	void CPlayer_OnStartGame(CEventPlayer_GameDataFinishLoaded evt)
	{
		// Rigs with a RobotCharacter do not react to this event.
		if (!m_RobotCharacter)
			BeginSetup ();
	}


	public void BeginSetup(float delay = 0.1f)
	{
		StartCoroutine( DelayInitPart (delay));
	}


	/// <summary>
	/// After the delay, an AI-controlled character is dressed from its own machine parts. Every
	/// other case, including no RobotCharacter, uses the saved player data.
	/// </summary>
	IEnumerator DelayInitPart(float delay)
	{

		yield return new WaitForSeconds (delay);

		if (m_RobotCharacter && m_RobotCharacter.m_Movement.m_IsAI) {
			SwapCore (m_RobotCharacter.m_Machine.m_Core.m_CoreIndex);
			SwapArm (m_RobotCharacter.m_Machine.m_Arm.m_ArmIndex);
			SwapHead (m_RobotCharacter.m_Machine.m_Head.m_HeadIndex);
			SwapLeg (m_RobotCharacter.m_Machine.m_Leg.m_LegIndex);
		} else {
			SwapCore (CPlayerData.Core.m_CoreIndex);
			SwapArm (CPlayerData.Arm.m_ArmIndex);
			SwapHead (CPlayerData.Head.m_HeadIndex);
			SwapLeg (CPlayerData.Leg.m_LegIndex);
		}
	}
}
