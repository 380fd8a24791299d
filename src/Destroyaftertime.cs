/*
 * Destroys its own game object timetoDestroy seconds after Start, using a coroutine that waits and
 * then calls Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Destroyaftertime : MonoBehaviour
{
    public float timetoDestroy;
    void Start()
    {
        
        StartCoroutine(destroyafterseconds());
    }
    IEnumerator destroyafterseconds()
    {
        yield return new WaitForSeconds(timetoDestroy);
        Destroy(gameObject);
    }
    void Update()
    {
        
    }
}
