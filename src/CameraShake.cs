/*
 * Shakes the camera while a shake event's duration lasts, jittering its local position around
 * where it was when the event arrived. When the time runs out it puts the camera back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{

	public Transform camTransform;
	public float shakeDuration = 0f;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	Vector3 originalPos;
	Vector3 m_ShakeOffsetAmount;

	bool m_IsShaking = false;
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	void Update()
	{
		if (shakeDuration > 0)
		{
			// A fresh random offset within a sphere of radius shakeAmount each frame; the
			// countdown runs at decreaseFactor times real time.
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			if (m_IsShaking) {
				m_IsShaking = false;
				shakeDuration = 0f;
				m_ShakeOffsetAmount = Vector3.zero;
				camTransform.localPosition = originalPos;
			}

		}
	}

	void OnEnable()
	{
		if (Application.isPlaying || Application.isMobilePlatform) {
			CEventManager.AddListener<CEventPlayer_ShakeCamera> (CPlayer_OnShakeCamera);
		}
	}

	void OnDisable()
	{
		if (Application.isPlaying || Application.isMobilePlatform) {
			CEventManager.RemoveListener<CEventPlayer_ShakeCamera> (CPlayer_OnShakeCamera);
		}
	}

	void CPlayer_OnShakeCamera(CEventPlayer_ShakeCamera evt)
	{
		// Events during a shake are ignored so that originalPos is never captured from an already
		// shaken position.
		if (m_IsShaking)
			return;

		m_IsShaking = true;
		shakeDuration = evt.m_ShakeDuration;

		originalPos = camTransform.localPosition;
	}

}
