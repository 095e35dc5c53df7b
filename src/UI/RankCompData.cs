/*
 * Parses one competition ranking from JSON: "desc" becomes the name, "user" gives the player's own
 * rank, motor and time as "k", "m" and "r", and each "rank" entry becomes a row. Rows are keyed
 * and ranked from 1 in array order. Null data sets rankId to 0, which makes RankController drop
 * the ranking. With no "user" entry, the player's rank stays 0, which the row display shows as not
 * attended.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UI
{

    public class RankCompData : RankDataBase
    {
        public RankCompItem selfInfo;
        public Dictionary<int, RankCompItem> items;

        public RankCompData()
        {
            rankType = RankType.Competition;
        }

        public override void SetData(JToken data)
        {
            base.SetData(data);

            if (data == null)
            {
                rankId = 0;
                return;
            }

            rankName = data["desc"].ToString();
            selfInfo = new RankCompItem();
            selfInfo.nickname = UIInfo.GetNickName();
            if (data["user"] != null)
            {
                // TryParse leaves 0 when a field does not parse.
                int.TryParse(data["user"]["k"].ToString(), out selfInfo.ranking);
                int.TryParse(data["user"]["m"].ToString(), out selfInfo.motorId);
                float.TryParse(data["user"]["r"].ToString(), out selfInfo.recordTime);
            }
            else
            {
                selfInfo.ranking = 0;
                selfInfo.motorId = 0;
                selfInfo.recordTime = 0;
            }
            int index = 1;
            items = new Dictionary<int, RankCompItem>();
            if (data["rank"] != null)
            {
                foreach(JToken item in data["rank"])
                {
                    RankCompItem rankItem = new RankCompItem();
                    rankItem.ranking = index;
                    rankItem.nickname = item["n"].ToString();
                    int.TryParse(item["m"].ToString(), out rankItem.motorId);
                    float.TryParse(item["r"].ToString(), out rankItem.recordTime);
                    items.Add(index, rankItem);
                    index++;
                }
            }
        }
    }
}
