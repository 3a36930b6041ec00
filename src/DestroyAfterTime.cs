/*
 * Destroys its game object one second after Start, using a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {
    #region Unity Methods
    // Use this for initialization
    void Start() {
        StartCoroutine(DestroyDelay());
    }
    #endregion

    #region Instance Methods
    IEnumerator DestroyDelay() {
        yield return new WaitForSeconds(1.0F);
        Destroy(gameObject);
    }
    #endregion
}
