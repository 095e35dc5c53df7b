/*
 * Drives the in-race HUD from GameData.selectedLevel. OnEnable sets which buttons are visible for
 * the guide scene or a normal race, fills every label once through InitRaceInfo, and then runs one
 * Update pass. Each frame, while play has started, a level is selected and no multiplayer
 * disconnect is found, Update refreshes time, lap, rank, the reset button, the nitrogen bars,
 * speed and the wrong-way tag. The cached fields currentLap, currentRank, playerCount and
 * currentCountDownTime let those methods rewrite labels or play sounds only when a value changes.
 * The public Show and Hide pairs pop up short tips that fade out after a delay using Invoke and
 * TweenAlpha.
 */
using UnityEngine;
using UI;

public class RaceInfoShow : MonoBehaviour
{
    public UILabel speedLabel;
    public UILabel lapLabel;
    public UILabel lapInfoLabel;
    public UILabel timeWithLapLabel;
    public UILabel onlyTimeLabel;
    public UILabel rankLabel;
    public UILabel rankInfoLabel;
    public UILabel collectInfoLabel;

    public GameObject lapAndTime;
    public GameObject onlyTime;
    public GameObject resetButton;
    public GameObject attackButton;
    public GameObject modeButton;
    public GameObject shieldButton;
    public GameObject addNitroButton;

    public UISlider nitrogenSingleSlider;
    public UISlider nitrogenDoubleSlider;

    public GameObject wrongWayTag;

    public GameObject warningTip;

    public UILabel countDownLabel;

    public UILabel errorWayLabel;

    public UILabel lapTipLabel;

    public GameObject eliminateTip;
    public UILabel eliminateTipCountLabel;
    public UILabel eliminateTipLabel;

    public UILabel modeTipLabel;

    /// <summary>
    /// These start at -1 so the first comparison always differs. Nothing here resets them, so after
    /// the HUD is re-enabled a change is detected only against the last value seen.
    /// </summary>
    int currentLap = -1;
    int currentRank = -1;
    int playerCount = -1;
    int currentCountDownTime = -1;

    void OnEnable()
    {
        if (GameData.isInGuideScene)
        {
            modeButton.SetActive(false);
            // attackButton is null-checked while the other buttons are used directly. Outside the
            // guide scene it is shown only when auto-attack is off.
            if (attackButton != null)
            {
                attackButton.SetActive(false);
            }
            shieldButton.SetActive(false);
            addNitroButton.SetActive(false);
        }
        else
        {
            modeButton.SetActive(true);
            if (attackButton != null)
            {
                attackButton.SetActive(!GameData.isAutoAttack);
            }
            shieldButton.SetActive(true);
            addNitroButton.SetActive(true);
        }

        ShowWarningTip(GameData.isWarning);
        InitRaceInfo();
        // Calling Update directly makes the labels current on the frame the HUD appears, instead
        // of one frame later.
        Update();
    }

    void Update()
    {
        // CheckConnect is evaluated last, so it only runs once a race is active. While a
        // multiplayer race is disconnected it shows the no-connection dialog on every frame and
        // the HUD stops refreshing.
        if (GameData.isStartToPlay && GameData.selectedLevel != null && !CheckConnect())
        {
            UpdateTime();
            UpdateLap();
            UpateRank();
            UpdateReset();
            UpdateNitrogen();
            UpdateSpeed();
            UpdateWrongWay();
        }
    }

    /// <summary>
    /// Does nothing before play starts or without a selected level.
    /// </summary>
    void InitRaceInfo()
    {
        if (!GameData.isStartToPlay || GameData.selectedLevel == null)
        {
            return;
        }

        // Lap-based modes show the lap-and-time panel and knockout modes show the time-only panel;
        // any other level type leaves both panels as they were.
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Classic:
            case LevelType.Fence:
            case LevelType.Guide:
            case LevelType.CompetitionClassic:
            case LevelType.MultiplayerClassic:
            case LevelType.CompetitionFence:
                lapAndTime.SetActive(true);
                onlyTime.SetActive(false);

                lapLabel.text = GameData.selectedLevel.CurrentLap + string.Empty;

                lapInfoLabel.text = " / " + GameData.selectedLevel.lapCount + " LAPS";

                timeWithLapLabel.text = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentTime);

                break;

