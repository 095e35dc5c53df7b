using Newtonsoft.Json.Linq;

/// <summary>
/// A short-key snapshot that fills itself from an object with readable keys.
/// </summary>
public interface ISCDic
{
    void SCDic(JObject json);
}
