/*
 * Builds the store menu and every dialog that buying leads to, and wires their buttons to the
 * controllers that handle them. BuildStore creates the diamond pack data first, because the
 * diamond page makes one button per pack. The gold buttons made for the gold page are then handed
 * to the gold-shortfall dialog, so both work from the same packs. The DiamondBuyQueue is tied to
 * the confirm and success dialogs, whose OK buttons call into it as well as closing. Diamonds,
 * Gold and Containers are small helpers that each build one pack record, one gold button or the
 * four item slots of a pack dialog.
 */
using UnityEngine;
using UI;
using static Scene;

// The store, purchases, gift packs and ads.
public static partial class Scenes
{
    /// <summary>
    /// Takes the menu root only to store the store board and the purchase queue on it; everything
    /// else hangs off the shared ui object or off dialogs looked up by type.
    /// </summary>
    static void BuildStore(MenuRootController menuRoot)
    {
        DialogRootController dialogRoot = dialogRootOf();
        DynamicDiamondController diamonds = Add<DynamicDiamondController>(ui, "DynamicDiamondController");
        // Five packs. For example, Diamonds(2, 120, 6, false) makes pack 2 with 120 diamonds for 6
        // yuan, cost tag "D2", not hot. Only pack 4 is marked hot.
        diamonds.bigDiamond = new[] { Diamonds(1, 20, 1, false), Diamonds(2, 120, 6, false), Diamonds(3, 220, 10, false), Diamonds(4, 420, 18, true), Diamonds(5, 720, 30, false) };
        // The small list stays empty, so the five big packs are the only diamond packs defined
        // here.
        diamonds.smallDiamond = new DynamicDiamondData[0];
        // Exchange codes keep their rewards on the competition controller.
        Add<CompetitionController>(ui, "CompetitionController");

        GameObject store = MenuOf(MenuType.STORE, TopBar());
        StoreBoardController board = store.AddComponent<StoreBoardController>();
        board.toggles = new UIToggle[3];
        string[] tabs = { "DiamondTab", "GoldTab", "SpreeTab" };
        // The board holds exactly three toggles, and index i of board.toggles is tab name i.
        for (int i = 0; i < 3; i++)
        {
            board.toggles[i] = Add<UIToggle>(store, tabs[i]);
        }
        menuRoot.storeController = board;
        GameObject diamondPage = Obj("DiamondPage", store);
        // One buy button per big pack, named from its id (BuyDiamond1 to BuyDiamond5). Every
        // button gets a Hot label, whether or not its pack is hot.
        foreach (DynamicDiamondData pack in diamonds.bigDiamond)
        {
            BuyDiamondButton buy = Button<BuyDiamondButton>(diamondPage, "BuyDiamond" + pack.diamondId);
            buy.diamondId = pack.diamondId;
            buy.hotTag = Label(buy.gameObject, "Hot", "Hot").gameObject;
        }
        GameObject goldPage = Obj("GoldPage", store);
        // Each pair is diamonds paid and gold bonus: Gold(goldPage, 50, 400) costs 50 diamonds and
        // adds 400 gold, while the first pack has no bonus. The same array is given to the
        // gold-shortfall dialog below.
        BuyGoldButton[] golds = { Gold(goldPage, 10, 0), Gold(goldPage, 50, 400), Gold(goldPage, 100, 1600), Gold(goldPage, 300, 7200) };
        GenerateDynamicSpreeItem spreeList = Add<GenerateDynamicSpreeItem>(Obj("SpreePage", store), "SpreeList");
        spreeList.goGrid = Add<UIGrid>(spreeList.gameObject, "Grid");

        // Purchase answers; after a top-up, BuySuccess offers the purchase that was short of diamonds.
        DiamondBuyQueue queue = Add<DiamondBuyQueue>(ui, "DiamondBuyQueue");
        // The search includes inactive children, so the season show controller is found even while
        // hidden.
        queue.seasonController = ui.GetComponentInChildren<SeasonShowController>(true);
        menuRoot.buyQueue = queue;
        Label(DialogOf(DialogType.BuyWait), "BuyWaitLabel", "Waiting for payment...");
        GameObject success = DialogOf(DialogType.BuySuccess);
        Label(success, "BuySuccessLabel", "Purchase successful!");
        // A second delegate goes onto the same onClick, so one tap both closes the dialog and lets
        // the queue continue with ExecuteNext.
        Tap(success, "BuySuccessOKButton", dialogRoot, "CloseDialog").GetComponent<UIButton>().onClick.Add(new EventDelegate(queue, "ExecuteNext"));
        GameObject fail = DialogOf(DialogType.BuyFail);
        Label(fail, "BuyFailLabel", "Purchase failed!");
        Tap(fail, "BuyFailOKButton", dialogRoot, "CloseDialog");
        GameObject confirm = DialogOf(DialogType.Confirm);
        // The queue keeps the confirm dialog's two labels. OK closes the dialog and runs
        // DoDiamondBuy; Cancel only closes it.
        queue.infoLabel = Label(confirm, "ConfirmInfo");
        queue.countLabel = Label(confirm, "ConfirmCount");
        Tap(confirm, "ConfirmOKButton", dialogRoot, "CloseDialog").GetComponent<UIButton>().onClick.Add(new EventDelegate(queue, "DoDiamondBuy"));
        Tap(confirm, "ConfirmCancelButton", dialogRoot, "CloseDialog");

        // Shortfalls.
        GameObject goldShort = DialogOf(DialogType.GoldDeficiency);
        GoldDeficiencyDialog gold = Fill<GoldDeficiencyDialog>(goldShort, "GoldDeficiency");
        // Hands over the gold page's own buttons, so the dialog's BuyGold works from the same four
        // packs.
        gold.BuyGoldInfos = golds;
        Tap(goldShort, "GoldDeficiencyBuyButton", dialogRoot, "CloseDialog").GetComponent<UIButton>().onClick.Add(new EventDelegate(gold, "BuyGold"));
        Tap(goldShort, "GoldDeficiencyCloseButton", dialogRoot, "CloseDialog");
        GameObject diamondShort = DialogOf(DialogType.DiamondDeficiency);
        DiamondDeficiencyDialog diamond = Fill<DiamondDeficiencyDialog>(diamondShort, "DiamondDeficiency");
        // Unlike the gold dialog, the diamond and prop buy buttons are bound only to their
        // dialog's method, with no CloseDialog on the same tap.
        Tap(diamondShort, "DiamondDeficiencyBuyButton", diamond, "BuyDiamond");
        Tap(diamondShort, "DiamondLeftButton", diamond, "Left");
        Tap(diamondShort, "DiamondRightButton", diamond, "Right");
        Tap(diamondShort, "DiamondDeficiencyCloseButton", dialogRoot, "CloseDialog");
        // Registers a single prop entry. The prop-shortfall dialog below is wired the same way as
        // the diamond one.
        Add<DynamicPropController>(ui, "DynamicPropController").propDatas = new[] { new DynamicPropData { propId = 7, backCount = 1 } };
        GameObject propShort = DialogOf(DialogType.PropDeficiency);
        DynamicPropDialog prop = Fill<DynamicPropDialog>(propShort, "PropDeficiency");
        Tap(propShort, "PropDeficiencyBuyButton", prop, "BuyProp");
        Tap(propShort, "PropLeftButton", prop, "Left");
        Tap(propShort, "PropRightButton", prop, "Right");
        Tap(propShort, "PropDeficiencyCloseButton", dialogRoot, "CloseDialog");
        GameObject soon = DialogOf(DialogType.DiamondPromoComingSoon);
        Label(soon, "ComingSoonLabel", "Coming soon!");
        Tap(soon, "ComingSoonOKButton", dialogRoot, "CloseDialog");

        // Gift packs: two looks of the pack dialog (the server's DynamicSpreeShowType picks one).
        GameObject spree = DialogOf(DialogType.DynamicSpree);
        DynamicSpreeShowTypeCtr looks = spree.AddComponent<DynamicSpreeShowTypeCtr>();
        looks.dialogs = new GameObject[2];
        // Builds two looks, each with its own DynamicSpreeDialog, motor and season info, four item
        // slots and buy button. looks.dialogs[i] is look i.
        for (int i = 0; i < 2; i++)
        {
            looks.dialogs[i] = Obj("SpreeLook" + i, spree, false);
            DynamicSpreeDialog pack = Add<DynamicSpreeDialog>(looks.dialogs[i], "DynamicSpree");
            pack.goMotorInfo = Obj("MotorInfo", pack.gameObject);
            pack.labMotorName = Label(pack.goMotorInfo, "MotorName");
            pack.goSeasionInfo = Obj("SeasonInfo", pack.gameObject);
            pack.labSeasonTip = Label(pack.goSeasionInfo, "SeasonTip");
            pack.containers = Containers(pack.gameObject);
            Fill(pack);
            Tap(looks.dialogs[i], "SpreeBuyButton", pack, "TryToBuySpree");
        }
        Tap(spree, "SpreeCloseButton", dialogRoot, "CloseDialog");
        // The success dialog reuses Containers, so it has the same four item slots as a pack look.
        SpreeSuccessDialog got = Add<SpreeSuccessDialog>(DialogOf(DialogType.SpreeSuccess), "SpreeSuccess");
        got.tips = Obj("Tips", got.gameObject);
        got.tipsLabel = Label(got.tips, "TipsLabel");
        got.containers = Containers(got.gameObject);
        Fill(got);
        Tap(got.gameObject, "SpreeSuccessOKButton", dialogRoot, "CloseDialog");
        GameObject big = DialogOf(DialogType.BigSpree);
        Label(big, "BigSpreeLabel", "Big gift pack");
        Tap(big, "BigSpreeCloseButton", dialogRoot, "CloseDialog");

        // Ads: the popup ad dialog and the free diamonds for a video on MAIN.
        PopupAdsDialog ads = Add<PopupAdsDialog>(DialogOf(DialogType.PopAds), "PopupAds");
        ads.goLoading = Label(ads.gameObject, "Loading", "Loading...").gameObject;
        ads.texAd = Add<UITexture>(ads.gameObject, "AdImage");
        // The ad image gets its own UIButton and PopupAdsButton, so a tap on the picture is
        // handled apart from the close button. The close button moves on with ShowNextAd instead
        // of closing.
        ads.texAd.gameObject.AddComponent<UIButton>();
        Fill(ads.texAd.gameObject.AddComponent<PopupAdsButton>());
        Tap(ads.gameObject, "PopAdsCloseButton", ads, "ShowNextAd");
        // The free-diamond button already exists under ui and is found even if inactive. freeCount
        // is set to 5, and a tap runs ShowVideos.
        GetFreeDiamondButton free = ui.GetComponentInChildren<GetFreeDiamondButton>(true);
        free.freeCount = 5;
        free.btnGet.onClick.Add(new EventDelegate(free, "ShowVideos"));

        // Exchange codes.
        GameObject exchange = DialogOf(DialogType.ExchangeInput);
        // The OK button keeps the code input and the error label as its own fields.
        ExchangeInputOKButton exchangeOK = Obj("ExchangeInputOKButton", exchange).AddComponent<ExchangeInputOKButton>();
        exchangeOK.gameObject.AddComponent<UIButton>();
        exchangeOK.exchangeCode = Input(exchange, "ExchangeCode");
        exchangeOK.labError = Label(exchange, "ExchangeError");
        Tap(exchange, "ExchangeCancelButton", dialogRoot, "CloseDialog");
        // The reward dialog gets a grid and a scroll bar for its entries; its OK button only
        // closes it.
        ExchangeRewardDialog rewards = Add<ExchangeRewardDialog>(DialogOf(DialogType.ExchangeReward), "ExchangeRewards");
        rewards.grid = Add<UIBetterGrid>(rewards.gameObject, "Grid").gameObject;
        rewards.barScorll = Add<UIProgressBar>(rewards.gameObject, "ScrollBar");
        Tap(rewards.gameObject, "ExchangeRewardOKButton", dialogRoot, "CloseDialog");
    }

