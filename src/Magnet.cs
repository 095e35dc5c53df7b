/*
 * A pickup that works only while visible and only for a Player-rooted collider. It hides itself,
 * raises GameStaticData.magnet, clears the flag after 10 seconds and reappears after 15.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
    public GameObject render;
    public FollowTrans effect;

    // The pickup taken last, whose switch-off is the one pending.
    static Magnet current;

    void OnTriggerEnter(Collider other)
    {
        if (render.activeSelf && other.transform.root.tag == "Player")
        {
            render.SetActive(false);
            GameStaticData.magnet = true;

            // Cancelling the earlier pickup's pending clear keeps the flag up for a full 10
            // seconds. Taking one pickup at t=0 and another at t=6 keeps it on until t=16, not
            // t=10.
            if (current != null && current.IsInvoking("DisableMagnet"))
            {
                current.CancelInvoke("DisableMagnet");
            }
            current = this;

            Invoke("DisableMagnet", 10);
            Invoke("Reset", 15);
        }
    }

    void DisableMagnet()
    {
        GameStaticData.magnet = false;
    }

    void Reset()
    {
        render.SetActive(true);
    }
}
