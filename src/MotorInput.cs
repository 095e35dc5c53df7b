using UnityEngine;

/// <summary>
/// On the root of each racer; index points into GameData.MuityplayerInfos (0 is the local
/// player). The root tagged "Player" registers itself as GameStaticData.inputPlayer.
/// </summary>
public class MotorInput : MonoBehaviour
{
    public int index;
    public MotorFSM fsm;
    public ShieldTrigger shieldTrigger;

    // 玩家的操作，由PlayExeMessage设置
    [System.NonSerialized]
    public bool useSpeedMotor;
    [System.NonSerialized]
    public bool isBrake;
    [System.NonSerialized]
    public bool isShield;

    void Awake()
    {
        if (CompareTag("Player"))
        {
            GameStaticData.inputPlayer = this;
        }
    }

    /// <summary>
    /// Called by the shield when it closes.
    /// </summary>
    public void BreakShield()
    {
        isShield = false;
    }
}
