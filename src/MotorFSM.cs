using UnityEngine;

/// <summary>
/// The rider's state machine; each state change plays its clip on the rider skin.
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
        CRASH
    }

    public MotorPlayerSkin skin;

    [System.NonSerialized]
    public State state = State.Stand;
    [System.NonSerialized]
    public State lastState = State.Stand;

    public void processEvent(Event e, object arg)
    {
        switch (e)
        {
            case Event.CRASH:
                ChangeState(State.Hurt);
                break;
        }
    }

    void ChangeState(State next)
    {
        lastState = state;
        state = next;
        if (skin != null)
        {
            skin.PlayAnimation(state, lastState, false, false);
        }
    }
}
