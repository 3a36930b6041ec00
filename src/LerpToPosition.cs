/*
 * Eases the local position toward a base point plus an offset delivered by
 * CEventPlayer_SetMainMenuCameraPosOffset events. The listener is added in OnEnable and removed in
 * OnDisable, so a disabled object stops receiving offsets.
 */
using UnityEngine;

public class LerpToPosition : MonoBehaviour {
    #region Variables
    public Vector3 m_LerpPos;
    public float m_LerpSpeed = 5f;
    public Vector3 m_LerpPosOffset;
    #endregion

    #region Unity Methods
    // Use this for initialization
    void Awake() {
        // The target starts at the local position held at Awake; event offsets are added on top.
        m_LerpPos = transform.localPosition;
    }

    void Update() {
        // Closes deltaTime*5 of the gap each frame, about 8% at 60 fps, so it approaches the
        // target without a fixed arrival time.
        transform.localPosition = Vector3.Lerp(transform.localPosition, m_LerpPos + m_LerpPosOffset, Time.deltaTime * m_LerpSpeed);
    }

    void OnEnable() {
        if(Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_SetMainMenuCameraPosOffset>(CPlayer_OnSetMainMenuCameraPosOffset);
        }
    }

    void OnDisable() {
        if(Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_SetMainMenuCameraPosOffset>(CPlayer_OnSetMainMenuCameraPosOffset);
        }
    }

    void CPlayer_OnSetMainMenuCameraPosOffset(CEventPlayer_SetMainMenuCameraPosOffset evt) {
        // Replaces the previous offset rather than adding to it.
        m_LerpPosOffset = evt.m_PosOffset;
    }
    #endregion
}
