/*
 * Spawns chosenEffect at this object's position and rotation, destroys it after loopTimeLimit
 * seconds, then spawns the next copy, repeating indefinitely.
 */
using UnityEngine;
using System.Collections;
 
 
public class loopScript: MonoBehaviour {
 
    public GameObject chosenEffect;
    public float loopTimeLimit = 2f;
 
    void Start()
    {
        PlayEffect();
    }
 
    public void PlayEffect()
    {
        StartCoroutine("EffectLoop");
    }
 
    IEnumerator EffectLoop()
    {
        GameObject effectPlayer;
        effectPlayer = Instantiate(chosenEffect, transform.position, transform.rotation);
        yield return new WaitForSeconds(loopTimeLimit);
        Destroy(effectPlayer);
        // Starts a fresh coroutine for the next cycle while this one ends.
        PlayEffect();
    }
}
