/*
 * A paged tutorial panel: exactly one GameObject from m_GroupList is shown, at
 * m_CurrentGroupIndex. Forward, back and jump calls move that index. Each navigation call plays
 * the UI chime first. The index lives on across disable and enable, so reopening the panel returns
 * to the last page viewed.
 */
using System.Collections.Generic;
using UnityEngine;

public  class TutorialGroup : MonoBehaviour 
{
	public List<GameObject> m_GroupList;
	private int m_CurrentGroupIndex;


	/// <summary>
	/// Hides every page, then shows the remembered one. The list must be non-empty and the index
	/// must be in range.
	/// </summary>
	private void OnEnable()
	{
		for (int i = 0; i < m_GroupList.Count; i++)
		{
			m_GroupList[i].SetActive(false);
		}

		m_GroupList[m_CurrentGroupIndex].SetActive(true);
	}


	/// <summary>
	/// The caller must make sure a next page exists, because the index is raised and used without a
	/// bounds check. The same holds for a previous page in GoBack.
	/// </summary>
	public void GoNext()
	{
		SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);
		m_GroupList[m_CurrentGroupIndex].SetActive(false);
		m_CurrentGroupIndex++;
		m_GroupList[m_CurrentGroupIndex].SetActive(true);
	}


	public void GoBack()
	{
		SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);
		m_GroupList[m_CurrentGroupIndex].SetActive(false);
		m_CurrentGroupIndex--;
		m_GroupList[m_CurrentGroupIndex].SetActive(true);
	}


	/// <summary>
	/// Clears every page rather than just the current one, so any out-of-order visibility is reset.
	/// The index must be a valid list position.
	/// </summary>
	public void GoTo(int index)
	{
		SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);

		for (int i = 0; i < m_GroupList.Count; i++)
		{
			m_GroupList[i].SetActive(false);
		}

		m_CurrentGroupIndex = index;
		m_GroupList[m_CurrentGroupIndex].SetActive(true);
	}


	/// <summary>
	/// Hides the current page but keeps the index, so OnEnable or a later call shows the same page
	/// again.
	/// </summary>
	public void CloseGroup()
	{
		SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);
		m_GroupList[m_CurrentGroupIndex].SetActive(false);
	}
}
