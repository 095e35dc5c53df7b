using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ConvertHelper
{
    /// <summary>
    /// For each "index": {..} entry of the object, reuses or creates dic[index] and lets it read
    /// its keys. A token that is not an object leaves dic as it is.
    /// </summary>
    public static void UDic<T>(JToken token, ref Dictionary<int, T> dic) where T : IUDic, new()
    {
        JObject json = token as JObject;
        if (json == null)
        {
            return;
        }
        if (dic == null)
        {
            dic = new Dictionary<int, T>();
        }
        foreach (JProperty item in json.Properties())
        {
            int index;
            JObject value = item.Value as JObject;
            if (value == null || !int.TryParse(item.Name, out index))
            {
                continue;
            }
            T data;
            if (!dic.TryGetValue(index, out data))
            {
                data = new T();
                dic[index] = data;
            }
            data.UDic(value);
        }
    }
}
