/*
 * Builds the competition page: one row for each competition still open and, when the player has
 * reward lines, one row per finished competition. OnEnable shows an ad if one is loaded and adds
 * the open rows. It then turns CompetitionController's playerRewards into finishedCompetitions and
 * finishedRewards in three ordered steps: size the array, fill each entry's reward slots, then
 * format each slot as a coded text line. Each reward row gets its index into those arrays, and
 * GetRewardDialog later reads the text lines back through the index stored in GameData. OnDisable
 * destroys every row, so the next enable starts from an empty grid.
 */
using UnityEngine;
using System.Collections;
using UI;

public class CompetitionSummaryController : MonoBehaviour 
{
    private static CompetitionSummaryController instance;
    /// <summary>
    /// Falls back to a scene search when read before Awake, for example from
    /// CompetitionController.SelectCompLevelData.
    /// </summary>
    public static CompetitionSummaryController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CompetitionSummaryController>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public GameObject Grid;
    public GameObject goTips;
    public GameObject goAds;
    public UITexture texAd;

    public UIScrollBar barComps;

    /// <summary>
    /// Base level data that CompetitionController.SelectCompLevelData writes competition settings
    /// onto and returns.
    /// </summary>
    public LevelData compLevel;

    private GameObject _gridItem;
    private ShowCompetitionDetailButton tempCompDetail;
    private GetCompetitionRewardButton tempCompReward;

    void OnEnable(){
        // Tries a loaded ad at once, and also on each later image load until OnDisable removes the
        // handler.
        ShowLoaded();
        PopupAdsController.OnImageLoaded += ShowLoaded;
        if(CompetitionController.instance.competitions == null){
            return;
        }
        for(int i = 0 ; i < CompetitionController.instance.competitions.Length ; i++){
            // An ended competition is not raced again; its reward row follows below.
            if(CompetitionController.instance.competitions[i].isFinish == 1)
                continue;
            _gridItem = NGUITools.AddChild(Grid, Resources.Load("CompetitionSummary") as GameObject);
            tempCompDetail = _gridItem.GetComponent<ShowCompetitionDetailButton>();
            tempCompDetail.UpdateInfo(CompetitionController.instance.competitions[i]);
        }
        // Sorting the grid and resetting the bar after the rows are added puts the list back at
        // its start.
        Grid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
        barComps.value = 0.0f;

        // When offline, the reward rows are skipped and the no-connection dialog is shown instead.
        if(!Interface.isNetworkConnected()){
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
        }else{
            if(!CompetitionController.instance.hasReward){
                return;
            }
            CompetitionFinishReward [] rewards = CompetitionController.instance.playerRewards;
            // The three calls below depend on each other in this order: the array is sized, then
            // filled, then turned into text lines.
            if(rewards.Length > 0){
                initFinishedCompetitions();
                setFinishedCompetitionsDisplayInfo();
                setAwardList();

                for(int i = 0 ; i < CompetitionController.instance.finishedCompetitions.Length ; i++){
                    _gridItem = NGUITools.AddChild(Grid, Resources.Load("CompetitionFinishSummary") as GameObject);
                    tempCompReward = _gridItem.GetComponent<GetCompetitionRewardButton>();
                    // rewardIndex matches the entry's position in both finishedCompetitions and
                    // finishedRewards.
                    tempCompReward.rewardIndex = i;
                    tempCompReward._data = CompetitionController.instance.finishedCompetitions[i];
                    tempCompReward.UpdateInfo();
                }
                Grid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
            }
        }
    }

