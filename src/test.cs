/*
 * Tracks impact damage on one body part of a physics ragdoll and knocks the part loose once enough
 * has built up. Start caches the loaded particle and explosion prefabs plus the part's own
 * rigidbody and joint components. OnCollisionEnter accumulates damage and starts DestroyHead past
 * 35. DestroyHead detaches the part through the puppet's muscle removal or by destroying its
 * joint, and a core part also spawns an explosion and loads another scene. DisableTemporary
 * briefly makes the part ignore hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.Dynamics;
using UnityEngine.SceneManagement;

public class test : MonoBehaviour 
{
	public float power = 1;

	private ParticleSystem particles;
	private GameObject explosion;

	private MuscleCollisionBroadcaster broadcaster;
	private ConfigurableJoint joint;
	private CharacterJoint characterJoint;

	private float damage;
	// Method Start is called before the first frame update
	void Start () 
	{
        particles = (Resources.Load("BoneSplinters") as GameObject).GetComponent<ParticleSystem>();
        explosion = Resources.Load("Explosion") as GameObject;
        m_RigidBody = GetComponent<Rigidbody>();
        broadcaster = GetComponent<MuscleCollisionBroadcaster>();
        joint = GetComponent<ConfigurableJoint>();
        characterJoint = GetComponent<CharacterJoint>();

        // Core parts are made heavier and damped: mass 10, drag 1.
        if (m_IsCore)
        {
            m_RigidBody.mass = 10;
            m_RigidBody.drag = 1;
        }
    }

    public IEnumerator DestroyHead()
    {
        yield return new WaitForSeconds(0.01f);

        // Only one branch runs, chosen by which component is present, checked in this order.
        if (broadcaster != null)
        {
            // This branch leaves m_IsDeactivated unset, so later hits past the threshold can start
            // this coroutine again.
            broadcaster.puppetMaster.RemoveMuscleRecursive(broadcaster.puppetMaster.muscles[broadcaster.muscleIndex].joint, true, true, RootMotion.Dynamics.MuscleRemoveMode.Numb);
        }
        else if (joint != null)
        {
            Destroy(joint);
            gameObject.transform.parent = null;
            gameObject.layer = 2;
            m_RigidBody.drag = 0;
            m_RigidBody.isKinematic = false;
            m_RigidBody.constraints = RigidbodyConstraints.None;

            // Unparented and unconstrained, the part falls free, and this flag makes
            // OnCollisionEnter ignore all further hits.
            m_IsDeactivated = true;
        }
        else if (characterJoint != null)
        {
            Destroy(characterJoint);
            gameObject.transform.parent = null;
            gameObject.layer = 2;
            m_RigidBody.isKinematic = false;
            m_RigidBody.constraints = RigidbodyConstraints.None;

            m_IsDeactivated = true;
        }

        // m_Dead makes the explosion and scene load happen once per part, even when this coroutine
        // runs several times.
        if (m_IsCore && !m_Dead)
        {
            EmitExplosionParticle();
            StartCoroutine(YouWinText());
            m_Dead = true;
        }
    }

    public float m_DefMulitplier = 1;
    private Rigidbody m_RigidBody;
    private bool m_IsDeactivated = false;
    private bool m_DisabledTemporary = false;
    public bool m_IsCore = false;

    private bool m_Dead = false;
    // Method OnCollisionEnter is called when this collider/rigidbody has begun touching another rigidbody/collider
    void OnCollisionEnter(Collision col)
    {
        if (m_IsDeactivated)
            return;

        if (m_DisabledTemporary)
            return;

        // Only hits from objects on layers 8 or 11 count, and their power is read from this same
        // component on them.
        if (col.gameObject.layer == 8 || col.gameObject.layer == 11)
        {
            float multiplier = col.transform.GetComponent<test>().power;
            // Relative speed 5, other power 2 and multiplier 1 give 10, which is above 2 and so
            // also emits splinters.
            float inputDamage = col.relativeVelocity.magnitude * multiplier * m_DefMulitplier;

            // Damage is taken only when the other body moves faster than this one, so the slower
            // side of a collision is the one hurt.
            if (col.rigidbody.velocity.magnitude > m_RigidBody.velocity.magnitude)
            {
                damage += inputDamage;

                if (inputDamage > 2)
                    EmitParticle();

                // The total is never reduced, so every qualifying hit after crossing 35 starts
                // DestroyHead again until the part is deactivated.
                if (damage > 35f)
                {
                    StartCoroutine(DestroyHead());
                }
            }           
        }
    }

    private IEnumerator YouWinText()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("test4");
    }

    private void EmitParticle()
    {
        // Each call spawns a new copy of the loaded prefab and emits two particles from it.
        ParticleSystem inst = GameObject.Instantiate(particles);
        inst.transform.position = transform.position;
        inst.Emit(2);
    }

    private void EmitExplosionParticle()
    {
        GameObject inst = GameObject.Instantiate(explosion);
        inst.transform.position = transform.position;
    }

    public void DisableTemporary()
    {
        m_DisabledTemporary = true;
        // Each call starts its own timer; the first Recover to finish clears the flag even if a
        // later call is still waiting.
        StartCoroutine(Recover());
    }

    private IEnumerator Recover()
    {
        yield return new WaitForSeconds(1.1f);
        m_DisabledTemporary = false;
    }
}
