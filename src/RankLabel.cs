/*
 * While the race is started, floats a rank sign above the target, turns it to face the main camera
 * and shows the material for the current standing. In any other race state the sign is hidden.
 */
using UnityEngine;

public class RankLabel : MonoBehaviour
{
    public Renderer rankRenderer;
    public Material[] rankMats;

    [System.NonSerialized]
    public RacingGameKit.Racer_Register target;

    void Update()
    {
        if (Camera.main == null)
        {
            return;
        }

        if (GameStaticData.myRaceManager.raceState == RaceState.Started)
        {

            rankRenderer.enabled = true;
            transform.position = target.transform.position + Vector3.up;
            transform.LookAt(Camera.main.transform);

            float dist = Vector3.Distance(transform.position, Camera.main.transform.position);
            // Scale grows with distance and is capped at 150 units: 75 away gives 0.5, and 150 or
            // more gives 1.
            float scale = Mathf.Clamp(dist / 150, 0, 1);
            transform.SetUniformLocalScale(scale);
            // Standings count from 1, so standing 1 selects rankMats[0].
            rankRenderer.material = rankMats[(int)target.RacerDetail.RacerStanding - 1];
        }
        else
        {
            rankRenderer.enabled = false;
        }
    }
}
