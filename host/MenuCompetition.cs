/*
 * Builds the competition and multiplayer menus and dialogs, plus their entry buttons on MAIN's
 * first menu item. It looks up components made by other builds: PlayExeMessage and the garage's
 * MotorShowController. It uses GetComponentInChildren with includeInactive true, so those objects
 * must already exist under ui. Many boards are passed to Fill first, and fields such as Grid,
 * goTips, NoReward or PlayerBG are read only after that; the remaining fields are set by hand. The
 * result boards share the DoubleGold helper, and the competition and multiplayer levels both come
 * from RaceLevel.
 */
using UnityEngine;
using UI;
using static Scene;

// Competitions (hall, details, ranking list, end board, rewards, prize form) and multiplayer (lobby, matching,
// rank list, record board), with their buttons on MAIN.
public static partial class Scenes
{
    static void BuildCompetition(MenuRootController menuRoot)
    {
        // CompetitionController, which holds the server's lists, is made with the store (exchange codes use it too).
        Add<MuiltyplayerController>(ui, "MuiltyplayerController");
        // Found even while its object is inactive. The end board's back button calls its BackMain.
        PlayExeMessage play = ui.GetComponentInChildren<PlayExeMessage>(true);
        // The first item of the MAIN menu is where the entry buttons of this build are placed.
        GameObject main = menus.Find(m => m.type == MenuType.MAIN).menuItems[0];
        CompetitionButton compButton = Button<CompetitionButton>(main);
        // Moves the new-competition count label under the Number object. SetParent with false
        // keeps the label's local position rather than its world position.
        compButton.newCompNumLabel.transform.SetParent(compButton.Number.transform, false);
        Button<MuityplayerButton>(main);
        GameObject top = TopBar();

        GameObject hallMenu = MenuOf(MenuType.COMPETITIONSUMMARY, top);
        // Grid and goTips are read only after Fill, and nothing shown here assigns them.
        CompetitionSummaryController hall = Fill<CompetitionSummaryController>(hallMenu, "CompetitionHall");
        hall.Grid.AddComponent<UIBetterGrid>();
        Label(hall.goTips, "TipsLabel", "Race the open competitions; prizes go to the best times when they end.");
        hall.compLevel = RaceLevel(hallMenu, "CompetitionLevel");
        Button<ExchangeCompetitionRewardButton>(hallMenu);

        GameObject details = MenuOf(MenuType.COMPETITIONDETAILS, top);
        Fill<CompetitionDetailsController>(details, "CompetitionDetails");
        StartCompetitionButton start = Button<StartCompetitionButton>(details);
        start.rootController = menuRoot;
        SelectCompButton select = Button<SelectCompButton>(details);
        select.rootController = menuRoot;
        // Either way to the garage, it shows only the bikes the competition allows.
        MotorShowController motors = ui.GetComponentInChildren<MotorShowController>(true);
        // onClick is a list, so these delegates are appended after any handlers the button already
        // has.
        start.GetComponent<UIButton>().onClick.Add(new EventDelegate(motors, "updateShowMotors"));
        select.GetComponent<UIButton>().onClick.Add(new EventDelegate(motors, "updateShowMotors"));
        Button<ShowCompetitionListButton>(details);

        GameObject list = MenuOf(MenuType.COMPETITIONLIST, top);
        RankCompShow rows = Fill<RankCompShow>(list, "RankCompShow");
        // The player's own row is a child of the rank list and is kept apart from the other rows
        // in selfItem.
        rows.selfItem = Fill<RankCompItemShow>(rows.gameObject, "Self");
        Fill<CompetitionListController>(list, "CompetitionList").rankShow = rows;

        // The end board has no top bar, since MenuOf gets only the menu type.
        GameObject endComp = MenuOf(MenuType.END_COMP);
        EndCompInfo end = Add<EndCompInfo>(endComp, "EndCompInfo");
        // There are two layouts: Classic with a rank sprite and a time, and Fence with current and
        // best times. Both have a child named Time, told apart by their parents.
        end.goClassic = Obj("Classic", end.gameObject);
        end.sprRank = Add<UISprite>(end.goClassic, "Rank");
        end.labClassicTIme = Label(end.goClassic, "Time");
        end.goFence = Obj("Fence", end.gameObject);
        end.labFenceCurrentTime = Label(end.goFence, "Time");
        end.labFenceBestTime = Label(end.goFence, "BestTime");
        end.coinCountLabel = Label(end.gameObject, "Coins");
        end.lights = new[] { Obj("Light0", end.gameObject), Obj("Light1", end.gameObject) };
        end.backButton = Tap(end.gameObject, "BackMainButton", play, "BackMain");
        end.restartButton = Obj("RestartButton", end.gameObject);
        // RestartButton gets a UIButton on the same object, stored in its btnButton.
        end.restartButton.AddComponent<RestartButton>().btnButton = end.restartButton.AddComponent<UIButton>();
        end.goReceiveDouble = DoubleGold(end.gameObject);
        // Here Fill runs after the hand-set fields, while on the menus above it runs first.
        Fill(end);

        Tip(DialogType.NoneOfComp, "No competition is open now");
        GameObject reward = DialogOf(DialogType.GetReward);
        GetRewardDialog got = Fill<GetRewardDialog>(reward, "GetRewardDialog");
        got.grid.AddComponent<UIBetterGrid>();
        // The claim button also closes the dialog, through CloseDialog on the dialog root appended
        // to its onClick.
        Button<GetRewardButton>(reward).GetComponent<UIButton>().onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));

        GameObject prize = DialogOf(DialogType.ExchangeCompetitionReward);
        GameObject ok = Obj("ExchangeRewardInputOKButton", prize);
        ok.AddComponent<UIButton>();
        // The OK button carries both the UIButton and the form component that holds the four input
        // fields and the tip label.
        ExchangeRewardInputOKButton form = ok.AddComponent<ExchangeRewardInputOKButton>();
        form.inpNickName = Input(prize, "NickName");
        // A BoxCollider is added on the nickname input and kept in colNickName.
        form.colNickName = form.inpNickName.gameObject.AddComponent<BoxCollider>();
        form.inpTelNum = Input(prize, "TelNum");
        form.inpQQ = Input(prize, "QQ");
        form.inpAddress = Input(prize, "Address");
        form.labTipInfo = Label(prize, "TipInfo");
        Obj("ExchangeRewardCloseButton", prize).AddComponent<UIButton>().onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));

        GameObject lobby = MenuOf(MenuType.MUILTY_PLAYER, top);
        MuiltyplayerBoard board = Fill<MuiltyplayerBoard>(lobby, "MuiltyplayerBoard");
        Label(board.goTips, "TipsLabel", "Race seven riders online; every place wins a prize.");
        board.levelData = RaceLevel(lobby, "MultiplayerLevel");
        // One component type serves both modes, and the type field alone picks classic or
        // knockout.
        Button<MultiplayerModeButton>(lobby, "ClassicModeButton").type = LevelType.MultiplayerClassic;
        Button<MultiplayerModeButton>(lobby, "KnockoutModeButton").type = LevelType.MultiplayerKnockout;
        Button<NormalModeButton>(lobby);
        Button<MuityplayChangeMotor>(lobby);

        GameObject match = MenuOf(MenuType.MATCH_PALYER, top);
        MatchMuityplayerController matcher = Add<MatchMuityplayerController>(match, "MatchMuityplayer");
        matcher.btnChangeRoom = Button<ChangeRoomButton>(match).GetComponent<UIButton>();
        // Eight seats, one for each of the eight riders RaceLevel gives the level. Each seat has a
        // Matching half and a Ready half with picture, nickname and level.
        matcher.loadingUserInfo = new LoadingUserInfo[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject seat = Obj("Seat" + i, match);
            LoadingUserInfo info = matcher.loadingUserInfo[i] = new LoadingUserInfo();
            info.Matching = Obj("Matching", seat);
            Label(info.Matching, "MatchingLabel", "Matching...");
            info.Ready = Obj("Ready", seat);
            info.Picture = Add<UISprite>(info.Ready, "Picture");
            info.Nickname = Label(info.Ready, "Nickname");
            info.Level = Label(info.Ready, "Level");
            info.sprBG = Add<UISprite>(seat, "BG");
        }
        Fill(matcher);

        GameObject rank = MenuOf(MenuType.MUITYPLAY_RANK);
        // Rows run from 1 to 8, so Rank holds the place itself, not an array index.
        for (int i = 1; i <= 8; i++)
        {
            MuityplayRankItem row = Add<MuityplayRankItem>(rank, "Rank" + i);
            row.Rank = i;
            // PlayerBG is used only after Fill(row), and nothing shown here assigns it. The "You"
            // marker is then hidden, so every row starts without it.
            Fill(row);
            Label(row.PlayerBG, "YouLabel", "You");
            row.PlayerBG.SetActive(false);
        }
        Button<EnterMuityplayRecordButton>(rank);

        GameObject record = MenuOf(MenuType.MUITYPLAY_RECORD);
        MuityplayRecordBoardController result = Add<MuityplayRecordBoardController>(record, "MuityplayRecordBoard");
        // DoubleGold is attached before Fill. Grid, NoReward and LevelUp are read only after Fill.
        result.goReceiveDouble = DoubleGold(result.gameObject);
        Fill(result);
        result.Grid.AddComponent<UIBetterGrid>();
        Label(result.NoReward, "NoRewardLabel", "No reward for this place");
        Label(result.LevelUp, "LevelUpLabel", "Level up!");
        Button<QuitMuityplayButton>(record);
        // Changing the bike and starting the next race are handled by the record board's own
        // methods.
        Tap(record, "ChangeMotorButton", result, "ChangeMotor");
        Tap(record, "NextButton", result, "StartNext");
    }

    /// <summary> The level a competition or a match is raced on; the scripts fill its track, type and rivals. </summary>
    static LevelData RaceLevel(GameObject parent, string name)
    {
        LevelData level = Add<LevelData>(parent, name);
        // Update is off. Positions, tasks and rivals start as zero-length arrays, not null, and
        // all three playerCount entries are 8.
        level.isNeedUpdate = false;
        level.playerCount = new[] { 8, 8, 8 };
        level.positionTimes = new float[0];
        level.tasks = new LevelTask[0];
        level.aiInfos = new LevelAIInfo[0];
        return level;
    }

    /// <summary> The double-gold offer of a result board: its button shows only when a video is ready. </summary>
    static GameObject DoubleGold(GameObject parent)
    {
        GameObject go = Obj("ReceiveDouble", parent);
        // The ShowVideosButton sits on the ReceiveDouble parent. Its clickable DoubleGoldButton
        // child is kept in goVideosBtn and calls ShowVideos.
        ShowVideosButton videos = go.AddComponent<ShowVideosButton>();
        videos.goVideosBtn = Tap(go, "DoubleGoldButton", videos, "ShowVideos");
        return go;
    }
}
