/*
 * Shows an interstitial ad as soon as the object starts, then destroys the object, so each
 * instance triggers exactly one ad.
 */
using UnityEngine;
using UI;

public class InterstialAd : MonoBehaviour
{

    void Start()
    {
        BillingManager.ShowInterAds();
        DestroyImmediate(gameObject);
    }
}
