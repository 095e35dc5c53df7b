using UnityEngine;

/// <summary>
/// A track object that is only active near the player. An object knocked away sets available to
/// false so it stays off.
/// </summary>
public class DistanceEnable : MonoBehaviour
{
    public float distance = 300f;

    [System.NonSerialized]
    public bool available = true;

    void Start()
    {
        DistanceEnableManager.GetManager().Add(this);
    }
}
