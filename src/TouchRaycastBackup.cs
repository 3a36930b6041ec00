/*
 * Casts rays from the pointer while a press started by TouchScreenButton is held, printing "Eat"
 * when a collider tagged Trigger is hit, and tracks pointer motion to compute a drag heading.
 * Update handles release first, then raycasts from finger 0 or the mouse, then measures horizontal
 * motion. A zero m_MouseStartPos marks that no press is in progress, and EvaluateBrushRelease
 * restores it on release.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchRaycastBackup : MonoBehaviour
{
    Vector3 m_LastMouseCoordinate = Vector3.zero;
    List<Vector3> m_PointList = new List<Vector3>();

    public GameObject m_DebugRotation;
    public UnityEngine.UI.Text m_DebugText;

    RaycastHit hit;
    Ray ray;

    bool m_MouseDown;

    bool m_KeyisDown;

    bool m_FirstRayCast;

    bool m_IsMoving = false;

    Vector3 m_MouseRotationCurrentPos;
    Vector3 m_MouseStartPos;
    Vector3 m_MouseCurrentPos;
    Vector3 m_EndPoint;

    void Start()
    {
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            m_MouseDown = false;
            EvaluateBrushRelease();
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
                            m_DebugText.text = Input.touches.Length.ToString();
                        }
                    }
                }
            }
            else
            {
                EvaluateRaycast(Input.mousePosition);
            }
        }

        // IsMouseMove overwrites m_LastMouseCoordinate on each call, so calling it once per frame
        // keeps the delta frame to frame.
        if (IsMouseMove())
        {
            Vector3 p = new Vector3();
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (touch.fingerId == 0)
                    {
                        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                        {
                            p = touch.position;
                        }
                    }
                }
            }
            else
            {
                p = Input.mousePosition;
            }

            // A zero vector marks the reference as unset; the first moving frame seeds it with p,
            // giving a zero d.
            if (m_MouseRotationCurrentPos.magnitude == 0)
            {
                m_MouseRotationCurrentPos = p;
            }

            Vector3 d = p - m_MouseRotationCurrentPos;
            // The threshold is in squared pixels, about 3.16 pixels. Example: d of (3,1) squares
            // to 10 and passes; atan2(-1,3) is about -18.4°, wrapped to 341.6°.
            if (d.sqrMagnitude >= 10)
            {
                float an = Mathf.Atan2(-d.y, d.x) * Mathf.Rad2Deg;
                if (an < 0) an += 360;

                // The reference moves only once the threshold is met, so slow drags accumulate
                // until they cross it.
                m_MouseRotationCurrentPos = p;
            }

            if (d.sqrMagnitude < 10)
            {
                return;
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

            // Only horizontal motion counts; a purely vertical drag returns false.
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

    void EvaluateBrushRelease()
    {
        // Restores normal time scale and rearms the first raycast for the next press.
        Time.timeScale = 1.0f;
        m_FirstRayCast = false;
        m_MouseStartPos = Vector2.zero;
    }

    void EvaluateRaycast(Vector2 InputPosition)
    {
        // A zero start means a new press, so the point list is cleared and the origin set; a press
        // at exactly (0,0) looks the same as no press.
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

        // The first call of each press casts here, and because the branch below also runs, that
        // call can print "Eat" twice.
        if (!m_FirstRayCast)
        {
            m_FirstRayCast = true;

            ray = UnityEngine.Camera.main.ScreenPointToRay(InputPosition);

            if (Physics.Raycast(ray, out hit))
            {
                Transform objectHit = hit.transform;

                if (hit.collider.tag == "Trigger")
                {
                    print("Eat");
                }
            }
        }

        // A magnitude is never negative, so this branch runs on every call and moves the origin to
        // the current point.
        if (dist >= 0f)
        {
            m_MouseStartPos = m_MouseCurrentPos;

            ray = UnityEngine.Camera.main.ScreenPointToRay(InputPosition);

            if (Physics.Raycast(ray, out hit))
            {
                Transform objectHit = hit.transform;

                if (hit.collider.tag == "Trigger")
                {
                    print("Eat");
                }
            }
        }
    }

    /// <summary>
    /// Sets the flag Update needs before raycasting; a button-up clears it.
    /// </summary>
    public void TouchScreenButton()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On mobile the press registers for one finger, the tap that the button reports.
            if (Input.touchCount <= 1)
            {
                m_MouseDown = true;
            }
        }
        else
        {
            m_MouseDown = true;
        }
    }
}
