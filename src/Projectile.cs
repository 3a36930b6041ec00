/*
 * Moves a pooled projectile, deals damage on contact and returns it to the pool.
 * Weapon.EvaluateProjectileFire activates it through PoolingManager and calls Init. Init loads the
 * visual mesh and the effect type for the weapon index, then copies speed, movement style and
 * lifetime from the part data. Update flies it forward, optionally along an arc, and retires it on
 * timeout or when it drops below y 0. OnTriggerEnter damages an enemy hurt box. DestroyProjectile
 * plays effects, destroys the mesh and deactivates the object so the pool can reuse it; Weapon
 * also calls it when a shield blocks the shot.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public RobotCharacter m_Owner;
    protected ParticleSystem m_HitFX;

    /// <summary>
    /// Pooled effect spawned by DestroyProjectile, taken from the ProjectileDataHolder loaded in
    /// Init.
    /// </summary>
    PoolObjectType m_DestroyedFX;
    protected float m_Speed = 1.0f;
    protected float m_Damage = 10.0f;

    public GameObject m_ChildMesh;

    /// <summary>
    /// 1 selects the arcing path in Update; any other value flies straight.
    /// </summary>
    protected int m_MoveType;

    private float m_HasHitRefreshTime = 0.1f;
    /// <summary>
    /// Set by DestroyProjectile so that further triggers are ignored until Update has counted
    /// m_HasHitRefreshTime.
    /// </summary>
    bool m_HasHit = false;
    float m_HasHitRefreshTimer = 0.0f;
    float m_Timer;
    float m_Duration = 0.0f;
    float m_CurrentUpForce;
    float m_Acceleration;

    void Start()
    {
        // Loaded once per object rather than per Init, so it stays set when the pool reactivates
        // this projectile.
        m_HitFX = (Resources.Load("HitFX") as GameObject).GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        m_Timer += Time.deltaTime;

        // Once the lifetime is reached the projectile is only deactivated: no hit effect plays.
        if (m_Timer >= m_Duration)
        {
            m_Timer = 0;

            Destroy(m_ChildMesh.gameObject);
            gameObject.SetActive(false);
        }

        if (m_HasHit)
        {
            m_HasHitRefreshTimer += Time.deltaTime;

            if (m_HasHitRefreshTimer >= m_HasHitRefreshTime)
            {
                m_HasHit = false;
                m_HasHitRefreshTimer = 0.0f;
            }
        }

        // Speed is in units per second along the rotation the pool activated it with, which Weapon
        // takes from the owner's movement transform.
        transform.position += transform.forward * m_Speed * Time.deltaTime;

        // Arc example: upward speed starts at 13 and acceleration at -50, with acceleration
        // climbing 100 per second. By 0.4 s acceleration is about -10 and upward speed about 13 -
        // 20 + 8 = 1. After that, acceleration falls again and the projectile dives until the y <
        // 0 check ends it.
        if (m_MoveType == 1)
        {
            if (m_Timer > 0.4f)
            {
                m_Acceleration -= Time.deltaTime * 100;
            }
            else
            {
                m_Acceleration += Time.deltaTime * 100;

                if (m_Acceleration > 0.0f)
                {
                    m_Acceleration = 0.0f;
                    m_CurrentUpForce = 0.0f;
                }
            }

            m_CurrentUpForce += m_Acceleration * Time.deltaTime;


            transform.position += transform.up * m_CurrentUpForce * Time.deltaTime;
        }

        // Applies to straight and arcing shots alike: anything below ground level is retired with
        // full hit effects.
        if (transform.position.y < 0)
        {
            DestroyProjectile();
        }
    }

    public void Init(RobotCharacter owner, GameObject parent, BasePartDataStruct partData, float damage)
    {
        m_Timer = 0;
        // Overrides the field default, so a reused projectile ignores triggers for 0.05 s after
        // each DestroyProjectile.
        m_HasHitRefreshTime = 0.05f;
        m_Owner = owner;

        // Loading projectile prefab
        ProjectileDataHolder projectileDataHolder = Resources.Load<ProjectileDataHolder>("Projectile/P_" + partData.m_WeaponIndex.ToString());
        // A new child mesh is created on each Init; DestroyProjectile and the timeout destroy it so
        // meshes don't build up across reuses.
        m_ChildMesh = Instantiate(projectileDataHolder.gameObject, transform.position, transform.rotation);
        m_ChildMesh.transform.parent = transform;

        if (projectileDataHolder)
        {
            m_DestroyedFX = projectileDataHolder.m_HitFX;
        }

        m_Damage = damage;
        m_Speed = partData.GetProjectileData().speed;
        m_MoveType = partData.GetProjectileData().moveType;
        m_Duration = partData.GetProjectileData().duration;

        // Starting values for the arc, which Update reshapes over time.
        if (m_MoveType == 1)
        {
            m_CurrentUpForce = 13.0f;
            m_Acceleration = -50.0f;
        }
        SoundManager.PlayAudio("SFX_ProjectileHit", 0.3f, 1.5f);
    }

    void OnTriggerEnter(Collider other)
    {
        // Projectiles of a dead owner still fly but deal no damage.
        if (m_Owner.m_IsDead == true)
        {
            return;
        }

        if (m_HasHit == true)
        {
            return;
        }

        // Only colliders on layer 10 are considered; other contacts don't end the projectile.
        if (other.gameObject.layer != 10)
        {
            return;
        }

        HurtBox hurtBox = other.gameObject.GetComponent<HurtBox>();

        // Skips the owner's own hurt boxes and any on the same team, so the projectile passes
        // through them.
        if (hurtBox && hurtBox.m_Owner != m_Owner && m_Owner.m_TeamIndex != hurtBox.m_Owner.m_TeamIndex)
        {
            // Deals the flat value given to Init, with no speed scaling, unlike melee hits in
            // Weapon.
            hurtBox.m_Owner.ReceiveDamage(m_Damage);

            DestroyProjectile();
        }
    }

    public void DestroyProjectile()
    {
         // Copies the loaded particle prefab at the projectile's position and emits a single
         // particle at 0.55 scale.
         ParticleSystem hitFX = Instantiate(m_HitFX);
         hitFX.transform.position = gameObject.transform.position;
         hitFX.transform.localScale = Vector3.one * 0.55f;
         hitFX.Emit(1);

         SoundManager.PlayAudio("SFX_Explosion2", 1.0f, 1.0f);

         // Faster shots shake the camera harder: speed 6 gives 0.25, speed 4 gives 0.1 and speed 2
         // gives no shake.
         if (m_Speed > 5)
         {
             CEventManager.QueueEvent(new CEventPlayer_ShakeCamera(0.25f));
         }
         else if (m_Speed > 2.5f)
         {
             CEventManager.QueueEvent(new CEventPlayer_ShakeCamera(0.1f));
         }

        // Stays set across the pool reuse, because Init does not clear it, until Update has
        // counted the refresh time.
        m_HasHit = true;

         PoolingManager.ActivateObject(m_DestroyedFX, transform.position, transform.rotation, null);

        // The mesh created in Init is destroyed here, so the next Init can create a fresh one
        // without meshes piling up.
        Destroy(m_ChildMesh.gameObject);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Read by Weapon.EvaluateENShield to wear down a shield's capacity.
    /// </summary>
    public float GetDamage()
    {
        return m_Damage;
    }
}
