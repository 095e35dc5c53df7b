/// <summary>
/// In the order of the motor ids 0 to 14.
/// </summary>
public enum MotorType
{
    HaoJue,
    LiFan,
    ChuanQi,
    LinMu,
    YAMAHA,
    BenTian,
    HaLei,
    BaoMa,
    DaoQi,
    FaLaLi,
    ChuangZhanJi,
    DuKaBin,
    ChaoNeng,
    BianFuZhanChe,
    Lutesi
}
