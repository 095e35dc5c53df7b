using UnityEngine;
using UI;

/// <summary>
/// The page of the competition opened in the hall (GameData.selectedComp): its track, laps and
/// time left, the player's ranking and best time as GetMyRanking left them, and the prizes.
/// </summary>
public class CompetitionDetailsController : MonoBehaviour
{
    public UILabel labName;
    public UILabel labType;
    public UILabel labLaps;
    public UILabel labLeftTime;
    public UILabel labRanking;
    public UILabel labRecordTime;
    public UILabel labAwards;
    public UISprite sprMapIcon;

    void OnEnable()
    {
        CompetitionDatas data = GameData.selectedComp;
        if (data == null)
        {
            return;
        }
        labName.text = data.actName;
        labType.text = UIInfo.GetLevelType_en_Name(GameData.selectedLevel.levelType);
        labLaps.text = "Laps: " + data.lapCount;
        labLeftTime.text = UIInfo.GetFullFormatTime(data.EndTime - System.DateTime.Now);
        sprMapIcon.spriteName = UIInfo.GetLevelMapSpriteByMapId(data.actMap);
        // A ranking of 0 means the player has not raced it yet.
        labRanking.text = data.playerRanking > 0 ? "Ranking: " + data.playerRanking : "Not Attend";
        labRecordTime.text = data.recordTime > 0 ? "Best Record " + CommonUtil.GetFormatTime(data.recordTime) : string.Empty;
        labAwards.text = string.Empty;
        if (data.award != null)
        {
            foreach (CompetitionReward award in data.award)
            {
                labAwards.text += "Top " + award.ranking + ": " + CommonUtil.getRewardByType(award.awardtype, award.awardcount) + "\n";
            }
        }
    }
}
