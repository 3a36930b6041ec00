/*
 * Runs a saw blade that waits for the match to start, then, after m_SawBladeStartTime seconds of
 * match time, jumps forward, creeps along its right axis, drags the wall with it, and drains
 * health from robots near it on the x axis. Each frame Update runs three steps in order: the
 * timer, the movement, then damage, all gated by m_IsTimeUp. SetStartMatch, SetTagTeamMode and
 * SetEndMatch are the outside switches. SetEndMatch stops damage and pulls the blade back toward
 * where it began.
 */
using UnityEngine;

public class TimeUpSawBlade : MonoBehaviour
{
    public float m_Damage = 1.0f;
    /// <summary>
    /// Seconds of match time before the blade activates, counted only after SetStartMatch; with 15
    /// it fires on the first frame the summed deltaTime reaches 15.
    /// </summary>
    public float m_SawBladeStartTime = 15f;
    public GameObject m_HitFX;

    public RobotCharacter m_PlayerRobot;
    public RobotCharacter m_EnemyRobot;

    /// <summary>
    /// Second pair of robots, read only once SetTagTeamMode has been called.
    /// </summary>
    public RobotCharacter m_PlayerRobotTag;
    public RobotCharacter m_EnemyRobotTag;

    private bool m_IsStopMove;

    private bool m_IsMatchStarted = false;
    private float m_SawBladeStartTimer = 0f;

    private bool m_IsTagTeamMode;

    public GameObject m_Wall;

    private bool m_IsWallParented = false;
    // Method Start is called before the first frame update
    void Start()
    {
        m_HitFX.SetActive(false);
        // Captured before any movement so the blade can return here after SetEndMatch; a wall
        // parented later is carried back with it.
        m_StartPos = transform.position;
    }

    private bool m_IsTimeUp = false;
    private void EvaluateStartMove()
    {
        // Once time is up the timer stops for good and the damage values below are never
        // recomputed.
        if (m_IsTimeUp)
            return;

        if (m_IsMatchStarted)
        {
            m_SawBladeStartTimer += Time.deltaTime;

            if (m_SawBladeStartTimer >= m_SawBladeStartTime)
            {
                m_IsTimeUp = true;
                transform.position += transform.right * 0.5f;

                // Damage is fixed here per frame as 0.5% of each robot's maximum HP, e.g. 1000 HP
                // gives 5 per frame while in range.
                m_PlayerDamage = m_PlayerRobot.m_HPMax * 0.005f;
                m_EnemyDamage = m_EnemyRobot.m_HPMax * 0.005f;

                // Tag damages are set only if tag mode is on at this moment; switching it on later
                // leaves them at zero.
                if (m_IsTagTeamMode)
                {
                    m_PlayerTagDamage = m_PlayerRobotTag.m_HPMax * 0.005f;
                    m_EnemyTagDamage = m_EnemyRobotTag.m_HPMax * 0.005f;
                }

                CEventManager.QueueEvent(new CEventPlayer_SawbladeActivated());
            }
        }
    }

    private float m_MoveAmount = 0f;
    private float m_MaxMoveAmount = 6f;

    private Vector3 m_StartPos;

    // Method Update is called once per frame
    void Update()
    {
        EvaluateStartMove();

        EvaluateAddPosition();

        // This runs from the first frame, but cuts only from time-up.
        EvaluateDamage();

        if (m_IsStopMove)
            transform.position = Vector3.Slerp(transform.position, m_StartPos, 1.5f * Time.deltaTime);
    }

    private void EvaluateAddPosition()
    {
        if (!m_IsTimeUp)
            return;

        if (m_IsStopMove)
            return;

        // Travel is metered by distance at 1 unit per second until m_MoveAmount passes 6, so about
        // six seconds of motion after the initial 0.5 jump, with the last step able to overshoot
        // slightly.
        if (m_MoveAmount <= m_MaxMoveAmount)
        {
            m_MoveAmount += 1f * Time.deltaTime;
            transform.position += transform.right * 1f * Time.deltaTime;
        }

        if (!m_IsWallParented)
        {
            // Once the blade has moved 2 units the wall becomes its child and follows all later
            // motion, including the return after SetEndMatch.
            if (m_MoveAmount >= 2f)
            {
                m_IsWallParented = true;
                m_Wall.transform.parent = transform;
            }
        }
    }

    private float m_PlayerDamage;
    private float m_EnemyDamage;

    private float m_PlayerTagDamage;
    private float m_EnemyTagDamage;
    private void EvaluateDamage()
    {
        if (m_IsStopMove || !m_IsTimeUp)
        {
            m_HitFX.SetActive(false);
            return;
        }

        bool hitAny = false;

        // Only the x distance is tested: a robot within 2.5 units of the blade on x takes damage
        // every frame, whatever its y or z.
        if (Mathf.Abs(m_PlayerRobot.m_Movement.transform.position.x - transform.position.x) <= 2.5f)
        {
            m_PlayerRobot.ReceiveDamage(m_PlayerDamage);
            hitAny = true;
        }

        if (Mathf.Abs(m_EnemyRobot.m_Movement.transform.position.x - transform.position.x) <= 2.5f)
        {
            m_EnemyRobot.ReceiveDamage(m_EnemyDamage);
            hitAny = true;
        }

        if (m_IsTagTeamMode)
        {
            if (Mathf.Abs(m_PlayerRobotTag.m_Movement.transform.position.x - transform.position.x) <= 2.5f)
            {
                m_PlayerRobotTag.ReceiveDamage(m_PlayerTagDamage);
                hitAny = true;
            }

            if (Mathf.Abs(m_EnemyRobotTag.m_Movement.transform.position.x - transform.position.x) <= 2.5f)
            {
                m_EnemyRobotTag.ReceiveDamage(m_EnemyTagDamage);
                hitAny = true;
            }
        }

        if (hitAny)
            m_HitFX.SetActive(true);
        else
            m_HitFX.SetActive(false);
    }

    public void SetTagTeamMode()
    {
        m_IsTagTeamMode = true;
    }

    public void SetStartMatch()
    {
        m_IsMatchStarted = true;
    }

    public void SetEndMatch()
    {
        m_HitFX.SetActive(false);
        // Freezes forward travel and damage; Update then eases the blade back toward m_StartPos
        // each frame.
        m_IsStopMove = true;
    }
}
