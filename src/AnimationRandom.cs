/*
 * Fires a random Animator trigger after eight seconds, then restarts itself to fire another every
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationRandom : MonoBehaviour
{
	public string[] animnames;
   
    void Start()
    {
        StartCoroutine("PlayAnimation", 8f);
    }

    IEnumerator PlayAnimation(float time)
    {
        yield return new WaitForSeconds(time);
        // Integer Random.Range excludes the upper bound, so any index stays within animnames.
        transform.GetComponent<Animator>().SetTrigger(animnames[Random.Range(0,animnames.Length)]);
        StartCoroutine("PlayAnimation", 1f);
    }
}
