using UnityEngine;

public class RotateConstant : MonoBehaviour {

    public float m_SpeedMultiplier = 1;

    // Update is called once per frame
    void FixedUpdate() {
        transform.Rotate(new Vector3(0, 1 * m_SpeedMultiplier, 0));
    }
}
