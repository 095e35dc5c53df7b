/*
 * Starts a coroutine on Start that waits one frame and then ends.
 */
using UnityEngine;
using System.Collections;

public class StudioLogoController : MonoBehaviour 
{
    void Start()
    {
        StartCoroutine(this.CacheAds());
    }

    IEnumerator CacheAds()
    {
        yield return null;
    }
}
