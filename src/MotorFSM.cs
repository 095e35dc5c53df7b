using UnityEngine;

/// <summary>
/// The rider's state machine; each state change plays its clip on the rider skin. The rider
/// stands until the race starts, then drives (the player's turn and boost input pick the drive
/// state); a crash or an attack holds its state for a moment.
/// </summary>
public class MotorFSM : MonoBehaviour
{
    public enum State
    {
        Stand,
        Drive,
        Drive_HighSpeed,
        TurnLeft,
        TurnRight,
        Attack,
        Hurt,
        Fly
    }

    public enum Event
    {
        CRASH,
        ATTACK,
        RESET
    }

    public MotorPlayerSkin skin;
    public float hurtTime = 2f;
    public float attackTime = 1f;

    [System.NonSerialized]
    public State state = State.Stand;
    [System.NonSerialized]
    public State lastState = State.Stand;

    float busyTime;
    bool attackLeft;

    void Update()
    {
        if (busyTime > 0)
        {
            busyTime -= Time.deltaTime;
            if (busyTime > 0)
            {
                return;
            }
            if (state == State.Attack && skin != null)
            {
                skin.ShowWeapon(false, attackLeft);
            }
        }
        ChangeState(DriveState());
    }

    State DriveState()
    {
        if (GameStaticData.myRaceManager.raceState != RaceState.Started)
        {
            return State.Stand;
        }
        MotorInput input = GetComponent<MotorInput>();
        if (input != GameStaticData.inputPlayer)
        {
            return State.Drive;
        }
        if (GameData.isTurnLeft)
        {
            return State.TurnLeft;
        }
        if (GameData.isTurnRight)
        {
            return State.TurnRight;
        }
        return input.useSpeedMotor ? State.Drive_HighSpeed : State.Drive;
    }

    /// <summary>
    /// CRASH hurts the rider for hurtTime; ATTACK (arg: true for the left side) swings the
    /// weapon for attackTime; RESET puts the rider back on the bike.
    /// </summary>
    public void processEvent(Event e, object arg)
    {
        switch (e)
        {
            case Event.CRASH:
                busyTime = hurtTime;
                ChangeState(State.Hurt);
                break;
            case Event.ATTACK:
                attackLeft = arg is bool && (bool)arg;
                busyTime = attackTime;
                ChangeState(State.Attack);
                break;
            case Event.RESET:
                busyTime = 0;
                ChangeState(DriveState());
                break;
        }
    }

    void ChangeState(State next)
    {
        if (next == state)
        {
            return;
        }
        lastState = state;
        state = next;
        if (skin != null)
        {
            skin.PlayAnimation(state, lastState, attackLeft, false);
        }
    }
}
