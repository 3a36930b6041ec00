using UnityEngine;

/// <summary>
/// Base of the game's one-of-a-kind components. Instance is the component of type T in the scene;
/// when none exists yet it is created on an object of its own, so it may be asked for at any time.
/// </summary>
public class CSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();

                if (m_Instance == null)
                {
                    GameObject singleton = new GameObject(typeof(T).ToString());
                    m_Instance = singleton.AddComponent<T>();
                }
            }

            return m_Instance;
        }
    }
}