    /// <summary>
    /// Builds one pack record. The cost is in yuan and carries the tag "D" followed by the pack id.
    /// </summary>
    static DynamicDiamondData Diamonds(int id, int count, int yuan, bool hot)
    {
        return new DynamicDiamondData { diamondId = id, count = count, costInfo = Cost(CostType.Yuan, yuan, "D" + id), isHot = hot };
    }

    /// <summary> A gold pack: diamonds paid, gold given on top (none if 0); a tap runs BuyGold. </summary>
    static BuyGoldButton Gold(GameObject page, int diamonds, int bonus)
    {
        BuyGoldButton button = Button<BuyGoldButton>(page, "BuyGold" + diamonds);
        button.payCost = Cost(CostType.Diamond, diamonds);
        // Gold(goldPage, 100, 1600) gives a Gold handsel of 1600. With a bonus of 0 the type is
        // None rather than a Gold cost of zero.
        button.handselCost = Cost(bonus > 0 ? CostType.Gold : CostType.None, bonus);
        button.GetComponent<UIButton>().onClick.Add(new EventDelegate(button, "BuyGold"));
        return button;
    }

    /// <summary>
    /// Always makes four slots, Item0 to Item3, each with a sprite for the icon and a Count label.
    /// Every call returns a new array.
    /// </summary>
    static DynamicSpreeContainer[] Containers(GameObject parent)
    {
        DynamicSpreeContainer[] boxes = new DynamicSpreeContainer[4];
        for (int i = 0; i < boxes.Length; i++)
        {
            GameObject box = Obj("Item" + i, parent);
            boxes[i] = new DynamicSpreeContainer { sprIcon = box.AddComponent<UISprite>(), labCount = Label(box, "Count") };
        }
        return boxes;
    }
}
