using Newtonsoft.Json.Linq;

/// <summary>
/// A snapshot that returns the short-keyed fields of live data that differ from it, or null.
/// </summary>
public interface IToPatch<T>
{
    JObject ToPatch(T live);
}
