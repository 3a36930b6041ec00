/*
 * Guards scene changes. Without an equipped core it queues a no-core notice and stops; otherwise
 * it plays a chime, stores the screen index and queues a scene change.
 */
using UnityEngine;

public class OpenLevel : MonoBehaviour {
	public ELevelName m_LevelName;
	public int m_CurrentScreenIndex;

	public void OpenLevelName() {
		if(CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == ECore.None) {
			CEventManager.QueueEvent(new CEventPlayer_NoCoreEquipped()); //If no core, then open notif
			print("Open no core screen");
			return;
		}
		SoundManager.PlayAudio("SFX_UIChime"); 
		CPlayerData.CurrentScreenIndex = m_CurrentScreenIndex;
        CEventManager.QueueEvent(new CEventPlayer_ChangeScene(m_LevelName));
	}
}
