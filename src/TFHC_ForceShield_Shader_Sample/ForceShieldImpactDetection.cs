/*
 * Drives a force-shield material from collisions. Each contact sets the shader's local hit
 * position and restarts a 500 countdown, which Update lowers to zero.
 */
using UnityEngine;

namespace TFHC_ForceShield_Shader_Sample
{
    public class ForceShieldImpactDetection : MonoBehaviour
    {
        private float hitTime = 0.0f;
        private Material mat;
        // Use this for initialization
        void Start()
        {
            // Reading Renderer.material gives this renderer its own material instance, so the
            // shader values set here affect only this object.
            mat = GetComponent<Renderer>().material;
        }

        // Update is called once per frame
        void Update()
        {
            if (hitTime > 0.0f)
            {
                // Time.deltaTime is in seconds, so multiplying by 1000 counts milliseconds; a 500
                // start fades out in half a second.
                hitTime -= Time.deltaTime * 1000;
                if (hitTime < 0.0f)
                {
                    hitTime = 0.0f;
                }
                mat.SetFloat("_HitTime", hitTime);
            }
        }

        void OnCollisionEnter(Collision collision)
        {
            // Every contact overwrites the hit position, so only the last contact point of a
            // collision stays visible.
            foreach (ContactPoint contact in collision.contacts)
            {
                mat.SetVector("_HitPosition", transform.InverseTransformPoint(contact.point));
                hitTime = 500.0f;
                mat.SetFloat("_HitTime", hitTime);
            }
        }
    }
}
