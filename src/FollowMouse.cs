/*
 * Places the object under the mouse pointer in world space every frame, at depth m_OffsetZ from
 * the main camera plus m_PosOffset. Half a second after Start, the offset is cleared when
 * CGameManager.m_IsMobile is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowMouse : MonoBehaviour {
    #region Variables
    public float m_OffsetZ = 0;
    private bool m_ReverseAdd = false;
    public Vector3 m_PosOffset = new Vector3();

    private float m_TouchPressure = 1.0f;
    #endregion

    #region Unity Methods
    // Use this for initialization
    void Start() {
        StartCoroutine(DelayUpdateOffset());
    }

    IEnumerator DelayUpdateOffset() {
        yield return new WaitForSeconds(0.5f);
        if(CGameManager.m_IsMobile == false) {
            m_PosOffset = new Vector3(0, 0, 0);
        }
    }
    // Update is called once per frame
    void Update() {
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = m_OffsetZ;
        // ScreenToWorldPoint treats z as the distance from the camera, so m_OffsetZ sets how far
        // in front of it the object sits.
        transform.position = Camera.main.ScreenToWorldPoint(mousePos) + m_PosOffset;
    }
    #endregion

    #region Instance Methods
    void DetectTouchPressure() {
        if(Input.touchPressureSupported) {
            m_TouchPressure = Input.GetTouch(0).pressure;
        }
    }
    #endregion
}
