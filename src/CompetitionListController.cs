using UnityEngine;
using System.Collections.Generic;
using UI;

/// <summary>
/// The ranking list of the selected competition: the rows GetAllPlayersRanking left in
/// CompetitionController.compResults and the player's own row, shown through a RankCompShow.
/// </summary>
public class CompetitionListController : MonoBehaviour
{
    public RankCompShow rankShow;

    void OnEnable()
    {
        if (GameData.selectedComp == null || CompetitionController.instance.compResults == null)
        {
            return;
        }
        RankCompData data = new RankCompData();
        data.rankName = GameData.selectedComp.actName;
        data.selfInfo = new RankCompItem();
        data.selfInfo.nickname = UIInfo.GetNickName();
        data.selfInfo.ranking = GameData.selectedComp.playerRanking;
        data.selfInfo.recordTime = GameData.selectedComp.recordTime;
        data.items = new Dictionary<int, RankCompItem>();
        foreach (CompetitionResult result in CompetitionController.instance.compResults)
        {
            RankCompItem item = new RankCompItem();
            item.ranking = result.ranking;
            item.nickname = result.nickName;
            item.motorId = result.motorId;
            item.recordTime = result.recordTime;
            data.items[result.ranking] = item;
            // The player's own row gives the bike shown on the own line.
            if (result.ranking == data.selfInfo.ranking)
            {
                data.selfInfo.motorId = result.motorId;
            }
        }
        rankShow.SetInfo(data);
    }
}