    void OnDisable(){
        PopupAdsController.OnImageLoaded -= ShowLoaded;
        // Removing all rows keeps OnEnable from stacking duplicates on the next visit.
        foreach(Transform child in Grid.transform){
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Counts runs of equal consecutive actid, so the rewards must arrive grouped by competition:
    /// actids 5, 5, 7 give two entries, but 5, 7, 5 give three. The array is created anew on each
    /// pass and ends up sized to the final count.
    /// </summary>
    void initFinishedCompetitions(){
        int competitionNumber = 0;
        
        int lastActID = -1;
        for(int i = 0 ; i < CompetitionController.instance.playerRewards.Length ; i++){
            if(lastActID != CompetitionController.instance.playerRewards[i].actid){
                lastActID = CompetitionController.instance.playerRewards[i].actid;
                competitionNumber++;
            }
            CompetitionController.instance.finishedCompetitions = new FinishedCompetition[competitionNumber];
        }
    }

    void setFinishedCompetitionsDisplayInfo(){
        int competitionPos = 0;
        // Award type 11 (a motor id) is not summed in place. Each one is appended after slot 14,
        // which keeps every motor separately and leaves slots 1 to 14 to types 0 to 13.
        int motorAwardType = 11;

        // Entry 0 is created before the hasReward check, and its details come from the first
        // reward line.
        CompetitionController.instance.finishedCompetitions[competitionPos] = new FinishedCompetition();
        if(!CompetitionController.instance.hasReward){
            return;
        }

        CompetitionController.instance.finishedCompetitions[competitionPos].calculatedRewardInfo.rewardInfo[0] = CompetitionController.instance.finishedCompetitions[competitionPos].actId = CompetitionController.instance.playerRewards[competitionPos].actid;
        CompetitionController.instance.finishedCompetitions[competitionPos].actName = CompetitionController.instance.playerRewards[competitionPos].actname;
        CompetitionController.instance.finishedCompetitions[competitionPos].actMap = CompetitionController.instance.playerRewards[competitionPos].actmap;
        // A new entry starts whenever the actid differs from the current entry's. For example,
        // lines (5, type 0, 100), (5, type 0, 50) and (7, type 1, 20) give entry 0 with slot 1 =
        // 150 and entry 1 with slot 2 = 20.
        for(int i = 0 ; i < CompetitionController.instance.playerRewards.Length ; i++){
            if(CompetitionController.instance.finishedCompetitions[competitionPos].actId != CompetitionController.instance.playerRewards[i].actid){
                competitionPos++;
                CompetitionController.instance.finishedCompetitions[competitionPos] = new FinishedCompetition();
                CompetitionController.instance.finishedCompetitions[competitionPos].calculatedRewardInfo.rewardInfo[0] = CompetitionController.instance.finishedCompetitions[competitionPos].actId = CompetitionController.instance.playerRewards[i].actid;
                CompetitionController.instance.finishedCompetitions[competitionPos].actName = CompetitionController.instance.playerRewards[i].actname;
                CompetitionController.instance.finishedCompetitions[competitionPos].actMap = CompetitionController.instance.playerRewards[i].actmap;
            }
            if(CompetitionController.instance.playerRewards[i].awardtype == motorAwardType){
                CompetitionController.instance.finishedCompetitions[competitionPos].calculatedRewardInfo.rewardInfo.Add(CompetitionController.instance.playerRewards[i].awardcount);
            }else{
                Debug.Log("Index : " + CompetitionController.instance.playerRewards[i].awardtype);
                // Adds to the running total in slot awardtype+1, so repeated lines of one type are
                // summed.
                CompetitionController.instance.finishedCompetitions[competitionPos].calculatedRewardInfo.rewardInfo[CompetitionController.instance.playerRewards[i].awardtype+1] = CompetitionController.instance.playerRewards[i].awardcount + (int)CompetitionController.instance.finishedCompetitions[competitionPos].calculatedRewardInfo.rewardInfo[CompetitionController.instance.playerRewards[i].awardtype+1];
            }
        }
    }

    void setAwardList(){
        int competitionNum = CompetitionController.instance.finishedCompetitions.Length;
        // Creates one text list per finished competition, in the same order as
        // finishedCompetitions.
        CompetitionController.instance.finishedRewards = new System.Collections.ArrayList[competitionNum];
        for(int i = 0 ; i < competitionNum ; i++){
            CompetitionController.instance.finishedRewards[i] = new System.Collections.ArrayList();
            // Starts at 1 to skip the actid in slot 0 and skips counts of zero, so slot j up to 14
            // is written as type j-1 and each slot from 15 as a motor (type 11). For example, slot
            // 3 holding 50 gives "2" plus the reward text.
            for(int j = 1 ; j < CompetitionController.instance.finishedCompetitions[i].calculatedRewardInfo.rewardInfo.Count ; j++){
                int type = j < 15 ? j - 1 : 11;
                if((int)CompetitionController.instance.finishedCompetitions[i].calculatedRewardInfo.rewardInfo[j] > 0){
                    // The type is written as one hex digit in front of the text, and
                    // GetRewardDialog reads that first character back as hex. For example, type 11
                    // becomes "B".
                    CompetitionController.instance.finishedRewards[i].Add(type.ToString("X") + CommonUtil.getRewardByType(type, (int)CompetitionController.instance.finishedCompetitions[i].calculatedRewardInfo.rewardInfo[j]));
                }
            }
        }
    }

    public void ShowLoaded()
    {
        ShowAd();
    }

    /// <summary>
    /// Shows the first loaded ad for the competition position and records it as the current ad. If
    /// none has loaded, it returns false and leaves the tips as they were.
    /// </summary>
    public bool ShowAd()
    {
        foreach (PopupAds ads in PopupAdsController.instance.GetAdsList(PopupAdsPos.Competition))
        {
            if (ads.loaded)
            {
                PopupAdsController.instance.currentAd = ads;
                goTips.SetActive(false);
                goAds.SetActive(true);
                texAd.mainTexture = ads.texture;
                return true;
            }
        }
        return false;
    }
}

public class FinishedRewardItem : MonoBehaviour {
    public UISprite rewardIcon;
    public UILabel reward;
}

public class GetRewardDialog : MonoBehaviour {
    public GameObject grid;
    public UIProgressBar barScorll;

    private GameObject gridItem;

    /// <summary>
    /// Lists the reward lines of the competition whose index is in
    /// GameData.nowCompetitionRewardArrayPos, so that index must be set before the dialog opens.
    /// </summary>
    void OnEnable(){
        for(int i = 0 ; i < CompetitionController.instance.finishedRewards[GameData.nowCompetitionRewardArrayPos].Count ; i++){
            gridItem = NGUITools.AddChild(grid, Resources.Load("FinishedRewardItem") as GameObject);
            // The first character is the hex type code, so a line starting with "B" gives id 11
            // for the sprite; the rest of the line is the text shown.
            int rewardId = int.Parse(CompetitionController.instance.finishedRewards[GameData.nowCompetitionRewardArrayPos][i].ToString().Substring(0, 1), System.Globalization.NumberStyles.HexNumber);
            string rewardText = CompetitionController.instance.finishedRewards[GameData.nowCompetitionRewardArrayPos][i].ToString();
            rewardText = rewardText.Remove(0, 1);

            gridItem.GetComponent<FinishedRewardItem>().rewardIcon.spriteName = CommonUtil.getRewardSpriteName(rewardId, 0);
            gridItem.GetComponent<FinishedRewardItem>().reward.text = rewardText;
        }
        grid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
        barScorll.value = 0.0f;
    }

    void OnDisable(){
        // Clearing the rows keeps a reopened dialog from showing old lines.
        foreach(Transform child in grid.transform){
            Destroy(child.gameObject);
        }
    }
}
