/*
 * Drives a robot through a CharacterController once CGameMode.m_MatchStarted is set: each fixed
 * step applies gravity, decays the impact velocity, times the boost window and, unless stopped,
 * moves forward at m_MoveSpeed. The boost methods go through LaunchCharacter to add to the shared
 * impact vector, and an upward boost holds gravity at zero for m_BoostAirTime. Touching a
 * wall-tagged trigger snaps the robot to a fixed heading, flattens its local position and resets
 * its puppet master. Start must run first to fetch the controller and ground checker.
 */
using System;
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
    public ParticleSystem m_BoostFX;

    CharacterController m_CharacterController;

    public RobotCharacter m_RobotCharacter;

    protected bool m_StopMovement = false;
    /// <summary>
    /// Accumulated fall velocity, cleared on the ground and during a boost.
    /// </summary>
    protected Vector3 m_GravityForce;
    /// <summary>
    /// Launch velocity, decayed each step in EvaluateImpactForce until its length is 0.1 or below.
    /// </summary>
    protected Vector3 m_CurrentImpact = Vector3.zero;
    protected Transform m_GroundCheckerObj;

    protected bool m_IsBoosting = false;
    protected float m_BoostForce = 0f;
    protected float m_BoostTimer;
    /// <summary>
    /// Seconds an upward boost keeps gravity off; with a 0.02 s step the timer reaches it on the
    /// third step.
    /// </summary>
    protected float m_BoostAirTime = 0.05f;

    public float m_MoveSpeed = 1.5f;

    protected bool m_DisableGravity = false;

    public bool m_IsAI = false;

    void Start()
    {
        m_CharacterController = GetComponent<CharacterController>();
        // Expects a child named GroundChecker, whose position ApplyGravity tests.
        m_GroundCheckerObj = transform.Find("GroundChecker");
    }



    void FixedUpdate()
    {
        if (!CGameMode.m_MatchStarted)
        {
            return;
        }

        ApplyGravity(m_CharacterController);
        EvaluateImpactForce();
        // Runs after ApplyGravity, so during a boost gravity moves the robot once and is then
        // zeroed.
        EvaluateBoosting();

        // A stopped robot still falls and is pushed by impacts; only forward driving stops.
        if (m_StopMovement)
        {
            return;
        }

        m_CharacterController.Move(transform.forward * Time.fixedDeltaTime * m_MoveSpeed);
    }

    public void BoostUp()
    {
        if (!CGameMode.m_MatchStarted)
        {
            return;
        }

        if (m_StopMovement)
        {
            return;
        }

        // A new upward boost is ignored until the previous air time ends, while forward and
        // backward boosts can stack freely.
        if (!m_IsBoosting)
        {
            // Force 100 over mass 10 adds 10 units per second to the impact.
            LaunchCharacter(transform.up, 100f);
            m_IsBoosting = true;
            m_BoostFX.transform.localRotation = Quaternion.Euler(new Vector3(38.5f, m_BoostFX.transform.localRotation.eulerAngles.y, m_BoostFX.transform.localRotation.eulerAngles.z));
            m_BoostFX.Play();

            if (m_RobotCharacter.m_IsPlayer)
            {
                CEventManager.QueueEvent(new CEventPlayer_BoostUpward());
            }
        }
    }

    public void BoostForward()
    {
        if (!CGameMode.m_MatchStarted)
        {
            return;
        }

        if (m_StopMovement)
        {
            return;
        }

        LaunchCharacter(transform.forward, 100f);
        m_BoostFX.transform.localRotation = Quaternion.Euler(new Vector3(0f, m_BoostFX.transform.localRotation.eulerAngles.y, m_BoostFX.transform.localRotation.eulerAngles.z));
        m_BoostFX.Play();
        if (m_RobotCharacter.m_IsPlayer)
        {
            CEventManager.QueueEvent(new CEventPlayer_BoostForward());
        }
    }

    public void BoostBackward()
    {
        if (!CGameMode.m_MatchStarted)
        {
            return;
        }

        if (m_StopMovement)
        {
            return;
        }

        LaunchCharacter(-transform.forward, 100f);
        m_BoostFX.transform.localRotation = Quaternion.Euler(new Vector3(0f, m_BoostFX.transform.localRotation.eulerAngles.y, m_BoostFX.transform.localRotation.eulerAngles.z));
        m_BoostFX.Play();
        if (m_RobotCharacter.m_IsPlayer)
        {
            CEventManager.QueueEvent(new CEventPlayer_BoostBackward()); 
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (m_StopMovement)
        {
            return;
        }

        bool isOnRight = false;
        bool isOnLeft = false;

        // A Wall tag counts as the left wall and faces the robot to 90 degrees; WallR faces it to
        // 270.
        if (other.gameObject.CompareTag("Wall"))
        {
            isOnLeft = true;
        }

        if (other.gameObject.CompareTag("WallR"))
        {
            isOnRight = true;
        }

        if (isOnRight || isOnLeft)
        {
            if (isOnLeft)
            {
                transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0f, 270f, 0f);
            }

            // Local x is zeroed in both cases, and a negative local y is clamped to 0.
            Vector3 localPos = transform.localPosition;

            // Anomaly: Character keeps flying which results in puppetmaster malfunction.
            if (transform.localPosition.y < 0f)
            {
                transform.localPosition = new Vector3(0f, 0f, localPos.z);
            }
            else
            {
                transform.localPosition = new Vector3(0f, localPos.y, localPos.z);
            }

            m_RobotCharacter.ResetPuppetMaster();
        }
    }

    public void StopMovement()
    {
        m_StopMovement = true;
    }

    protected void EvaluateBoosting()
    {
        if (m_IsBoosting)
        {
            m_BoostTimer += Time.fixedDeltaTime;
            m_GravityForce = Vector3.zero;

            if (m_BoostTimer >= m_BoostAirTime)
            {
                m_BoostTimer = 0f;
                m_IsBoosting = false;
            }
        }
        else
        {
            m_BoostForce = 0f;
        }
    }

    /// <summary>
    /// The lerp removes a 2 * dt share each step; with a 0.02 s step the impact keeps 96 percent,
    /// so an impact of 10 drops under 0.1 after about 113 steps.
    /// </summary>
    protected void EvaluateImpactForce()
    {
        if (m_CurrentImpact.magnitude > 0.1f)
        {
            m_CharacterController.Move(m_CurrentImpact * Time.fixedDeltaTime);
            m_CurrentImpact = Vector3.Lerp(m_CurrentImpact, Vector3.zero, 2f * Time.fixedDeltaTime);
        }
    }
    
    /// <summary>
    /// Downward components are flipped upward, so a launch never pushes into the ground; for
    /// example (0, -1, 1) becomes about (0, 0.71, 0.71) times force / 10.
    /// </summary>
    public void LaunchCharacter(Vector3 direction, float force, bool resetImpact = false)
    {
        if (resetImpact)
        {
            m_CurrentImpact = Vector3.zero;
        }

        float mass = 10f;

        direction.Normalize();

        if (direction.y < 0f)
        {
            direction.y = -direction.y;
        }

        
        m_CurrentImpact += direction.normalized * force / mass;
    }

    public void ApplyGravity(CharacterController cc)
    {
        if (m_DisableGravity)
        {
            return;
        }

        Vector3 bottomPos = transform.position - new Vector3(0f, cc.height / 2, 0f);

        // The ground test only hits physics layer 9 and ignores triggers.
        int layerMask = 1 << 9;


        if (Physics.CheckSphere(m_GroundCheckerObj.position, 0.1f, layerMask, QueryTriggerInteraction.Ignore))
        {
            // On the ground the fall velocity resets; in the air it grows by Physics.gravity each
            // step, so fall speed rises linearly until landing.
            if (m_GravityForce.y != 0f)
            {
                m_GravityForce = Vector3.zero;
            }
        }
        else
        {
            m_GravityForce += Physics.gravity * 1f * Time.fixedDeltaTime;
            cc.Move(m_GravityForce * Time.fixedDeltaTime);
        }
    }
}
