/*
 * A tap-to-fight overlay that stays up until the match starts. It listens for the player's
 * game-started event only while enabled. On that event it hides the overlay and its own object and
 * shows the optional end-test button, if one is assigned.
 */
using UnityEngine;

public class TapToFightScreen : MonoBehaviour 
{
	public GameObject m_ScreenGrp;
	public GameObject m_EndTestButton;

	private void Awake()
	{
		m_ScreenGrp.SetActive(true);

		// The bool test on a Unity object skips the button when it is unassigned or destroyed.
		if (m_EndTestButton)
		{
			m_EndTestButton.SetActive(false);
		}
	}

	private void OnEnable()
	{
		if (Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnMatchStarted);
		}
	}

	private void OnDisable()
	{
		if (Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnMatchStarted);
		}
	}

	/// <summary>
	/// Turning this object off calls OnDisable, which removes the listener, so this handler runs
	/// once per enable.
	/// </summary>
	private void CPlayer_OnMatchStarted(CEventPlayer_PlayerGameStarted evt)
	{
		m_ScreenGrp.SetActive(false);
		this.gameObject.SetActive(false);

		if (m_EndTestButton)
		{
			m_EndTestButton.SetActive(true);
		}
	}
}
