using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UI
{
    public class RankController : MonoBehaviour
    {
        public static RankController instance;
        public Dictionary<int, RankDataBase> rankDatas;
        public int selectedID;

        private RankType tempType;
        private int tempIndex = -1;

        private void Awake()
        {
            instance = this;
        }

        public void UpdateRankData(JObject data)
        {
            if (data == null)
            {
                return;
            }
            rankDatas = new Dictionary<int, RankDataBase>();
            foreach (JProperty item in data.Properties())
            {
                int.TryParse(item.Value["type"].ToString(), out tempIndex);
                tempType = (RankType)tempIndex;
                RankDataBase temp = null;
                switch (tempType)
                {
                    case RankType.Diamond:
                        temp = new RankDiamondData();
                        break;
                    case RankType.Competition:
                        temp = new RankCompData();
                        break;
                }
                if (temp != null)
                {
                    int.TryParse(item.Name, out temp.rankId);
                    temp.SetData(item.Value);
                    if (temp.rankId != 0)
                    {
                        rankDatas.Add(temp.rankId, temp);
                    }
                }
            }
        }

        public int GetRankCount()
        {
            return rankDatas == null ? 0 : rankDatas.Count;
        }

        public void GetRankList()
        {
            if (!Interface.isNetworkConnected())
            {
                DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            }
            else
            {
                Interface.GetRankList(true, (isSuccess) =>
                {
                    if (isSuccess)
                        DialogRootController.instance.ShowDialog(DialogType.Rank);
                    else
                        DialogRootController.instance.ShowDialog(DialogType.Timeout);
                });
            }
        }
    }
}
