/*
 * Draws a health bar with three fills: the top image jumps straight to the new HP fraction, the
 * heal-max image shows m_HPHealMax against max HP, and the delay image drains toward the new
 * fraction after a pause. UpdateHP and InitPlayerHP set the targets and start the pause, and
 * FixedUpdate counts it down and then moves the delay fill. A bar can forward updates to
 * m_ConnectedBar so that two bars stay in step.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HPBar : MonoBehaviour
{
    /// <summary>
    /// Updates are passed on to this bar, so bars linked in a loop would recurse without end.
    /// </summary>
    [SerializeField] public HPBar m_ConnectedBar;

    /// <summary>
    /// Image that shows current HP."
    /// </summary>
    [SerializeField] public Image m_HPBar_Top;

    /// <summary>
    /// Delay image that shows health delay"
    /// </summary>
    [SerializeField] public Image m_HPBar_Delay;
    [SerializeField] public Image m_HPBar_HealMax;
    [SerializeField] public float m_LerpSpeed = 1f;
    [SerializeField] public float m_CountdownDelayTime = 1f;

    private float m_HP = 0f;
    private float m_HPMax = 0f;
    private float m_HPHealMax = 0f;
    private float m_TargetPercent = 0f;
    private float m_TargetPercentHealMax = 0f;

    private bool m_IsLerping = false;
    private bool m_StartCountdown = false;
    private float m_CountdownTimer = 0f;

    public TextMeshProUGUI m_HPText;
    public TextMeshProUGUI m_AtkText;

    #region Init
    void Start()
    {
        m_HPBar_Top.fillAmount = 1f;
        m_HPBar_Delay.fillAmount = 1f;
        m_HPBar_HealMax.fillAmount = 1f;
        m_TargetPercent = 1f;
        m_TargetPercentHealMax = 1f;
    }
    #endregion
    #region Main

    /// <summary>
    /// Works in two phases. The pause adds fixedDeltaTime until it passes m_CountdownDelayTime, and
    /// then the delay fill drops by fixedDeltaTime * m_LerpSpeed each step. At speed 1, going from
    /// 1.0 to 0.6 takes 0.4 seconds after the pause.
    /// </summary>
    private void FixedUpdate()
    {
        if (m_StartCountdown)
        {
            m_CountdownTimer += Time.fixedDeltaTime;
            if (m_CountdownTimer > m_CountdownDelayTime)
            {
                m_CountdownTimer = 0f;
                m_StartCountdown = false;
                m_IsLerping = true;
            }
        }
        if (m_IsLerping)
        {
            m_HPBar_Delay.fillAmount -= Time.fixedDeltaTime * m_LerpSpeed;
            // If the delay fill is already below the target, as after healing, the first step
            // lands under it and snaps up. A fill of 0.5 heading for 0.8 becomes 0.48 and then
            // 0.8.
            if (m_HPBar_Delay.fillAmount <= m_TargetPercent)
            {
                m_HPBar_Delay.fillAmount = m_TargetPercent;
                m_IsLerping = false;
            }
        }
    }

    public void UpdateAtkPowerText(int atkPower)
    {
        m_AtkText.text = atkPower.ToString();

        // Pass update function to connected bars
        if (m_ConnectedBar)
        {
            m_ConnectedBar.UpdateAtkPowerText(atkPower);
        }
    }

    public void UpdateHP (float hp, float hpMax)
    {
        m_HP = hp;
        m_HPMax = hpMax;
        m_HPText.text = Mathf.FloorToInt(hp).ToString();
        // hpMax must be nonzero, because float division by zero gives infinity or NaN instead of
        // throwing. The heal-max fraction reuses m_HPHealMax from the last InitPlayerHP.
        m_TargetPercent = m_HP / m_HPMax;
        m_TargetPercentHealMax = m_HPHealMax / m_HPMax;
        m_HPBar_Top.fillAmount = m_TargetPercent;
        m_HPBar_HealMax.fillAmount = m_TargetPercentHealMax;
        // m_CountdownTimer is not reset here, so an update during a running pause does not
        // lengthen it.
        m_StartCountdown = true;

        // Pass update function to connected bars
        if (m_ConnectedBar)
        {
            m_ConnectedBar.UpdateHP(hp, hpMax);
        }
    }
    #endregion

    #region Events
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_UpdatePlayerHP>(CPlayer_OnUpdatePlayerHP);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_UpdatePlayerHP>(CPlayer_OnUpdatePlayerHP);
        }
    }

    private void CPlayer_OnUpdatePlayerHP(CEventPlayer_UpdatePlayerHP evt)
    {
        // InitPlayerHP does not forward further, so this reaches only the directly connected bar.
        // Unlike UpdateHP, it leaves m_HPText unchanged.
        InitPlayerHP(evt);
        if (m_ConnectedBar)
        {
            m_ConnectedBar.InitPlayerHP(evt);
        }
    }

    public void InitPlayerHP(CEventPlayer_UpdatePlayerHP evt)
    {
        m_HP = evt.m_HP;
        m_HPMax = evt.m_HPMax;
        m_HPHealMax = evt.m_HPHealMax;
        m_TargetPercent = m_HP / m_HPMax;
        m_TargetPercentHealMax = m_HPHealMax / m_HPMax;
        m_HPBar_Top.fillAmount = m_TargetPercent;

        m_HPBar_HealMax.fillAmount = m_TargetPercentHealMax;
        m_StartCountdown = true;
    }
    #endregion
}
