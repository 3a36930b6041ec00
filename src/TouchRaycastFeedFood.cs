/*
 * Lets the pointer feed a food object: TouchScreenButton restores the whole food model and starts
 * raycasting, and while the ray lands on a collider tagged Trigger the Animator's Eating flag is
 * on and eating time accumulates. Every 1.5 s of eating swaps m_Model1 to m_Model2 to m_Model3 to
 * nothing, and after the third step the press ends, FinishEating is set and m_LoveModel appears.
 * Update runs EvaluateEating before the release check and raycast, so a step uses the previous
 * frame's eating state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchRaycastFeedFood : MonoBehaviour
{
    Vector3 m_LastMouseCoordinate = Vector3.zero;
    List<Vector3> m_PointList = new List<Vector3>();

    public GameObject m_DebugRotation;
    public UnityEngine.UI.Text m_DebugText;

    RaycastHit hit;
    Ray ray;

    bool m_MouseDown;

    bool m_KeyisDown;

    bool m_IsMoving = false;

    Vector3 m_MouseRotationCurrentPos;
    Vector3 m_MouseStartPos;
    Vector3 m_MouseCurrentPos;
    Vector3 m_EndPoint;

    bool m_IsEating = false;
    float m_EatTimer = 0f;

    /// <summary>
    /// Finished stages, 0 to 2 while eating, back to 0 after the third.
    /// </summary>
    int m_EatAmount = 0;

    public GameObject m_Model1;
    public GameObject m_Model2;
    public GameObject m_Model3;

    public GameObject m_LoveModel;

    public Animator m_Animator;

    void Start()
    {
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        EvaluateEating();

        if (Input.GetMouseButtonUp(0))
        {
            EvaluateTouchRelease();
        }

        if (m_MouseDown)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (touch.fingerId == 0)
                    {
                        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                        {
                            EvaluateRaycast(touch.position);
                        }
                    }
                }
            }
            else
            {
                EvaluateRaycast(Input.mousePosition);
            }
        }
    }

    void EvaluateEating()
    {
        if(m_IsEating)
        {
            // Hidden on every eating frame, so the love model stays off until feeding completes.
            m_LoveModel.SetActive(false);

            m_DebugText.text = "Eating";
            m_EatTimer += Time.deltaTime;

            // Example: at 60 frames per second about 90 eating frames pass per stage, so all three
            // take about 4.5 s of contact.
            if(m_EatTimer > 1.5f)
            {
                m_EatTimer = 0f;

                if(m_EatAmount == 0)
                {
                    m_Model1.SetActive(false);
                    m_Model2.SetActive(true);
                    m_Model3.SetActive(false);
                }
                else if(m_EatAmount == 1)
                {
                    m_Model1.SetActive(false);
                    m_Model2.SetActive(false);
                    m_Model3.SetActive(true);
                }
                else if(m_EatAmount == 2)
                {
                    m_Model1.SetActive(false);
                    m_Model2.SetActive(false);
                    m_Model3.SetActive(false);
                }

                // Incremented after the switch, so amount 0 shows the second model, 1 the third,
                // and 2 hides all.
                m_EatAmount++;

                if(m_EatAmount > 2)
                {
                    m_EatAmount = 0;
                    m_EatTimer = 0f;
                    m_IsEating = false;

                    // The release clears both Animator flags, so FinishEating must be set after it
                    // to stay true; it also clears m_MouseDown, halting raycasts until the next
                    // button press.
                    EvaluateTouchRelease();

                    m_Animator.SetBool("FinishEating", true);
                    m_Animator.SetBool("Eating", false);
                    m_DebugText.text = "Happy after eating";

                    m_LoveModel.SetActive(true);
                }
            }
        }
    }
    bool IsMouseMove()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Vector3 d = new Vector3();

            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == 0 && touch.phase == TouchPhase.Moved)
                {
                    d = touch.position - (Vector2)m_LastMouseCoordinate;
                    m_LastMouseCoordinate = touch.position;
                }
                else if (touch.fingerId == 1 && touch.phase == TouchPhase.Moved)
                {
                    d = touch.position - (Vector2)m_LastMouseCoordinate;
                    m_LastMouseCoordinate = touch.position;
                }
            }

            if (d.x < 0 || d.x > 0)
            {
                return true;
            }
        }
        else
        {
            Vector3 d = Input.mousePosition - m_LastMouseCoordinate;
            m_LastMouseCoordinate = Input.mousePosition;

            if (d.x < 0 || d.x > 0)
            {
                return true;
            }
        }

        return false;
    }

    void EvaluateTouchRelease()
    {
        // Leaves m_EatTimer and m_EatAmount alone, so partial progress carries into the next
        // contact until ResetFood runs.
        m_MouseDown = false;
        m_MouseStartPos = Vector2.zero;
        m_IsEating = false;

        m_Animator.SetBool("Eating", false);
        m_Animator.SetBool("FinishEating", false);
    }

    void EvaluateRaycast(Vector2 InputPosition)
    {
        // Zero marks the start of a press; a press at exactly the screen origin is treated the
        // same way.
        if (m_MouseStartPos.magnitude == 0)
        {
            if (m_PointList.Count > 0)
            {
                m_PointList.Clear();
            }
            m_MouseStartPos = InputPosition;
        }

        m_MouseCurrentPos = InputPosition;
        float dist = (m_MouseCurrentPos - m_MouseStartPos).magnitude;

        // A magnitude is never negative, so each call raycasts and moves the origin to the current
        // point.
        if (dist >= 0f)
        {
            m_MouseStartPos = m_MouseCurrentPos;
            ray = UnityEngine.Camera.main.ScreenPointToRay(InputPosition);

            if (Physics.Raycast(ray, out hit))
            {
                Transform objectHit = hit.transform;

                if (hit.collider.tag == "Trigger")
                {
                    // Eating is set only on the change, so holding on the food leaves the Animator
                    // untouched each frame.
                    if (!m_IsEating)
                    {
                        m_IsEating = true;
                        m_Animator.SetBool("Eating", true);
                    }
                }
                else
                {
                    // A hit on any other collider stops eating, while a ray that hits nothing
                    // leaves the state as it is.
                    if (m_IsEating)
                    {
                        m_IsEating = false;
                        m_Animator.SetBool("Eating", false);
                        m_Animator.SetBool("FinishEating", false);
                    }
                }
            }
        }
    }

    public void TouchScreenButton()
    {
        // Both branches do the same, so every press restarts feeding from the whole model.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_MouseDown = true;
            ResetFood();
        }
        else
        {
            m_MouseDown = true;
            ResetFood();
        }
    }

    private void ResetFood()
    {
        // Restores the first model and zeroes progress; m_IsEating is left for the next raycast to
        // set.
        m_Model1.SetActive(true);
        m_Model2.SetActive(false);
        m_Model3.SetActive(false);
        m_LoveModel.SetActive(false);

        m_EatAmount = 0;
        m_EatTimer = 0f;
    }
}
