/*
 * Spawns a rank-and-nickname display for this racer when Start runs, points both labels at its
 * Racer_Register, and copies the MotorInput index if one exists. The display is then shown and
 * hidden along with this component.
 */
using UnityEngine;

using RacingGameKit;
using UI;

public class AddPlayerRaceInfo : MonoBehaviour
{
    public GameObject raceInfo;
    GameObject ins;

    void OnDisable()
    {
        if (ins != null)
        {
            ins.SetActive(false);
        }
    }

    /// <summary>
    /// The first OnEnable runs before Start creates ins, hence the null check.
    /// </summary>
    void OnEnable()
    {
        if (ins != null)
        {
            ins.SetActive(true);
        }
    }

    void Start()
    {
        ins = Instantiate(raceInfo) as GameObject;

        RankLabel rank = ins.GetComponent<RankLabel>();
        rank.target = GetComponent<Racer_Register>();

        NickNameLabel label = ins.GetComponent<NickNameLabel>();
        label.target = GetComponent<Racer_Register>();

        if (GetComponent<MotorInput>() != null)
            label.index = GetComponent<MotorInput>().index;
    }
}
