/*
 * Builds the lottery board, the events-centre dialog and the notice dialog, with their three entry
 * buttons on MAIN. The lottery's tab controller is handed to menuRoot.weaponController, so
 * BuildWeapons must have set that field before this runs. Prize tables are built as LotteryData
 * arrays by Prize. Draw turns each table into buttons, each carrying its pool, cost and draw count
 * and calling StartLottery. The event reward popup is kept on menuRoot.
 */
using UnityEngine;
using UI;
using static Scene;

// Lottery, events centre and notices.
public static partial class Scenes
{
    static void BuildEvents(MenuRootController menuRoot)
    {
        GameObject main = menus.Find(m => m.type == MenuType.MAIN).menuItems[0];
        LotteryButton lottery = Button<LotteryButton>(main);
        // RedPoint and goHot are plain labels whose GameObjects are kept, so they can be shown or
        // hidden as objects.
        lottery.RedPoint = Label(lottery.gameObject, "RedPoint", "!").gameObject;
        lottery.goHot = Label(lottery.gameObject, "Hot", "Hot").gameObject;
        lottery.goBuyTips = Obj("BuyTips", lottery.gameObject, false);
        lottery.labTipTop = Label(lottery.goBuyTips, "TipTop");
        lottery.labTipBottom = Label(lottery.goBuyTips, "TipBottom");
        EventCenterButton events = Button<EventCenterButton>(main);
        events.goNumber = Obj("Number", events.gameObject, false);
        events.labNumber = Label(events.goNumber, "EventCount");
        events.goNeedReceiveTag = Label(events.gameObject, "NeedReceive", "Get!").gameObject;
        // The need-receive tag is made and then hidden at once, so the button starts without it.
        events.goNeedReceiveTag.SetActive(false);
        ShowNoticeInfoButton notices = Button<ShowNoticeInfoButton>(main);
        notices.Number = Obj("Number", notices.gameObject, false);
        notices.NewNoticeInfoNum = Label(notices.Number, "NoticeCount");

        // The lottery: a gold and a diamond pool, each with a free draw (shown when due) and two paid ones.
        GameObject board = MenuOf(MenuType.LOTTERY, TopBar());
        LotteryController controller = board.AddComponent<LotteryController>();
        // A lottery weapon's card opens the diamond tab.
        LotteryBoardController tabs = board.AddComponent<LotteryBoardController>();
        // Tab order is gold then diamond, so index 1 is the diamond tab.
        tabs.toggles = new[] { Add<UIToggle>(board, "GoldTab"), Add<UIToggle>(board, "DiamondTab") };
        // Reads menuRoot.weaponController, which BuildWeapons sets. If it is still null this line
        // throws.
        menuRoot.weaponController.lotteryController = tabs;
        controller.awardShow = Add<LotteryAwardShowController>(board, "AwardShow", false);
        // Five award slots, as many as the largest draw count any button asks for (the five-draw
        // buttons).
        controller.awardShow.sprAwards = new UISprite[5];
        controller.awardShow.labAwards = new UILabel[5];
        for (int i = 0; i < 5; i++)
        {
            controller.awardShow.sprAwards[i] = Add<UISprite>(controller.awardShow.gameObject, "Award" + i);
            controller.awardShow.labAwards[i] = Label(controller.awardShow.sprAwards[i].gameObject, "AwardLabel");
        }
        Tap(controller.awardShow.gameObject, "AwardShowOKButton", controller.awardShow, "Close");
        // Gold weights 30, 20 and five 10s sum to 100. Coins give 200 at weight 60, 500 at 30 or
        // 1000 at 10.
        LotteryData[] gold =
        {
            Prize(LotteryAwardType.Coin, 30, 200, 60, 500, 30, 1000, 10), Prize(LotteryAwardType.Missile, 20, 1, 70, 2, 30),
            Prize(LotteryAwardType.StartSprint, 10, 1, 1), Prize(LotteryAwardType.Reserve_Doubled, 10, 1, 1),
            Prize(LotteryAwardType.Shield, 10, 1, 1), Prize(LotteryAwardType.RevivalSprint, 10, 1, 1),
            Prize(LotteryAwardType.AddNitrogen, 10, 1, 70, 2, 30)
        };
        // The bike prize has weight 5 and no level pairs, so its lotteryLevelData is an empty
        // array.
        LotteryData motor = Prize(LotteryAwardType.Motor, 5);
        motor.motorLotteryData = new MotorLotteryData[15];
        for (int i = 0; i < 15; i++)
        {
            // Bike i carries weight 15 - i: bike 0 has 15 and bike 14 has 1, a total of 120.
            motor.motorLotteryData[i] = new MotorLotteryData { probabilities = 15 - i };
        }
        // With the bike entry, the diamond weights total 95.
        LotteryData[] diamond =
        {
            Prize(LotteryAwardType.Diamond, 15, 5, 60, 10, 30, 30, 10), Prize(LotteryAwardType.Coin, 20, 1000, 60, 3000, 40),
            Prize(LotteryAwardType.Missile, 15, 3, 70, 5, 30), Prize(LotteryAwardType.Performance, 10, 1, 70, 2, 30),
            Prize(LotteryAwardType.Weapon_Cactus, 10, 1, 1), Prize(LotteryAwardType.Weapon_Chain, 10, 1, 1),
            Prize(LotteryAwardType.Weapon_Bat, 10, 1, 1), motor
        };
        // Cost 0 marks the two free draws. Only their objects are kept on the controller; the paid
        // buttons are not kept.
        controller.goGoldFree = Draw(board, controller, "FreeGoldLotteryButton", gold, Cost(CostType.Gold, 0), 1);
        Draw(board, controller, "GoldLotteryButton", gold, Cost(CostType.Gold, 500), 1);
        // Five gold draws cost 2000 against 500 for one. Five diamond draws cost 120 against 30
        // for one.
        Draw(board, controller, "GoldLottery5Button", gold, Cost(CostType.Gold, 2000), 5);
        controller.goDiamondFree = Draw(board, controller, "FreeDiamondLotteryButton", diamond, Cost(CostType.Diamond, 0), 1);
        Draw(board, controller, "DiamondLotteryButton", diamond, Cost(CostType.Diamond, 30), 1);
        Draw(board, controller, "DiamondLottery5Button", diamond, Cost(CostType.Diamond, 120), 5);

        // The events centre: titles and goals come from the prefabs; the claimed award shows on top.
        GameObject center = DialogOf(DialogType.EventCenter);
        EventCenterDialog dialog = center.AddComponent<EventCenterDialog>();
        // Each grid is kept twice: as the UIBetterGrid and as its GameObject.
        dialog.grdTitle = Add<UIBetterGrid>(center, "TitleGrid");
        dialog.goTitleGrid = dialog.grdTitle.gameObject;
        dialog.grdItem = Add<UIBetterGrid>(center, "ItemGrid");
        dialog.goItemGrid = dialog.grdItem.gameObject;
        dialog.labTime = Label(center, "EventTime");
        dialog.labDesc = Label(center, "EventDesc");
        Fill(dialog);
        Obj("EventCenterCloseButton", center).AddComponent<UIButton>().onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));
        // The reward popup is a child of the events-centre dialog and closes with its own Close.
        // It is also kept on menuRoot.eventReward.
        EventRewardDialog reward = Add<EventRewardDialog>(center, "EventRewardDialog", false);
        reward.labReward = Label(reward.gameObject, "RewardLabel");
        Tap(reward.gameObject, "EventRewardOKButton", reward, "Close");
        menuRoot.eventReward = reward;

        GameObject notice = DialogOf(DialogType.NoticeInfo);
        NoticeInfoDialogController info = notice.AddComponent<NoticeInfoDialogController>();
        info.grdTitle = Add<UIBetterGrid>(notice, "TitleGrid");
        info.TitleGrid = info.grdTitle.gameObject;
        info.labContent = Label(notice, "NoticeContent");
        Fill(info);
        // Notices close through their own CloseNoticeInfoButton, while the events centre uses the
        // dialog root's CloseDialog.
        Button<CloseNoticeInfoButton>(notice);

        Tip(DialogType.NoneOfEventInfo, "No events are running now");
        Tip(DialogType.NoneOfNoticeInfo, "There are no notices");
    }

    /// <summary> A prize and its weight, then pairs of (count given, weight) for its levels. </summary>
    static LotteryData Prize(LotteryAwardType type, int weight, params int[] levels)
    {
        // For example, Prize(Missile, 20, 1, 70, 2, 30) gives weight 20 and two levels: 1 at
        // weight 70 and 2 at weight 30. levels.Length / 2 sizes the array.
        LotteryData data = new LotteryData { type = type, probabilities = weight, lotteryLevelData = new LotteryLevelData[levels.Length / 2] };
        for (int i = 0; i < levels.Length; i += 2)
        {
            // Walks the arguments two at a time; i / 2 is the pair's slot in the array.
            data.lotteryLevelData[i / 2] = new LotteryLevelData { lotteryLevelCount = levels[i], probabilities = levels[i + 1] };
        }
        return data;
    }

    static GameObject Draw(GameObject board, LotteryController controller, string name, LotteryData[] pool, CostInfo cost, int count)
    {
        GameObject go = Obj(name, board);
        LotteryStartButton draw = go.AddComponent<LotteryStartButton>();
        draw.lotteryController = controller;
        // Every button of a pool gets the same array instance. The free, single and five-draw
        // buttons of one pool therefore share one LotteryData[] and its entries.
        draw.lotteryDatas = pool;
        draw.lotteryCostInfo = cost;
        draw.lotteryCount = count;
        draw.costLabel = Label(go, "Cost");
        // Only this UIButton starts a draw. The returned object lets callers keep the free-draw
        // buttons.
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(draw, "StartLottery"));
        return go;
    }
}
