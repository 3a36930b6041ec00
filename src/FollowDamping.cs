/*
 * Makes the object trail a target with smoothing. Start records the offset and unparents the
 * object, Update eases position and rotation toward the target, and the object destroys itself
 * once the target is gone.
 */
using UnityEngine;

public class FollowDamping : MonoBehaviour {
    #region Variables
    public GameObject m_FollowTarget;
    private Vector3 m_PosOffset;
    private float m_Speed = 20.0f;
    #endregion

    #region Unity Methods 
    void Start() {
        if(m_FollowTarget) {
            m_PosOffset = transform.position - m_FollowTarget.transform.position;
            // After unparenting, only the stored offset drives placement, not the former parent's
            // transform.
            transform.parent = null; 
        }
    }

    void Update() {
        if(m_FollowTarget == null) {
            Destroy(gameObject);
            return;
        }

        Vector3 nextPos  = m_FollowTarget.transform.position + m_PosOffset;
        // At 60 fps the fraction is about 0.33 per frame; Lerp clamps it to 1 at low frame rates.
        transform.position = Vector3.Lerp(transform.position, nextPos, Time.deltaTime * m_Speed);
        transform.rotation = Quaternion.Lerp(transform.rotation, m_FollowTarget.transform.rotation, Time.deltaTime * m_Speed);
    }
    #endregion
}
