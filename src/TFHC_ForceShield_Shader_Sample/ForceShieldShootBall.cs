/*
 * Each time Fire1 is pressed, spawns the bullet prefab at this object's position, points it at the
 * world point under the mouse, and pushes it along its forward axis with speed as the force.
 */
using UnityEngine;

namespace TFHC_ForceShield_Shader_Sample
{
    public class ForceShieldShootBall : MonoBehaviour
    {
        public Rigidbody bullet;
        public float speed = 1000.0f;
        private float distance = 10.0f;
        public Transform origshoot;
        // Update is called once per frame
        void Update()
        {
            if (Input.GetButtonDown("Fire1")) // left Ctrl for Xbox,  left Mouse or Joystick button for PC
            {
                // For ScreenToWorldPoint, z is the distance from the camera, so the aim point lies
                // 10 units in front of the main camera.
                Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance);
                Vector3 mouseWorld = Camera.main.ScreenToWorldPoint(mousePos);

                Rigidbody cannonBallInstance;
                cannonBallInstance = Instantiate(bullet, transform.position, Quaternion.identity);
                cannonBallInstance.transform.LookAt(mouseWorld);
                cannonBallInstance.AddForce(cannonBallInstance.transform.forward * speed);

            }
        }
    }
}
