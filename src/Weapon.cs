/*
 * Controls an equipped weapon during a match. Init parents it to the given mount, instantiates the
 * weapon model for the part's index and copies damage, weight and type from the part data. Melee
 * weapons track their movement speed in Update. OnTriggerEnter then damages enemy hurt boxes by
 * m_MinDamage scaled by that speed, with a weight-based cooldown between hits. Projectile weapons
 * instead fire pooled Projectiles on a timer, and energy-shield weapons destroy enemy projectiles,
 * using m_MinDamage as remaining shield capacity. Update and OnTriggerEnter do nothing before
 * CGameMode.m_MatchStarted or after CGameMode.m_IsMatchOver.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public RobotCharacter m_Owner;
    protected ParticleSystem m_HitFX;
    protected ConfigurableJoint m_ConfigurableJoint;
    Rigidbody m_Rigidbody;

    EWeaponType m_WeaponType;
    // Minimum amount of damage that this weapon can deal
    public float m_MinDamage;
    // Maximum amount of damage that this weapon can deal
    public float m_MaxDamage;
    /// <summary>
    /// Raises the effective speed in Update and sets the hit cooldown in Init.
    /// </summary>
    public float m_Weight;

    private float m_HasHitRefreshTime = 0.1f;
    private float m_SoundResetTime = 0.6f;

    /// <summary>
    /// Position from the previous frame, seeded in Start, used to measure speed.
    /// </summary>
    Vector3 m_LastPos;
    float m_Speed;
    bool m_HasHit = false;
    float m_HasHitRefreshTimer = 0.0f;

    bool m_IsRangedWeapon = false;

    /// <summary>
    /// Fire interval and the time counted toward it; only projectile weapons use them.
    /// </summary>
    float m_ProjectileFireTimer;
    float m_ProjectileFireTime;
    /// <summary>
    /// Kept so each fired projectile can be initialised with this part's projectile data.
    /// </summary>
    BasePartDataStruct m_PartData;

    bool m_HasPlayedSound;
    float m_SoundResetTimer;

    void Start()
    {
        // Loaded once; a copy of it is instantiated for each melee hit.
        m_HitFX = (Resources.Load("HitFX") as GameObject).GetComponent<ParticleSystem>();

        m_LastPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (CGameMode.m_MatchStarted == false)
        {
            return;
        }

        if (CGameMode.m_IsMatchOver == true)
        {
            return;
        }

        // Ranged weapons skip speed, hit cooldown and sound timer tracking.
        if (m_IsRangedWeapon)
        {
            EvaluateProjectileFire();

            return;
        }

        // Calculate speed
        m_Speed = (m_LastPos - transform.position).magnitude * 15;

        // Add weight to the equation
        m_Speed += (m_Weight / 30) * 5;

        // Stored after the speed is computed, so the next frame measures only its own movement.
        // With 0.2 units moved and weight 30, the speed above is 0.2 × 15 + 30/30 × 5 = 8.
        m_LastPos = transform.position;

        // Hit cooldown: after a hit, new hits are ignored until m_HasHitRefreshTime, set to
        // weight/20 in Init, has passed.
        if (m_HasHit)
        {
            m_HasHitRefreshTimer += Time.deltaTime;

            if (m_HasHitRefreshTimer >= m_HasHitRefreshTime)
            {
                m_HasHit = false;
                m_HasHitRefreshTimer = 0.0f;
            }
        }

        // Clears the sound flag 0.6 s after a hit sound played.
        if (m_HasPlayedSound)
        {
            m_SoundResetTimer += Time.deltaTime;

            if (m_SoundResetTimer >= m_SoundResetTime)
            {
                m_SoundResetTimer = 0;
                m_HasPlayedSound = false;
            }              
        }
    }

    public void Init(RobotCharacter owner, GameObject parent, BasePartDataStruct partData)
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Owner = owner;

        // The wrapper sits at the mount's origin with no local rotation, and the loaded model
        // becomes its child.
        transform.parent = parent.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;

        // Loading Weapon Prefab
        GameObject weapon = Instantiate(Resources.Load("Weapon/" + partData.m_WeaponIndex.ToString()) as GameObject, transform.position, transform.rotation);
        // For weapon index 2 the model comes from the Resources path Weapon/2.
        weapon.transform.parent = transform;
        transform.localScale = Vector3.one;

        m_MinDamage = partData.GetMinDamageTotal();
        m_MaxDamage = partData.GetMaxDamageTotal();
        m_Weight = partData.GetWeightTotal();
        // Heavier weapons wait longer between hits: weight 30 gives a 1.5 s cooldown.
        m_HasHitRefreshTime = m_Weight / 20;
        m_WeaponType = partData.GetWeaponType();

        if (partData.GetWeaponType() == EWeaponType.Projectile)
        {
            m_IsRangedWeapon = true;
            m_ProjectileFireTime = partData.GetProjectileData().fireRate;
            // Starting at 80% of the interval makes the first shot come early. A 2 s fire rate
            // starts the timer at 1.6, so the first shot fires 0.4 s after the match starts.
            m_ProjectileFireTimer = m_ProjectileFireTime * 0.8f;
            m_PartData = partData;
        }
    }

    /// <summary>
    /// Only replaces m_MinDamage, the value used for melee damage, fired projectile damage and
    /// shield capacity; m_MaxDamage is unchanged.
    /// </summary>
    public void SetCustomDamage(int damage)
    {
        m_MinDamage = damage;
    }

    void OnTriggerEnter(Collider other)
    {
        if (CGameMode.m_MatchStarted == false)
        {
            return;
        }

        if (CGameMode.m_IsMatchOver == true)
        {
            return;
        }

        // Ranged weapons deal damage only through their projectiles.
        if (m_IsRangedWeapon)
        {
            return;
        }

        if (m_Owner.m_IsDead == true)
        {
            return;
        }

        if (m_HasHit == true)
        {
            return;
        }

        // Shields never damage hurt boxes; they only react to projectiles.
        if (m_WeaponType == EWeaponType.ENShield)
        {
            EvaluateENShield(other);

            return;
        }

        HurtBox hurtBox = other.gameObject.GetComponent<HurtBox>();

        // Ignores the owner's own hurt boxes and any robot on the same team.
        if (hurtBox && hurtBox.m_Owner != m_Owner && m_Owner.m_TeamIndex != hurtBox.m_Owner.m_TeamIndex)
        {
           ParticleSystem hitFX = Instantiate(m_HitFX);
           hitFX.transform.position = other.gameObject.transform.position;
           hitFX.transform.localScale = Vector3.one * 0.55f;
           hitFX.Emit(1);

            // Clamp between 0.25 and 1.5f
            float calculatedDamage = Mathf.Clamp(m_Speed * m_Speed * 0.1f, 0.25f, 1.5f);         

            // Damage grows with squared speed. Speed 2 gives 0.4 × m_MinDamage, speed 8 is capped
            // at 1.5 ×, and below a speed of about 1.6 the floor of 0.25 × applies.
            hurtBox.m_Owner.ReceiveDamage(m_MinDamage * calculatedDamage);
            SoundManager.PlayAudio("SFX_DamageHit", 1.0f, 1.0f);
            SoundManager.PlayAudio("SFX_ProjectileHit", 1.0f, 1.0f);
            m_HasPlayedSound = true;

            // Same shake scale as Projectile: above 5 it shakes 0.25, above 2.5 it shakes 0.1.
            if (m_Speed > 5)
            {
                CEventManager.QueueEvent(new CEventPlayer_ShakeCamera(0.25f));
            }
            else if (m_Speed > 2.5f)
            {
                CEventManager.QueueEvent(new CEventPlayer_ShakeCamera(0.1f));
            }

            // Starts the cooldown that Update counts down.
            m_HasHit = true;
        }
    }

    void EvaluateENShield(Collider other)
    {
        // The Projectile component is looked up two levels above the hit collider; colliders
        // without two parents are ignored.
        if (!other.transform.parent)
        {
            return;
        }

        if (!other.transform.parent.parent)
        {
            return;
        }

        Projectile projectile = other.transform.parent.parent.gameObject.GetComponent<Projectile>();

        if (projectile && projectile.m_Owner != m_Owner && m_Owner.m_TeamIndex != projectile.m_Owner.m_TeamIndex)
        {
            print("Destroy proejctile");

            // The enemy shot's damage is subtracted from the shield capacity, so a capacity of 30
            // absorbs three 10-damage shots, with the third bringing it to 0.
            projectile.DestroyProjectile();
            m_MinDamage -= projectile.GetDamage();
            print(m_MinDamage);

            if (m_MinDamage <= 0)
            {
                // At zero or below, the second child of the weapon's first child is hidden.
                transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    void EvaluateProjectileFire()
    {
        m_ProjectileFireTimer += Time.deltaTime;

        if (m_ProjectileFireTimer >= m_ProjectileFireTime)
        {
            m_ProjectileFireTimer = 0;

            // Fired from the weapon's position but with the owner's movement rotation, so shots
            // follow the robot's heading.
            GameObject projectileObject = PoolingManager.ActivateObject(PoolObjectType.projectile, transform.position, m_Owner.m_Movement.transform.rotation, null);

            // Projectile damage is the current m_MinDamage, so SetCustomDamage or shield wear
            // changes later shots.
            projectileObject.GetComponent<Projectile>().Init(m_Owner, null, m_PartData, m_MinDamage);
        }
    }
}
