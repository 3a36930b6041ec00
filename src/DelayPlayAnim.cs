/*
 * Starts the Animation each time the object is enabled but holds it frozen until m_DelayTime
 * seconds have passed.
 */
using UnityEngine;

public class DelayPlayAnim : MonoBehaviour
{   
    public Animation m_Anim;

    public float m_DelayTime = 0.1f;  // Delay before the animation starts playing
    private float m_Timer = 0f;
    private bool m_StartPlay = false;

    private void OnEnable()
    {
        m_StartPlay = true;

        m_Anim.Play();
        // Speed 0 keeps the clip on its first frame while it still counts as playing.
        m_Anim[m_Anim.clip.name].speed = 0f;

    }

    private void OnDisable()
    {
        m_StartPlay = false;
    }
    void Update()
    {
        if (!m_StartPlay)
            return;

        m_Timer += Time.deltaTime;

        // Check if timer is pass the delay time
        if (m_Timer >= m_DelayTime)
        {
            m_Anim[m_Anim.clip.name].speed = 1f;
            // Clearing the timer and the flag makes Update do nothing until the next OnEnable.
            m_Timer = 0f;
            m_StartPlay = false;
        }
        
    }
}
