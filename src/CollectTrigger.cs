using UnityEngine;

/// <summary>
/// What the player's bike collects on the track while the race runs: a stunt ramp (Roller,
/// Spiral), a coin (GetCoin, taken once) or a rival (Knocked, on an AI bike: the player's
/// weapon knocks it down, unless it is down already). With auto attack the rider swings at any
/// contact; without it only the weapon of a swing started by the attack button knocks, once
/// its WeaponTrigger has turned its collider on.
/// </summary>
public class CollectTrigger : MonoBehaviour
{
    public TaskType type;

    void OnTriggerEnter(Collider other)
    {
        if (other == null || GameStaticData.myRaceManager.raceState != RaceState.Started || other.transform.root.GetComponent<MotorInput>() != GameStaticData.inputPlayer)
        {
            return;
        }
        if (type == TaskType.Knocked)
        {
            MotorFSM fsm = GetComponent<MotorFSM>();
            if (fsm.state == MotorFSM.State.Hurt)
            {
                return;
            }
            if (GameData.isAutoAttack)
            {
                GameStaticData.inputPlayer.fsm.processEvent(MotorFSM.Event.ATTACK, true);
            }
            else if (other.GetComponent<WeaponTrigger>() == null || !other.enabled)
            {
                return;
            }
            fsm.processEvent(MotorFSM.Event.CRASH, null);
        }
        else if (type == TaskType.GetCoin)
        {
            gameObject.SetActive(false);
        }
        RaceController.instance.Collect(type);
    }
}
