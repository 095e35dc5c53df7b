/*
 * Base for ranking data, holding the id, display name and type; SetData does nothing here and is
 * overridden by each kind.
 */
using Newtonsoft.Json.Linq;

namespace UI
{

    public class RankDataBase
    {
        public int rankId;
        public string rankName;
        public RankType rankType;

        public virtual void SetData(JToken data)
        {
        }
    }
}
