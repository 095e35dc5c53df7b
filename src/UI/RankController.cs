/*
 * Singleton, set in Awake, that holds every ranking keyed by id. UpdateRankData rebuilds the table
 * from a JSON object whose property names are rank ids and whose values carry a "type" field. A
 * diamond or competition data object is built for each and parsed. Entries of unknown type, or
 * whose id ends as 0, are skipped. GetRankList checks the network, requests the lists, and opens
 * the Rank dialog on success or the Timeout dialog on failure. selectedID is written by RankTitle.
 */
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
        private int typeValue = -1;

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
            // The table is replaced rather than merged, so stale rankings disappear.
            rankDatas = new Dictionary<int, RankDataBase>();
            foreach (JProperty item in data.Properties())
            {
                int.TryParse(item.Value["type"].ToString(), out typeValue);
                tempType = (RankType)typeValue;
                RankDataBase rankData = null;
                switch (tempType)
                {
                    case RankType.Diamond:
                        rankData = new RankDiamondData();
                        break;
                    case RankType.Competition:
                        rankData = new RankCompData();
                        break;
                }
                if (rankData != null)
                {
                    // A name that does not parse gives id 0, so that entry is dropped below.
                    int.TryParse(item.Name, out rankData.rankId);
                    rankData.SetData(item.Value);
                    if (rankData.rankId != 0)
                    {
                        // Dictionary.Add throws if two properties parse to the same id.
                        rankDatas.Add(rankData.rankId, rankData);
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
