/*
 * Moves this object along x, driven by screen presses for a player or by a random timer for an AI.
 * Each frame Update first measures the gap between m_TargetEnemy and m_AnimControl, then sends
 * control to player input or to AIMovement. For a player, holding a screen half walks that way,
 * and two presses on the same half within m_DoubleTapResetTime start a dash lasting
 * m_DashTimerMax. Every step is gated by that gap and by x bounds of -4.5 and 4.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInput : MonoBehaviour {

    public bool m_IsAi;

    bool m_CanMove = true;
    /// <summary>
    /// Gap to the enemy below which IsWithinMoveLimitMin allows a step; Awake scales it by the
    /// screen aspect ratio.
    /// </summary>
    float m_DeltaDistanceMax = 5.0f;

    float m_InputBoundaryMinX = -4.5f;
    float m_InputBoundaryMaxX = 4.5f;

    bool m_IsMouseDown = false;

    public GameObject m_AnimControl;
    public GameObject m_TargetEnemy;


    float m_DeltaDistance = 0f;
    float m_DeltaDistanceZ = 0f;

    bool m_OnRight = false;

    float m_DoubleTapResetTime = 0.7f;

    bool m_LeftScreenTapped = false;
    bool m_RightScreenTapped = false;

    float m_DoubleTapTimer = 0f;

    bool m_IsDashingLeft = false;
    bool m_IsDashingRight = false;
    /// <summary>
    /// At 7.5 units per second, a dash lasting just over 0.2 s covers roughly 1.5 units if no limit
    /// blocks it.
    /// </summary>
    float m_DashTimerMax = 0.2f;

    float m_DashTimer = 0f;

    float m_ScreenHalf = 0;

    float m_ScreenRatioMultiplier;

    float m_AiTimerMax = 0.5f;

    float m_AiTimer = 0f;
    int m_MoveIndex;

    void Awake()
    {
        m_ScreenHalf = Screen.width * 0.5f;

        float screenRatio = (float)Screen.width / (float)Screen.height;

        // Example: a 1.778 ratio gives a multiplier of 1 and keeps the limit at 5, while a 2.0
        // ratio gives about 1.125 and a limit of about 5.62.
        m_ScreenRatioMultiplier = screenRatio / 1.778f;

        m_DeltaDistanceMax *= m_ScreenRatioMultiplier;
    }

    void Update()
    {
        // Runs before any movement so this frame's checks use the current gap; both references
        // must be assigned.
        EvaluateDeltaDistance();
        if (!m_IsAi)
        {
            EvaluateMouseDown();
            EvaluateDoubleTap();
            PlayerMovement();
        }
        else
        {
            AIMovement();
        }

    }

    void PlayerMovement()
    {
        if (m_IsDashingLeft || m_IsDashingRight)
        {
            EvaluateDashing();
        }
        else
        {
            EvaluateWalking();
        }
    }

    void EvaluateMouseDown()
    {
        // Button-down fires only on the press frame, so each press is exactly one tap on the half
        // it lands in.
        if(Input.GetMouseButtonDown(0))
        {
            m_IsMouseDown = true;

            if(Input.mousePosition.x < m_ScreenHalf)
            {
                OnTapLeft();
            }
            else
            {
                OnTapRight();
            }

        }
        else if(Input.GetMouseButtonUp(0))
        {
            m_IsMouseDown = false;
        }
    }
    void EvaluateDoubleTap()
    {
        // The timer advances only while a side is armed, and arming zeroes it, so the window
        // counts from the latest first tap.
        if(m_LeftScreenTapped || m_RightScreenTapped)
        {
            m_DoubleTapTimer += Time.deltaTime;

            if(m_DoubleTapTimer > m_DoubleTapResetTime)
            {
                m_DoubleTapTimer = 0f;
                m_LeftScreenTapped = false;
                m_RightScreenTapped = false;
            }
        }
    }
    void OnTapLeft()
    {
        // A first tap arms this side and disarms the other, so a left-then-right pair never
        // dashes; a second left tap within the window starts a left dash.
        if(!m_LeftScreenTapped)
        {
            m_DoubleTapTimer = 0f;
            m_LeftScreenTapped = true;
            m_RightScreenTapped = false;
        }
        else
        {
            m_IsDashingLeft = true;
            m_RightScreenTapped = false;
            m_LeftScreenTapped = false;
        }
    }

    void OnTapRight()
    {
        if (!m_RightScreenTapped)
        {
            m_DoubleTapTimer = 0f;
            m_RightScreenTapped = true;
            m_LeftScreenTapped = false;
        }
        else
        {
            m_IsDashingRight = true;
            m_RightScreenTapped = false;
            m_LeftScreenTapped = false;
        }
    }

    void EvaluateWalking()
    {
        // Held pointer on the left half steps toward negative x, on the right half toward positive
        // x, at 1.5 units per second.
        if(m_IsMouseDown)
        {
            if(Input.mousePosition.x < m_ScreenHalf)
            {
                MoveBackward();
            }
            else
            {
                MoveForward();
            }
        }
    }

    void EvaluateDashing()
    {
        if(m_IsDashingLeft)
        {
            DashBackward();
            // The step happens before the timer check, so the frame that ends the dash still
            // moves.
            m_DashTimer += Time.deltaTime;
            if(m_DashTimer > m_DashTimerMax)
            {
                m_DashTimer = 0f;
                m_IsDashingLeft = false;
            }
        }
        else if(m_IsDashingRight)
        {
            DashForward();
            m_DashTimer += Time.deltaTime;
            if (m_DashTimer > m_DashTimerMax)
            {
                m_DashTimer = 0f;
                m_IsDashingRight = false;
            }
        }
    }

    void EvaluateDeltaDistance()
    {
        // Absolute x gap: enemy at 3 and m_AnimControl at 0.5 gives 2.5.
        m_DeltaDistance = Mathf.Abs(m_TargetEnemy.transform.position.x - m_AnimControl.transform.position.x);
        m_DeltaDistanceZ = Mathf.Abs(m_TargetEnemy.transform.position.z - m_AnimControl.transform.position.z);

    }

    bool IsInBoundaryMinX(float boundaryMinX)
    {
        // Strict comparison on world position, so a step is refused at exactly the bound.
        if (transform.position.x > boundaryMinX)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    bool IsInBoundaryMaxX(float boundaryMaxX)
    {
        if (transform.position.x < boundaryMaxX)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void MoveForward()
    {
        if (!m_CanMove) return;

        // The player's positive-x step uses the max check, while the AI's uses the min check;
        // MoveBackward mirrors this.
        if (!m_IsAi)
        {
            if (IsWithinMoveLimitMax())
            {
                float x = transform.localPosition.x + Time.deltaTime * 1.5f;
                transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
            }
        }
        else
        {
            if (IsWithinMoveLimitMin())
            {
                float x = transform.localPosition.x + Time.deltaTime * 1.5f;
                transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
            }
        }
    }

    void MoveBackward()
    {
        if (!m_CanMove) return;

        if(!m_IsAi)
        {
            if (IsWithinMoveLimitMin())
            {
                float x = transform.localPosition.x - Time.deltaTime * 1.5f;
                transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
            }
        }
        else
        {
            if (IsWithinMoveLimitMax())
            {
                float x = transform.localPosition.x - Time.deltaTime * 1.5f;
                transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
            }
        }
    }

    void DashForward()
    {
        // Dashes skip m_CanMove, so a dash already under way keeps moving after OnFallEvent.
        if(IsWithinMoveLimitMax())
        {
            float x = transform.localPosition.x + Time.deltaTime * 7.5f;
            transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
        }
    }

    void DashBackward()
    {
        if (IsWithinMoveLimitMin())
        {
            float x = transform.localPosition.x - Time.deltaTime * 7.5f;
            transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
        }
    }

    bool IsWithinMoveLimitMin()
    {
        // Checked before the step, so one frame can carry x slightly past -4.5.
        if (m_DeltaDistance < m_DeltaDistanceMax && IsInBoundaryMinX(m_InputBoundaryMinX))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    bool IsWithinMoveLimitMax()
    {
        // Requires a gap over 1.25, keeping a minimum spacing from the enemy.
        if (m_DeltaDistance > 1.25f && IsInBoundaryMaxX(m_InputBoundaryMaxX))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void AIMovement()
    {
        m_AiTimer += Time.deltaTime;

        if(m_AiTimer > m_AiTimerMax)
        {
            // Integer Range excludes the top, giving 0 to 6: 0 moves forward (1 in 7), 3 to 6 move
            // backward (4 in 7), 1 or 2 stand still; the choice holds until the next re-roll.
            m_MoveIndex = UnityEngine.Random.Range(0, 7);
            m_AiTimer = 0f;
            m_AiTimerMax = UnityEngine.Random.Range(0f, 0.5f);
        }

        if (m_MoveIndex == 0)
        {
            MoveForward();
        }
        else if(m_MoveIndex >= 3)
        {
            MoveBackward();
        }
    }

    public void OnFallEvent()
    {
        // Stops walking for player and AI until OnGetUpEvent restores it.
        m_CanMove = false;
    }

    public void OnGetUpEvent()
    {
        m_CanMove = true;
    }
}
