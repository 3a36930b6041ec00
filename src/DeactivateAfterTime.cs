/*
 * Each time the object is enabled, a coroutine waits m_Timer seconds and then deactivates it, so
 * every re-enable restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeactivateAfterTime : MonoBehaviour {
    #region Variables
    public float m_Timer = 1;
    #endregion

    #region Unity Methods
    void OnEnable() {
        StartCoroutine(DeactivateDelay());
    }
    #endregion

    #region Instance Methods
    IEnumerator DeactivateDelay() {
        yield return new WaitForSeconds(m_Timer);
        gameObject.SetActive(false);
    }
    #endregion
}
