/*
 * Shows the end-of-competition result screen and settles its coin reward. On enable it scores the
 * selected level, resets the widgets, plays the win effects, counts the time and coin labels up
 * with iTween and reveals the buttons. It then posts the result to the server and, only if that
 * succeeds, ends the competition with the new gold total. The reward lives in GetCoinCount, which
 * the labels, the server calls and ReceiveDoubleGold all read, so CalculateResult must run before
 * anything that uses it.
 */
using UnityEngine;
using UI;

public class EndCompInfo : MonoBehaviour
{
    public GameObject successGO;
    public GameObject successLabel;
    public GameObject successBG;
    public GameObject successLight;
    public GameObject successStars;
    public UISprite sprRank;
    public UILabel labClassicTIme;
    public UILabel labFenceCurrentTime;
    public UILabel labFenceBestTime;
    public UILabel coinCountLabel;
    public GameObject backButton;
    public GameObject restartButton;
    public GameObject[] lights;
    public GameObject goReceiveDouble;

    public GameObject goClassic;
    public GameObject goFence;

    /// <summary>
    /// Rebuilt from zero by each CalculateResult and read by the count-up, the server calls and
    /// ReceiveDoubleGold.
    /// </summary>
    int GetCoinCount = 0;

    void OnEnable ()
    {
        // With no selected level there is nothing to score, so nothing is shown, counted or
        // posted.
        if (GameData.selectedLevel == null)
        {
            return;
        }

        CalculateResult();
        InitAnimation();  
        InitLabel();
        ShowSuccessAnimation();
        ShowCountLabel();
        ShowButton();
        // The rank flag is 1 only for first place; playerRank is set by RecordRank inside
        // CalculateResult, so scoring must come first. Posting must succeed before CompetitionEnd
        // is tried, and a failure at either step shows the timeout dialog.
        Interface.PostCompetitionInfo(true, GameData.selectedComp.actId, GameData.selectedLevel.OverTime, GameData.selectedMotor.motorIndex, (GameData.selectedLevel.playerRank == 1) ? 1 : 0, delegate(bool isPosted) { 
            if (isPosted)
            {
                // Gold and diamonds are reloaded from stored data, defaulting to 500 and 20, so
                // the end call sends stored gold plus this run's reward.
                GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
                GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
                Interface.CompetitionEnd(true, GameData.goldCount + GetCoinCount, GameData.diamondCount, GameData.selectedMotor.motorIndex, GameData.selectedWeapon.weaponIndex, delegate(bool isEnded) {
                    if (!isEnded)
                    {
                        DialogRootController.instance.ShowDialog(DialogType.Timeout);
                    }
                    else
                    {
                        TalkingDataAnalytics.CurrencyReward(GetCoinCount, true, "S:" + GameData.selectedLevel.seasonIndex + ",L:" + GameData.selectedLevel.levelIndex + ",T:" + GameData.selectedLevel.levelType + ",N:" + GameData.selectedLevel.levelName);
                        // Analytics, the spree at show point 3 and the mission refresh follow only
                        // a confirmed end.
                        UI.DynamicSpreeController.instance.ShowSpreeByPointIndex(3);
                        Interface.MissionCountChange(null);
                    }
                }); 
            } else {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
                return;
        });

        // Called without regard to the result of the posting callback.
        BillingManager.ShowInterAds();
    }
    
    void CalculateResult ()
    {
        // Reset so enabling the screen again does not stack a second reward on the first.
        GetCoinCount = 0;

        // The rank bonus comes first; every later addition stacks on it before the prop
        // multiplier.
        RecordRank();

        GetCoinCount += GameData.selectedLevel.GetCoinCount;
        MissionDataCollector.CollectCoinGet(GameData.selectedLevel.GetCoinCount);
		
        // Each rollor, + 7
        GetCoinCount += GameData.selectedLevel.RollerCount * GameData.levelDefaultCoinRoller;
        MissionDataCollector.CollectRoller(GameData.selectedLevel.RollerCount);

        // Each spiral, + 8
        GetCoinCount += GameData.selectedLevel.SpiralCount * GameData.levelDefaultCoinSpiral;
        MissionDataCollector.CollectSpiral(GameData.selectedLevel.SpiralCount);

        // Each knocked, + 5
        GetCoinCount += GameData.selectedLevel.KnockedCount * GameData.levelDefaultCoinKnocked;
        MissionDataCollector.CollectKnocked(GameData.selectedLevel.KnockedCount);

        // Except damaged, + 25 
        GetCoinCount += GameData.selectedLevel.DamageCount <= 0 ? GameData.levelDefaultCoinNoDamage : 0;

        // A coin prop scales the whole sum by coinValue percent and truncates: 100 coins with
        // coinValue 20 gives (int)(100 * 1.2) = 120.
        if (GameData.selectedProp.isCoin)
        {
            GetCoinCount = (int)(GetCoinCount * (1 + GameData.selectedProp.coinValue / 100f));
        }
        
        // Runs after the Collect calls so missions see this run's counts.
        AllMissionsController.instance.UpdateAllMissions();
    }

    void RecordRank ()
    {
        // Only places 1 to 3 earn a bonus; any other rank adds nothing.
        switch(GameData.selectedLevel.OverRank) {
                    case 1:
                    GetCoinCount += GameData.levelDefaultCoinRankFirst;
                        break;
                    case 2:
                    GetCoinCount += GameData.levelDefaultCoinRankSecond;
                        break;
                    case 3:
                    GetCoinCount += GameData.levelDefaultCoinRankThird;
                        break;
        }

        GameData.selectedLevel.playerRank = GameData.selectedLevel.OverRank;

        if (GameData.selectedLevel.playerRank == 1)
        {
            // mission
            MissionDataCollector.CollectDailyPassLevel(1);
        }
    }

    void InitAnimation ()
    {
        // Stops tweens left over from an earlier showing, such as the looping lights, before
        // everything is hidden.
        iTween.Stop();

        successGO.SetActive(false);
        successLabel.SetActive(false);
        successLight.SetActive(false);
        successBG.SetActive(false);
        successStars.SetActive(false);

        backButton.SetActive(false);
        restartButton.SetActive(false);

        for (int i = 0; i < lights.Length; i++) {
            lights[i].SetActive(false);
        }

        goReceiveDouble.SetActive(false);
    }

    void InitLabel ()
    {
        // Only the panel for the level type is switched; other types leave both panels as they
        // were.
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.CompetitionClassic:
                goFence.SetActive(false);
                goClassic.SetActive(true);
                sprRank.spriteName = UI.UIInfo.GetRankSpriteName(GameData.selectedLevel.OverRank);
                // Labels start at zero so the count-up in ShowCountLabel begins from what the
                // player sees.
                labClassicTIme.text = CommonUtil.GetFormatTime(0f);
                break;
            case LevelType.CompetitionFence:
                goFence.SetActive(true);
                goClassic.SetActive(false);
                labFenceCurrentTime.text = CommonUtil.GetFormatTime(0f);
                labFenceBestTime.text = CommonUtil.GetFormatTime(GameData.selectedComp.recordTime);
                break;
        }

        coinCountLabel.text = "0";
    }

