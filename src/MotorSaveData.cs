/// <summary>
/// Saved lock, hire and unit grades for one motor.
/// </summary>
public class MotorSaveData
{
    public bool isLock;
    public bool isHired;
    public int hiredTimes;
    public MotorUnit[] motorUnits;
}
