/*
 * Moves a fighting-game camera along x and z to frame the fighters. Every frame it eases toward
 * target positions, recomputing them about every 0.1 s from the fighters' midpoint and separation.
 * The closer the fighters are, the nearer the camera zooms and the wider its x bounds. A saw blade
 * event overrides this for two seconds with a centred view. SetWinner or SetTagWinner switch to
 * following the winner from then on.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMovement : MonoBehaviour 
{
	public Transform m_Player;
	public Transform m_Enemy;
	public Transform m_PlayerTag;
	public Transform m_EnemyTag;

	Camera m_Camera;


	bool m_TagTeamMode = false;
	float m_LerpSpeedX = 2.5f;
	float m_LerpSpeedZ = 2.5f;
	float m_CamBoundMinX = -1.5f;
	float m_CamBoundMaxX = 1.5f;
	float m_DefaultCamBoundMinX;
	float m_DefaultCamBoundMaxX;
	float m_CalculateCamPosTimeInterval = 0.1f;
	float m_CalculateCamPosTimer = 0f;
	float m_LerpToPosX;
	float m_DeltaPosX;
	float m_DefaultPosZ;
	float m_LerpToPosZ;
	public float m_ZoomMin = -15f;
	public float m_ZoomMax = 15f;
	float m_ZoomInPosZ = -6f;
	float m_ScreenRatioMultiplier = 0f;
	float m_StartZoomDeltaPosX = 3f;


	public Text text;

	bool m_OnCharacterWin = false;

	bool m_SawBladeActivated = false;
	float m_SawBladeCameraTimer = 0f;
	float m_SawBladeCameraTime = 2f;

	GameObject m_Winner;
	GameObject m_WinnerTag;

	void Awake()
	{
		m_Camera = GetComponent<Camera> ();
		m_DefaultPosZ = transform.position.z;

		m_LerpToPosX = transform.position.x;
		m_LerpToPosZ = m_DefaultPosZ;

		// Widens the x bounds on screens narrower than 16:9. At 4:3 the ratio is 1.333 and the
		// multiplier 0.75, so the bounds grow from ±1.5 to ±1.875. At 16:9 they stay ±1.5.
		float ratio = (float)Screen.width / (float)Screen.height;
		m_ScreenRatioMultiplier = ratio / 1.778f;
		m_CamBoundMinX += m_CamBoundMinX * (1f - m_ScreenRatioMultiplier);
		m_CamBoundMaxX += m_CamBoundMaxX * (1f - m_ScreenRatioMultiplier);
		m_DefaultCamBoundMinX = m_CamBoundMinX;
		m_DefaultCamBoundMaxX = m_CamBoundMaxX;

		if (m_TagTeamMode) {
			m_DeltaPosX = (Mathf.Abs((m_Player.position - m_Enemy.position).x) + Mathf.Abs((m_PlayerTag.position - m_EnemyTag.position).x)) / 2f;
		} else {
			m_DeltaPosX = Mathf.Abs ((m_Player.position - m_Enemy.position).x);	
		}
	}

	void Update()
	{
		// The win camera takes priority over the saw blade view, and both skip the normal framing.
		// Nothing in this class clears m_OnCharacterWin once it is set.
		if (m_OnCharacterWin) {
			
			EvaluateCharacterWinCamera ();

			return;

		}


		if (m_SawBladeActivated) {
			
			EvaluateSawBladeActivatedCamera ();

			return;
		}

		AddTimer ();

		CalculateCameraPos ();
		LerpToCameraPos ();

		EvaluateZoomIn ();


	}

	/// <summary>
	/// Follows the winner, or in tag-team mode the midpoint of winner and partner. The Z target
	/// then becomes the starting z plus 3.5.
	/// </summary>
	void EvaluateCharacterWinCamera()
	{
		AddTimer ();

		if (m_TagTeamMode) {
			m_LerpToPosX = (m_Winner.transform.position.x + m_WinnerTag.transform.position.x) * 0.5f; 
			float dif = Mathf.Abs (m_Winner.transform.position.x - m_WinnerTag.transform.position.x);

			if (dif > 5f) {
				m_LerpToPosZ = Mathf.Lerp (-15f, -9f, dif / 5f);
			}
		} else {
			m_LerpToPosX = m_Winner.transform.position.x; 	
		}

		LerpToCameraPos ();
		m_LerpToPosZ = m_DefaultPosZ + 3.5f;
	}

	/// <summary>
	/// For two seconds the camera is centred on x = 0, with the Z target 3 below the starting z.
	/// AddTimer keeps running, so the targets are recalculated on the first normal frame.
	/// </summary>
	void EvaluateSawBladeActivatedCamera()
	{
		m_SawBladeCameraTimer += Time.deltaTime;

		if (m_SawBladeCameraTimer >= m_SawBladeCameraTime) {
			m_SawBladeActivated = false;
			m_SawBladeCameraTimer = 0f;
		}

		AddTimer ();

		m_LerpToPosX = 0f; 
		m_DeltaPosX = 0;

		LerpToCameraPos ();
		m_LerpToPosZ = m_DefaultPosZ - 3f;
	}


	void AddTimer()
	{
		m_CalculateCamPosTimer += Time.deltaTime;
	}

	/// <summary>
	/// Each frame the camera covers Time.deltaTime × speed of the remaining gap, so it eases in. At
	/// 60 fps and speed 2.5 that is about 4% per frame; y is never changed.
	/// </summary>
	void LerpToCameraPos()
	{
		float newLerpTransitionX = Mathf.Lerp (transform.position.x, m_LerpToPosX, Time.deltaTime * m_LerpSpeedX);
		float newLerpTransitionZ = Mathf.Lerp (transform.position.z, m_LerpToPosZ, Time.deltaTime * m_LerpSpeedZ);

		transform.position = new Vector3 (newLerpTransitionX, transform.position.y, newLerpTransitionZ);	
	}

	void CalculateCameraPos()
	{
		// The x target is the fighters' mean x, clamped to the current bounds. m_DeltaPosX is
		// their x separation, averaged over both pairs in tag-team mode.
		if (m_CalculateCamPosTimer > m_CalculateCamPosTimeInterval) {
			if (m_TagTeamMode) {
				m_LerpToPosX = ((m_Player.position + m_Enemy.position + m_PlayerTag.position + m_EnemyTag.position) * 0.25f).x; 
				m_DeltaPosX = (Mathf.Abs((m_Player.position - m_Enemy.position).x) + Mathf.Abs((m_PlayerTag.position - m_EnemyTag.position).x)) / 2f;
			} else {
				m_LerpToPosX = ((m_Player.position + m_Enemy.position) * 0.5f).x; 
				m_DeltaPosX = Mathf.Abs ((m_Player.position - m_Enemy.position).x);	
			}
			m_LerpToPosX = Mathf.Clamp (m_LerpToPosX, m_CamBoundMinX, m_CamBoundMaxX);
			m_CalculateCamPosTimer = 0f;
		}
	}

	void EvaluateZoomIn()
	{
		if (m_OnCharacterWin)
			return;

		// Closer than 3 units, the camera zooms toward z = -6 and widens the bounds toward ±4. For
		// example, a gap of 1.5 gives t = 0.5, so the Z target is halfway to -6 and at 16:9 the
		// bounds are ±2.75.
		if (m_DeltaPosX < m_StartZoomDeltaPosX) {
			m_LerpToPosZ = Mathf.Lerp (m_DefaultPosZ, m_ZoomInPosZ, 1 - (m_DeltaPosX / m_StartZoomDeltaPosX));
			m_LerpToPosZ = Mathf.Clamp (m_LerpToPosZ, m_ZoomMin, m_ZoomMax);


		m_CamBoundMinX = Mathf.Lerp (m_DefaultCamBoundMinX, -4f, 1f - (m_DeltaPosX / m_StartZoomDeltaPosX)); 
		m_CamBoundMaxX = Mathf.Lerp (m_DefaultCamBoundMaxX, 4f, 1f - (m_DeltaPosX / m_StartZoomDeltaPosX)); 

		} else if (m_DeltaPosX > 3f) {
			
			// Here t exceeds 1 and Mathf.Lerp clamps it. The target becomes the starting z minus
			// 0.5, and the bounds return to their defaults.
			m_LerpToPosZ = Mathf.Lerp (m_ZoomInPosZ, m_DefaultPosZ - 0.5f, (m_DeltaPosX / m_StartZoomDeltaPosX));
			m_LerpToPosZ = Mathf.Clamp (m_LerpToPosZ, m_ZoomMin, m_ZoomMax);

			m_CamBoundMinX = Mathf.Lerp (m_CamBoundMinX, m_DefaultCamBoundMinX, m_DeltaPosX / m_StartZoomDeltaPosX); 
			m_CamBoundMaxX = Mathf.Lerp (m_CamBoundMaxX, m_DefaultCamBoundMaxX, m_DeltaPosX / m_StartZoomDeltaPosX);

		} else {
			m_LerpToPosZ = Mathf.Lerp (m_ZoomInPosZ, m_DefaultPosZ, (m_DeltaPosX / m_StartZoomDeltaPosX));
			m_LerpToPosZ = Mathf.Clamp (m_LerpToPosZ, m_ZoomMin, m_ZoomMax);

			m_CamBoundMinX = Mathf.Lerp (m_CamBoundMinX, m_DefaultCamBoundMinX, m_DeltaPosX / m_StartZoomDeltaPosX); 
			m_CamBoundMaxX = Mathf.Lerp (m_CamBoundMaxX, m_DefaultCamBoundMaxX, m_DeltaPosX / m_StartZoomDeltaPosX);
		}
	}

	/// <summary>
	/// Also turns tag-team framing off, so only the one winner is followed.
	/// </summary>
	public void SetWinner(GameObject winner)
	{
		m_Winner = winner;
		m_OnCharacterWin = true;
		m_TagTeamMode = false;
	}

	/// <summary>
	/// Keeps the current tag-team setting, so the partner is used only if SetTagTeamMode was
	/// called.
	/// </summary>
	public void SetTagWinner(GameObject winner, GameObject winnerTag)
	{
		m_Winner = winner;
		m_WinnerTag = winnerTag;
		m_OnCharacterWin = true;
	}

	public void SetTagTeamMode()
	{
		m_TagTeamMode = true;
	}

	void OnEnable()
	{
		if (Application.isPlaying || Application.isMobilePlatform) {
			CEventManager.AddListener<CEventPlayer_SawbladeActivated> (CPlayer_OnSawbladeActivated);
		}
	}

	void OnDisable()
	{
		if (Application.isPlaying || Application.isMobilePlatform) {
			CEventManager.RemoveListener<CEventPlayer_SawbladeActivated> (CPlayer_OnSawbladeActivated);
		}
	}

	void CPlayer_OnSawbladeActivated(CEventPlayer_SawbladeActivated evt)
	{
		m_SawBladeActivated = true;

	}
}
