/*
 * Parses one diamond ranking from JSON. The player's own row takes nickname, level and icon from
 * the local profile, and rank and count from "user" fields "k" and "t". Each "rank" entry gives
 * nickname "n", icon "i", count "t" and experience "e", which is turned into a level. Rows are
 * keyed and ranked from 1 in array order. Null data sets rankId to 0 so the ranking is dropped,
 * and a missing "user" entry leaves rank and count at 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UI
{

    public class RankDiamondData : RankDataBase
    {
        public RankDiamondItem selfInfo;
        public Dictionary<int, RankDiamondItem> items;

        public RankDiamondData()
        {
            rankType = RankType.Diamond;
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
            selfInfo = new RankDiamondItem();
            selfInfo.nickname = UIInfo.GetNickName();
            selfInfo.level = UIInfo.GetUserLevelByExe(UserAllInfo.allInfo.exe);
            selfInfo.iconId = UserAllInfo.allInfo.iconID;
            if (data["user"] != null)
            {
                int.TryParse(data["user"]["k"].ToString(), out selfInfo.ranking);
                int.TryParse(data["user"]["t"].ToString(), out selfInfo.count);
            }
            else
            {
                selfInfo.ranking = 0;
                selfInfo.count = 0;
            }
            int index = 1;
            float tempExe = 0;
            items = new Dictionary<int, RankDiamondItem>();
            if (data["rank"] != null)
            {
                foreach(JToken item in data["rank"])
                {
                    RankDiamondItem rankItem = new RankDiamondItem();
                    rankItem.ranking = index;
                    rankItem.nickname = item["n"].ToString();
                    int.TryParse(item["i"].ToString(), out rankItem.iconId);
                    int.TryParse(item["t"].ToString(), out rankItem.count);
                    // TryParse writes 0 on failure, so a bad "e" gives the level for 0 experience
                    // rather than the previous row's.
                    float.TryParse(item["e"].ToString(), out tempExe);
                    rankItem.level = UIInfo.GetUserLevelByExe(tempExe);
                    items.Add(index, rankItem);
                    index++;
                }
            }
        }
    }
}
