/// <summary>
/// In the order of a motor's units; (int)type names the icon "Icon_Unit_n". The speed bar calls the
/// engine Power (scale 190, GameData.motorEngineMaxValue) and must find the engine unit by type.
/// </summary>
public enum MotorUnitType
{
    Engine = 0,
    Brake = 1,
    Nitrogen = 2,
    Tire = 3,
    Power = Engine
}
