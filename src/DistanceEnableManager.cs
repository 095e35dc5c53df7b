using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the registered DistanceEnable objects on and off by their distance to the player. One
/// per race scene, made on first use.
/// </summary>
public class DistanceEnableManager : MonoBehaviour
{
    static DistanceEnableManager manager;

    List<DistanceEnable> items = new List<DistanceEnable>();

    public static DistanceEnableManager GetManager()
    {
        if (manager == null)
        {
            manager = new GameObject("DistanceEnableManager").AddComponent<DistanceEnableManager>();
        }
        return manager;
    }

    void OnDestroy()
    {
        manager = null;
    }

    public void Add(DistanceEnable de)
    {
        items.Add(de);
    }

    public void Remove(DistanceEnable de)
    {
        items.Remove(de);
    }

    void Update()
    {
        if (GameStaticData.inputPlayer == null)
        {
            return;
        }
        Vector3 pos = GameStaticData.inputPlayer.transform.position;
        foreach (DistanceEnable de in items)
        {
            if (de.available)
            {
                de.gameObject.SetActive(Vector3.Distance(pos, de.transform.position) < de.distance);
            }
        }
    }
}
