using UnityEngine;
using UI;
using static Scene;

// The store, purchases, gift packs and ads.
public static partial class Scenes
{
    static void BuildStore(MenuRootController menuRoot)
    {
        GameObject store = MenuOf(MenuType.STORE, TopBar());
        StoreBoardController board = store.AddComponent<StoreBoardController>();
        board.toggles = new UIToggle[3];
        string[] tabs = { "DiamondTab", "GoldTab", "SpreeTab" };
        for (int i = 0; i < 3; i++)
        {
            board.toggles[i] = Add<UIToggle>(store, tabs[i]);
        }
        menuRoot.storeController = board;
        DiamondBuyQueue queue = Fill<DiamondBuyQueue>(ui, "DiamondBuyQueue");
        queue.seasonController = ui.GetComponentInChildren<SeasonShowController>(true);
        menuRoot.buyQueue = queue;
        // What the garage's purchases open; plain until the store's own dialogs are built here.
        DialogOf(DialogType.BuySuccess);
        DialogOf(DialogType.GoldDeficiency);
        DialogOf(DialogType.DiamondDeficiency);
    }
}
