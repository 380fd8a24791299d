/*
 * Keeps one camera object active at a time; each cyclecamera call hides the current one and shows
 * the next, wrapping to the first.
 */
using UnityEngine;

public class CycleThroughCameras : MonoBehaviour
{
    public GameObject[] cameras;
    int index;
    void Start()
    {
        index=0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void cyclecamera()
    {
        cameras[index].SetActive(false);
        index++;
        if(index==cameras.Length)
        {
            index=0;
        }
        cameras[index].SetActive(true);
    }
}
