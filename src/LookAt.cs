/*
 * Each frame it faces along the world x axis toward the target's side, ignoring the target's
 * height and depth.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

    public Transform target;

    void Update() {
        transform.LookAt(new Vector3(target.transform.position.x, transform.position.y, transform.position.z));
    }
}
