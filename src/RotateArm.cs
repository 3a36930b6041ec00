using UnityEngine;

public class RotateArm : MonoBehaviour
{    
    // Method LateUpdate is called after Update each frame
    void LateUpdate () {
        // Turns 10 degrees about local Y per frame, so spin speed follows frame rate.
        transform.rotation = transform.rotation * Quaternion.Euler(new Vector3(0, 10, 0));
    }
}
