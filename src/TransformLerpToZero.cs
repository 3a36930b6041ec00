/*
 * Eases the local position to its parent's origin, closing deltaTime*5 of the gap each frame.
 */
using UnityEngine;

public class TransformLerpToZero : MonoBehaviour {
	void Update () {
		transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, Time.deltaTime * 5f);
	}
}
