/// <summary>
/// Three values named x, y and z, numbered 0, 1 and 2.
/// </summary>
public enum AxisnType
{
    x,
    y,
    z
}
