/*
 * Builds the main menu, its options pages, the user centre and the common message dialogs. Clicks
 * are wired to methods that EventDelegate resolves by name. BuildMain fills the MAIN entry, gives
 * the OPTION and GAME_OPTION pages the same set of toggles, and connects the user-centre and
 * logout buttons to one UserCenterController. TopBar creates the shared top bar once and hands the
 * same object to every menu that shows it. dialogRootOf looks up the dialog root again on every
 * call, so that root must already exist under ui before any dialog button is wired.
 */
using UnityEngine;
using UI;
using static Scene;

// The main menu, the top bar, the options and the user centre.
public static partial class Scenes
{
    static GameObject topBar;

    /// <summary> The top bar that most menus show: one object, listed in each of their containers. </summary>
    static GameObject TopBar()
    {
        // The bar is reused only while it still exists and hangs under the current menusRoot. If
        // it was destroyed, Unity's overloaded null check sees it as null. If it was moved, it
        // fails the parent test. In either case a new bar is built and replaces the old reference.
        if (topBar != null && topBar.transform.parent == menusRoot.transform)
        {
            return topBar;
        }
        topBar = Obj("TopBoard", menusRoot, false);
        TopBoardController top = topBar.AddComponent<TopBoardController>();
        top.goUserInfo = Button<UserInfo>(topBar, "UserInfo").gameObject;
        // EventDelegate calls the method by its name. If EnterUserCenter is renamed on
        // TopBoardController, the click breaks at runtime with no compile error.
        top.goUserInfo.GetComponent<UIButton>().onClick.Add(new EventDelegate(top, "EnterUserCenter"));
        top.goGold = Button<OpenGoldButton>(topBar, "Gold").gameObject;
        top.goldLabel = Label(top.goGold, "GoldLabel");
        top.goDiamond = Button<OpenDiamondButton>(topBar, "Diamond").gameObject;
        top.diamondLabel = Label(top.goDiamond, "DiamondLabel");
        top.goStar = Obj("Star", topBar);
        top.starLabel = Label(top.goStar, "StarLabel");
        top.goBackButton = Button<BackButton>(topBar).gameObject;
        top.goTypeInfo = Fill<TypeInfoController>(topBar, "TypeInfo").gameObject;
        top.goMotorInfo = Fill<TopMotorInfoController>(topBar, "TopMotorInfo").gameObject;
        return topBar;
    }

    static T Toggle<T>(GameObject parent) where T : Component
    {
        // The object takes the component's type name, so MusicToggleButton is built as an object
        // named MusicToggleButton.
        GameObject go = Obj(typeof(T).Name, parent);
        UIToggle toggle = go.AddComponent<UIToggle>();
        T button = go.AddComponent<T>();
        // The field is found by reflection. T needs a public field named exactly toggle that can
        // hold a UIToggle. If it is missing, GetField returns null and the SetValue call throws.
        typeof(T).GetField("toggle").SetValue(button, toggle);
        return button;
    }

    static void BuildMain(MenuRootController menuRoot)
    {
        // MainBoard updates before every BackButton: the Escape that brings MAIN back is not also its exit.
        GameObject main = MenuOf(MenuType.MAIN);
        MainBoard board = main.AddComponent<MainBoard>();
        GameObject top = TopBar();
        // This writes to the last entry of menus, so it must run straight after
        // MenuOf(MenuType.MAIN). Index 0 is the board, which BuildMissions and BuildOnline later
        // find as menuItems[0].
        menus[menus.Count - 1].menuItems = new[] { main, top };
        board.goExchangeButton = Button<ExchangeButton>(main).gameObject;
        board.goMoreButton = Button<MoreButton>(main).gameObject;
        board.goReviewButton = Button<ReviewButton>(main).gameObject;
        Button<GarageButton>(main);
        Button<StoreButton>(main);
        Button<OptionButton>(main).rootController = menuRoot;
        Button<FeedBackButton>(main);
        Button<BigSpreeButton>(main);
        Button<FirstSpreeButton>(main);
        Button<GetFreeDiamondButton>(main);

        GameObject option = MenuOf(MenuType.OPTION, top);
        GameObject gameOption = MenuOf(MenuType.GAME_OPTION);
        // Both pages get identical controls, so the same settings can be changed from the menu and
        // during a race.
        foreach (GameObject page in new[] { option, gameOption })
        {
            Toggle<MusicToggleButton>(page);
            Toggle<EffectToggleButton>(page);
            Toggle<ShockToggleButton>(page);
            Toggle<ModeToggleButton>(page);
            Toggle<AutoAttackToggleButton>(page);
            SensitivityTurnButton dial = Fill<SensitivityTurnButton>(page, "SensitivityTurnButton");
            // NGUI finds touch targets through colliders, so the dial needs a BoxCollider to
            // receive input.
            dial.gameObject.AddComponent<BoxCollider>();
            dial.label.text = " ";
        }
        // In a race the options go back to the race.
        Button<ResumeButton>(gameOption);

        GameObject user = MenuOf(MenuType.USER_CENTER, top);
        UserCenterController center = Fill<UserCenterController>(user, "UserCenter");
        // Each string is used twice: as the button name and as the controller method it calls.
        // "ExitGame" yields ExitGameButton, which calls center.ExitGame.
        foreach (string method in new[] { "EditPicture", "EditNickname", "EnterOption", "ExitGame", "ShowLogout" })
        {
            Obj(method + "Button", user).AddComponent<UIButton>().onClick.Add(new EventDelegate(center, method));
        }
        GameObject logout = DialogOf(DialogType.LogoutConfirmDialog);
        // OK logs out through the user centre. Cancel only closes the dialog through the dialog
        // root.
        Obj("LogoutOKButton", logout).AddComponent<UIButton>().onClick.Add(new EventDelegate(center, "Logout"));
        Obj("LogoutCancelButton", logout).AddComponent<UIButton>().onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));

        // The waiting dialog gets a label and no button, so nothing here lets the player close it.
        Label(DialogOf(DialogType.NetworkWaiting), "WaitingLabel", "Connecting...");
        Tip(DialogType.NoConnection, "No network connection");
        Tip(DialogType.Timeout, "The connection timed out");
        Tip(DialogType.FunctionTip, "This mode is not open yet");
        Tip(DialogType.FunctionLock, "This function is locked");
        GameObject exit = DialogOf(DialogType.Exit);
        Obj("ExitOKButton", exit).AddComponent<UIButton>().onClick.Add(new EventDelegate(dialogRootOf(), "ExitGame"));
    }

    /// <summary> A message dialog: its text and an OK button that closes it. </summary>
    static void Tip(DialogType type, string text)
    {
        GameObject tip = DialogOf(type);
        Label(tip, type + "Label", text);
        // Child names come from the enum value. DialogType.Timeout gives TimeoutLabel and
        // TimeoutOKButton.
        Obj(type + "OKButton", tip).AddComponent<UIButton>().onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));
    }

    static DialogRootController dialogRootOf()
    {
        // Passing true includes inactive children, so the root is found even while every dialog is
        // hidden.
        return ui.GetComponentInChildren<DialogRootController>(true);
    }
}
