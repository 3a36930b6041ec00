/*
 * Destroys its own GameObject once lifetime seconds have passed since Start, five by default.
 */
using UnityEngine;

namespace TFHC_ForceShield_Shader_Sample
{
    public class ForceShieldDestroyBall : MonoBehaviour
    {
        public float lifetime = 5.0f;

        void Start()
        {
            Destroy(gameObject, lifetime);
        }
    }
}
