using Newtonsoft.Json.Linq;

/// <summary>
/// A save entry that copies its fields from the server's short-keyed object.
/// </summary>
public interface IUDic
{
    void UDic(JObject json);
}
