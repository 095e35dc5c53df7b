using UnityEngine;
using UI;
using static Scene;

// Lottery, events centre and notices.
public static partial class Scenes
{
    static void BuildEvents(MenuRootController menuRoot)
    {
        menuRoot.eventReward = Fill<EventRewardDialog>(ui, "EventRewardDialog");
        // The lottery page with its gold and diamond tabs; a lottery weapon's card opens its diamond tab.
        GameObject lottery = MenuOf(MenuType.LOTTERY, TopBar());
        LotteryBoardController board = lottery.AddComponent<LotteryBoardController>();
        board.toggles = new[] { Add<UIToggle>(lottery, "GoldTab"), Add<UIToggle>(lottery, "DiamondTab") };
        menuRoot.weaponController.lotteryController = board;
    }
}
