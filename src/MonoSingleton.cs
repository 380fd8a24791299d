/*
 * Gives each subclass T one shared instance. The instance getter returns the stored one, else
 * finds one in the scene, else creates a game object carrying T and calls Init on it. Awake stores
 * the first object to wake, and quitting clears it.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{

    private static T m_Instance = null;



    public static T instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(T)) as T;
                if(m_Instance == null)
                {
                    m_Instance = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
                    m_Instance.Init();
                }
            }

            return m_Instance;
        }
    }



    void Awake()

    {

        if (m_Instance == null)
        {
            m_Instance = this as T;
        }
    }

    public virtual void Init() { }

    void OnApplicationQuit()
    {
        m_Instance = null;
    }



} 
