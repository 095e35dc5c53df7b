using Newtonsoft.Json.Linq;

/// <summary>
/// Used by the SCDic snapshot readers, which cast the result straight to int or bool.
/// </summary>
public class SCHelper
{
    /// <summary>
    /// The token itself, or 0 (false as a bool) when it is missing or empty.
    /// </summary>
    public static JToken Replace(JToken token)
    {
        if (UserAllDatas.NotNull(token))
        {
            return token;
        }
        return new JValue(0);
    }
}