            case LevelType.Knockout:
            case LevelType.MultiplayerKnockout:
                lapAndTime.SetActive(false);
                onlyTime.SetActive(true);
                onlyTimeLabel.text = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentTime);
                break;

            default:
                break;
        }

        rankLabel.text = GameData.selectedLevel.CurrentRank + string.Empty;

        rankInfoLabel.text = " / " + GameData.selectedLevel.CurrentPlayerCount + " POS";

        speedLabel.text = GameData.selectedLevel.CurrentSpeed + string.Empty;

        collectInfoLabel.text = string.Empty;
        collectInfoLabel.gameObject.SetActive(false);

        countDownLabel.gameObject.SetActive(false);

        errorWayLabel.gameObject.SetActive(false);

        lapTipLabel.gameObject.SetActive(false);

        eliminateTip.SetActive(false);

        // Nitrogen is split over two bars of 100 each. 60 sets the single bar to 0.6 and the
        // double bar to 0, while 150 fills the single bar and sets the double bar to 0.5.
        if (GameData.selectedLevel.CurrentNitrogenCount <= 100f)
        {
            nitrogenSingleSlider.value = GameData.selectedLevel.CurrentNitrogenCount / 100f;
            nitrogenDoubleSlider.value = 0;
        }
        else
        {
            nitrogenSingleSlider.value = 1;
            nitrogenDoubleSlider.value = (GameData.selectedLevel.CurrentNitrogenCount - 100f) / 100f;
        }

        // The mode tip is set once per enable, not refreshed in Update.
        modeTipLabel.text = UIInfo.GetLevelType_en_Name(GameData.selectedLevel.levelType);
    }

    void UpdateTime()
    {
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Classic:
            case LevelType.Fence:
            case LevelType.Guide:
            case LevelType.CompetitionClassic:
            case LevelType.MultiplayerClassic:
            case LevelType.CompetitionFence:
                timeWithLapLabel.text = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentTime);
                break;

            case LevelType.Knockout:
            case LevelType.MultiplayerKnockout:
                // During warm-up the time label reads "Warm-up" in white, and the countdown label
                // and its sounds are left alone.
                if (GameData.selectedLevel.isPrewarm)
                {
                    onlyTimeLabel.color = Color.white;
                    onlyTimeLabel.text = "Warm-up";
                }
                else
                {
                    onlyTimeLabel.text = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentCountDownTime);
                    // At 10 seconds or less remaining, the large countdown label is shown, and it
                    // is hidden again once the time rises above 10.
                    if (GameData.selectedLevel.CurrentCountDownTime <= 10)
                    {
                        if (!countDownLabel.gameObject.activeInHierarchy)
                        {
                            countDownLabel.gameObject.SetActive(true);
                        }
                        // The int addition runs before the string concatenation, so 9.4 seconds
                        // reads "10 S" and 0.2 reads "1 S".
                        countDownLabel.text = (int)GameData.selectedLevel.CurrentCountDownTime + 1 + " S";
                    }
                    else
                    {
                        if (countDownLabel.gameObject.activeInHierarchy)
                        {
                            countDownLabel.gameObject.SetActive(false);
                        }
                    }
                    // Both labels turn red while the player holds the last rank.
                    if (GameData.selectedLevel.CurrentRank == GameData.selectedLevel.CurrentPlayerCount)
                    {
                        onlyTimeLabel.color = Color.red;
                        countDownLabel.color = Color.red;
                    }
                    else
                    {
                        onlyTimeLabel.color = Color.white;
                        countDownLabel.color = Color.white;
                    }
                    if (GameData.selectedLevel.CurrentCountDownTime <= 10)
                    {
                        // Countdown sounds play only when the player is last or when exactly two
                        // players remain.
                        if (GameData.selectedLevel.CurrentRank == GameData.selectedLevel.CurrentPlayerCount || GameData.selectedLevel.CurrentPlayerCount == 2)
                        {
                            // The cache makes each displayed second play at most one sound. At 5.7
                            // seconds the value is 6, which is above 3, so the elimination tick
                            // plays once. At 2.9 it becomes 3 and the "over" sound plays, and at 2
                            // and 1 nothing plays.
                            if (currentCountDownTime != (int)GameData.selectedLevel.CurrentCountDownTime + 1)
                            {
                                currentCountDownTime = (int)GameData.selectedLevel.CurrentCountDownTime + 1;
                                if (currentCountDownTime > 3)
                                {
                                    SoundManager.instance.PlayCountDownElimination();
                                }
                                else if (currentCountDownTime == 3)
                                {
                                    SoundManager.instance.PlayCountDownEliminationOver();
                                }
                                
                            }
                        }
                    }
                }
                
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Restarts the elimination tip: it cancels any pending hide and removes a leftover TweenAlpha
    /// from an earlier fade so both labels return to full alpha. It then shows "No." plus the rank
    /// and "Breakout" when isKilled or "Knockout" otherwise, and schedules the fade one second
    /// later.
    /// </summary>
    public void ShowEliminateTip(int rank, bool isKilled)
    {
        if (IsInvoking("HideEliminateTip"))
        {
            CancelInvoke("HideEliminateTip");
        }
        if(!eliminateTip.activeInHierarchy)
        {
            eliminateTip.SetActive(true);
        }
        if(eliminateTipCountLabel.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(eliminateTipCountLabel.gameObject.GetComponent<TweenAlpha>());
        }
        if(eliminateTipLabel.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(eliminateTipLabel.gameObject.GetComponent<TweenAlpha>());
        }
        SoundManager.instance.PlayElimination();
        eliminateTipCountLabel.text = "No." + rank;
        eliminateTipCountLabel.alpha = 1;
        if(isKilled)
        {
            eliminateTipLabel.text = "Breakout";
        }
        else
        {
            eliminateTipLabel.text = "Knockout";
        }
        eliminateTipLabel.alpha = 1;

        Invoke("HideEliminateTip", 1f);
    }

    /// <summary>
    /// Fades both labels to alpha 0 over 0.5 seconds. The tip object stays active, which is why the
    /// next show must remove the finished tweens.
    /// </summary>
    public void HideEliminateTip()
    {
        TweenAlpha.Begin(eliminateTipLabel.gameObject, 0.5f, 0);
        TweenAlpha.Begin(eliminateTipCountLabel.gameObject, 0.5f, 0);
    }
    /// <summary>
    /// Only lap-based modes track laps, and the tip fires only when the lap number actually
    /// changes.
    /// </summary>
    void UpdateLap()
    {
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Classic:
            case LevelType.Fence:
            case LevelType.Guide:
            case LevelType.CompetitionClassic:
            case LevelType.MultiplayerClassic:
            case LevelType.CompetitionFence:
                if (currentLap != GameData.selectedLevel.CurrentLap)
                {
                    currentLap = GameData.selectedLevel.CurrentLap;
                    lapLabel.text = GameData.selectedLevel.CurrentLap + string.Empty;
                    ShowLapTip();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// With 3 laps, lap 1 shows nothing because CurrentLap must exceed 1, and lap 3 gives lapsLeft
    /// 0 and shows "The last lap". A lap number above lapCount makes lapsLeft negative, so no tip
    /// appears.
    /// </summary>
    void ShowLapTip()
    {
        int lapsLeft = GameData.selectedLevel.lapCount - GameData.selectedLevel.CurrentLap;
        if (GameData.selectedLevel.CurrentLap > 1 && lapsLeft >= 0)
        {
            switch(lapsLeft)
            {
                case 0:
                    lapTipLabel.text = "The last lap";
                    break;
                default:
                    // lapsLeft counts laps after the current one, so the message adds one: with 3
                    // laps on lap 2 it reads "Having 2 LAPS".
                    lapTipLabel.text = "Having " + (lapsLeft + 1) + " LAPS";
                    break;
            }
           

            // The same restart sequence as the other tips: cancel the pending hide, make the label
            // visible, drop any fade tween, reset alpha and schedule a new hide.
            if (IsInvoking("HideLapTip"))
            {
                CancelInvoke("HideLapTip");
            }

            if (!lapTipLabel.gameObject.activeInHierarchy)
            {
                lapTipLabel.gameObject.SetActive(true);
            }
            if (lapTipLabel.gameObject.GetComponent<TweenAlpha>() != null)
            {
                Destroy(lapTipLabel.gameObject.GetComponent<TweenAlpha>());
            }
            lapTipLabel.alpha = 1;
            Invoke("HideLapTip", 1f);
        }
    }

    public void HideLapTip()
    {
        TweenAlpha.Begin(lapTipLabel.gameObject, 0.5f, 0);
    }
    /// <summary>
    /// The rank and player-count labels are rewritten only when the level's values differ from the
    /// cached ones.
    /// </summary>
    void UpateRank()
    {
        if (currentRank != GameData.selectedLevel.CurrentRank)
        {
            currentRank = GameData.selectedLevel.CurrentRank;
            rankLabel.text = GameData.selectedLevel.CurrentRank + string.Empty;
        }

        if (playerCount != GameData.selectedLevel.CurrentPlayerCount)
        {
            playerCount = GameData.selectedLevel.CurrentPlayerCount;
            rankInfoLabel.text = " / " + GameData.selectedLevel.CurrentPlayerCount + " POS";
        }
    }

    /// <summary>
    /// SetActive is called only when the button's state must actually change.
    /// </summary>
    void UpdateReset()
    {
        if (GameData.selectedLevel.isResetGame)
        {
            if (!resetButton.activeInHierarchy)
            {
                resetButton.SetActive(true);
            }
        }
        else
        {
            if (resetButton.activeInHierarchy)
            {
                resetButton.SetActive(false);
            }
        }
    }

    void UpdateNitrogen()
    {
        if (GameData.selectedLevel.CurrentNitrogenCount <= 100f)
        {
            // Each frame moves the bar 15 percent of the way toward the target, so it eases
            // instead of jumping: from 0 toward 0.8 the first frame gives 0.12. Crossing 100 snaps
            // the single bar to full, and from then on only the double bar eases.
            nitrogenSingleSlider.value = Mathf.Lerp(nitrogenSingleSlider.value, GameData.selectedLevel.CurrentNitrogenCount / 100f, 0.15f);

            nitrogenDoubleSlider.value = 0;
        }
        else
        {
            nitrogenSingleSlider.value = 1;

            nitrogenDoubleSlider.value = Mathf.Lerp(nitrogenDoubleSlider.value, (GameData.selectedLevel.CurrentNitrogenCount - 100f) / 100f, 0.15f);
        }
    }

    void UpdateSpeed()
    {
        // The speed text is refreshed only on every fifth frame.
        if (Time.frameCount % 5 == 0)
        {
            speedLabel.text = GameData.selectedLevel.CurrentSpeed + string.Empty;
        }
    }

    void UpdateWrongWay()
    {
        if (GameData.selectedLevel.isWrongWay)
        {
            if (!wrongWayTag.activeInHierarchy)
            {
                wrongWayTag.SetActive(true);
            }
        }
        else
        {
            if (wrongWayTag.activeInHierarchy)
            {
                wrongWayTag.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only the two multiplayer modes check the network; a true result makes Update skip all HUD
    /// refreshes for that frame.
    /// </summary>
    private bool CheckConnect()
    {
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.MultiplayerClassic:
            case LevelType.MultiplayerKnockout:
                if (!Interface.isNetworkConnected())
                {
                    DialogRootController.instance.ShowDialog(DialogType.NoConnection);
                    return true;
                }
                break;
        }
        return false;
    }

    public void ShowCollectRoller()
    {
        // The [00FFFF] and [-] tags are NGUI color markup that colors only the count. The other
        // ShowCollect methods follow the same pattern with their own counters.
        collectInfoLabel.text = "Barrel roll [00FFFF]x" + GameData.selectedLevel.RollerCount + "[-]";
        ShowCollectInfo();
    }

    public void ShowCollectSpiral()
    {
        collectInfoLabel.text = "Horizontal spiral [00FFFF]x" + GameData.selectedLevel.SpiralCount + "[-]";
        ShowCollectInfo();
    }

    public void ShowCollectKnocked()
    {
        collectInfoLabel.text = "KO [00FFFF]x" + GameData.selectedLevel.KnockedCount + "[-]";
        ShowCollectInfo();
    }

    public void ShowCollectDamage()
    {
        collectInfoLabel.text = "Damage [00FFFF]x" + GameData.selectedLevel.DamageCount + "[-]";
        ShowCollectInfo();
    }

    public void ShowCollectGetCoin()
    {
        collectInfoLabel.text = "Coin [00FFFF]x" + GameData.selectedLevel.GetCoinCount + "[-]";
        ShowCollectInfo();
    }

    /// <summary>
    /// Assumes a TweenPosition component on the label object; without it GetComponent returns null
    /// and the call throws. The label slides in again from its start position and fades out 1.5
    /// seconds after the latest call.
    /// </summary>
    public void ShowCollectInfo()
    {
        if (IsInvoking("HideCollectInfo"))
        {
            CancelInvoke("HideCollectInfo");
        }

        if (collectInfoLabel.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(collectInfoLabel.gameObject.GetComponent<TweenAlpha>());
        }

        collectInfoLabel.gameObject.SetActive(true);
        collectInfoLabel.alpha = 1;

        collectInfoLabel.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        collectInfoLabel.gameObject.GetComponent<TweenPosition>().PlayForward();

        Invoke("HideCollectInfo", 1.5f);
    }

    public void HideCollectInfo()
    {
        TweenAlpha.Begin(collectInfoLabel.gameObject, 0.5f, 0);
    }

    /// <summary>
    /// Uses the same restart-and-fade pattern as the lap tip, with a one-second delay.
    /// </summary>
    public void ShowErrorWayTip()
    {
        if (IsInvoking("HideErrorWayTip"))
        {
            CancelInvoke("HideErrorWayTip");
        }

        if (!errorWayLabel.gameObject.activeInHierarchy)
        {
            errorWayLabel.gameObject.SetActive(true);
        }
        if (errorWayLabel.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(errorWayLabel.gameObject.GetComponent<TweenAlpha>());
        }
        errorWayLabel.alpha = 1;
        Invoke("HideErrorWayTip", 1f);
    }

    public void HideErrorWayTip()
    {
        TweenAlpha.Begin(errorWayLabel.gameObject, 0.5f, 0);
    }

    /// <summary>
    /// Unlike the other tips, the warning tip is switched on and off directly, with no timer or
    /// fade.
    /// </summary>
    public void ShowWarningTip(bool isShow)
    {
        warningTip.SetActive(isShow);
    }
}
