/*
 * Keeps the first object with this component alive across scene loads and destroys any later copy
 * in Awake, after setting the target frame rate to 60.
 */
using UnityEngine;

public class OnlyOneInstance2 : MonoBehaviour
{
    public static OnlyOneInstance2 Instance;

    // Use this for initialization
    void Start ()
    {
        Debug.Log(Application.loadedLevelName);
    }


    void Awake()
    {
        Application.targetFrameRate = 60;
		if (Instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
            Instance = this;
		}
    }
}
