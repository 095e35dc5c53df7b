/*
 * Timed shield. Open(true) spawns the effect as a child and resets the timer. During a started
 * race the timer counts up to 20, and past 17 it starts a blink. The blink ends in Open(false),
 * which tells MotorInput the shield broke and deactivates this object. A crash with an
 * ObstacleCrash collider skips ahead to the blink.
 */
using UnityEngine;
using System.Collections;

public class ShieldTrigger : MonoBehaviour {
    private const float BLINK_TIME = 3.0f;
    private const float BLINK_INTERVAL = 0.2f;

    public GameObject EffectPrefab;
    GameObject EffectIns;

    [System.NonSerialized]
    public float timer;
    bool blinking;


    void Update()
    {
        if (GameStaticData.myRaceManager.raceState == RaceState.Started)
        {
            // Blink sets the timer to 17 and sets blinking, so later calls above 17 are ignored.
            // Open(false) sets 20, which stops the counting.
            if (timer < 20)
            {
                timer += Time.deltaTime;
                if (timer > 17)
                {
                    Blink();
                }
            }
        }
    }

    void OnDisable()
    {
    }

    public void Open(bool open)
    {
        if (open)
        {
            // A shield opened again stops the old blink and replaces the old effect.
            StopAllCoroutines();
            blinking = false;
            Destroy(EffectIns);
            EffectIns = Instantiate(EffectPrefab, transform.position, transform.rotation) as GameObject;
            EffectIns.transform.parent = transform;

            timer = 0;
        }
        else
        {
            // Setting the timer to 20 keeps Update from counting or blinking if the object is
            // reactivated without Open(true).
            timer = 20;
            transform.root.GetComponent<MotorInput>().BreakShield();
            Destroy(EffectIns);
        }
        gameObject.SetActive(open);
    }

    void OnEnable()
    {
    }

    IEnumerator Blink(float time, float interval)
    {
        // The count is time divided by interval, truncated: about 15 toggles of 0.2 s for a 3 s
        // blink.
        int count = (int)(time / interval);

        for (int i = 0; i < count; i++)
        {
            EffectIns.SetActive(!EffectIns.activeSelf);
            yield return new WaitForSeconds(interval);

        }
        // Open(false) deactivates this object, which also ends any running coroutines.
        Open(false);
    }


    /// <summary>
    /// The obstacle is marked unavailable on DistanceEnable if it has one. Then its rigidbody's
    /// object, or else the collider's own object, is deactivated, and the shield begins its closing
    /// blink.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("ObstacleCrash"))
        {
            DistanceEnable de = other.GetComponent<DistanceEnable>();
            if (de != null)
            {
                de.available = false;
            }
            if (other.attachedRigidbody)
            {
                other.attachedRigidbody.gameObject.SetActive(false);
            }
            else
            {
                other.gameObject.SetActive(false);
            }
            Blink();
        }
    }

    IEnumerator DelayActiveCollider(Collider other)
    {
        yield return new WaitForSeconds(5f);
        if (other != null)
        {
            other.enabled = true;
        }
    }

    public void Blink()
    {
        // The guard keeps one blink coroutine at a time. Open(true) clears it after stopping
        // coroutines.
        if (!blinking)
        {
            timer = 17;
            blinking = true;
            StartCoroutine(Blink(BLINK_TIME, BLINK_INTERVAL));
        }
    }
}