    void ShowSuccessAnimation ()
    {
        iTween.Stop();
        SoundManager.instance.PlayGameWin();

        successGO.SetActive(true);
        successLabel.SetActive(true);

        TalkingDataAnalytics.CompletedLevel(GameData.selectedLevel);

        // Cancelling a pending call first keeps a quick re-enable from running ShowSuccessBG
        // twice.
        if (IsInvoking("ShowSuccessBG"))
        {
            CancelInvoke("ShowSuccessBG");
        }

        Invoke("ShowSuccessBG", 0.5f);

        // A rank above 3 marks a failure even though the win effects still play.
        if (GameData.selectedLevel.OverRank > 3)
        {
            GameData.selectedLevel.isFail = true;
        }
        else
        {
            GameData.selectedLevel.isFail = false;
        }


    }

	//Show Win BackGround
    public void ShowSuccessBG()
    {
        successBG.SetActive(true);

        iTween.PunchScale(successBG, iTween.Hash("x", 2f, "y", 2f, "time", 0.5f, "ignoretimescale", true));
        ShowSuccessLight();
    }

	//Show Win Other Things
    public void ShowSuccessLight()
    {        
        successLight.SetActive(true);
        iTween.PunchScale(successLight, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f, "ignoretimescale", true));
        successStars.SetActive(true);
    }

    // Show Label: Get coin count / time
    public void ShowCountLabel()
    {
        // Time runs from 0 to OverTime with each step passed to UpdateTime; the coin count starts
        // 0.3 seconds later and goes to UpdateCoinCount. Both ignore time scale.
        iTween.ValueTo(gameObject, iTween.Hash("from", (float)0, "to", GameData.selectedLevel.OverTime, "onupdate", "UpdateTime", "ignoretimescale", true));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", GetCoinCount, "onupdate", "UpdateCoinCount", "delay", 0.3f, "ignoretimescale", true));

        goReceiveDouble.SetActive(true);
    }

    public void UpdateTime(float time)
    {
        switch(GameData.selectedLevel.levelType) {
        case LevelType.CompetitionClassic:
            this.labClassicTIme.text = CommonUtil.GetFormatTime(time);
            break;
        case LevelType.CompetitionFence:
            this.labFenceCurrentTime.text = CommonUtil.GetFormatTime(time);
            break;
        }
    }

    public void UpdateCoinCount(int count)
    {
        coinCountLabel.text = count + string.Empty;
    }

    public void ShowButton()
    {
        // Needs at least two lights: lights[0] slides from local x 1200 to -1200 in 2 seconds and
        // lights[1] the reverse, both looping until InitAnimation stops them.
        lights[0].SetActive(true);
        lights[0].transform.localPosition = new Vector3 (1200f, lights[0].transform.localPosition.y, 0f);
        iTween.MoveTo (lights[0], iTween.Hash("x", -1200f, "time", 2f, "islocal", true, "looptype", "loop", "ignoretimescale", true));

        lights[1].SetActive (true);
        lights[1].transform.localPosition = new Vector3 (-1200f, lights[1].transform.localPosition.y, 0f);
        iTween.MoveTo (lights[1], iTween.Hash("x", 1200f, "time", 2f, "islocal", true, "looptype", "loop", "ignoretimescale", true));
        
        backButton.SetActive(true);
        restartButton.SetActive(true);
    }  

    public void ReceiveDoubleGold()
    {
        // The label counts from the reward to twice it, e.g. 120 to 240, while stored gold gains
        // one more reward of 120.
        iTween.ValueTo(gameObject, iTween.Hash("from", GetCoinCount, "to", GetCoinCount * 2, "onupdate", "UpdateCoinCount", "ignoretimescale", true));  

        // Add to gold
        TalkingDataAnalytics.CurrencyReward(GetCoinCount, true, "Ad Reward");
        // Reloads the stored total first so the addition lands on the latest value, which
        // GoldChange then reports.
        GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
        GameData.goldCount += GetCoinCount;
        Interface.GoldChange(GameData.goldCount, null);
        
        // Hiding the button stops a second doubling from the same screen.
        goReceiveDouble.SetActive(false);
    }
}
