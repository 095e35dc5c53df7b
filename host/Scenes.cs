using System;
using System.Collections.Generic;
using UnityEngine;
using UI;
using static Scene;

/// <summary>
/// The game's scenes as the editor would have saved them: scene 0 logs in, "Menu" holds the NGUI root with every
/// menu and dialog and the garage, the level scenes hold a race. Each area of the menu scene is built in its own file.
/// </summary>
public static partial class Scenes
{
    public static string ServerUrl = string.Empty;

    // The project's layer names, in the order that gives them the user layers 8, 9 and 10.
    public static readonly int MenuLayer = LayerMask.NameToLayer("Menu"), DialogLayer = LayerMask.NameToLayer("Dialog"), GuideLayer = LayerMask.NameToLayer("Guide");

    static GameObject ui, menusRoot, dialogsRoot;
    static List<MenuContainer> menus;
    static List<DialogContainer> dialogs;

    public static void Register()
    {
        Application.RegisterScene(0, "Login", Login);
        Application.RegisterScene(1, "Menu", Menu);
        RegisterLevels();
        Application.RegisterScene(8, "Level_Guide", GuideTrack);
    }

    static void Login()
    {
        // These scripts live on with ClientLogin's DontDestroyOnLoad into the menu scene.
        GameObject client = Obj("GameClient");
        client.AddComponent<UserAllInfo>();
        client.AddComponent<Interface>().AndroidProductURL = ServerUrl;
        client.AddComponent<WebManager>();
        client.AddComponent<Client.ClientLogin>();
        client.AddComponent<FunctionSwitchController>();
        client.AddComponent<EventController>();
        client.AddComponent<NoticeController>();
        // ClientLogin hands these the server's gift packs, show points and popup ads at login.
        DynamicSpreeController spree = client.AddComponent<DynamicSpreeController>();
        spree.localSpreeDatas = new List<DynamicSpreeData>();
        spree.spreeShowInfos = new DynamicSpreeShowInfo[6];
        for (int i = 0; i < 6; i++)
        {
            spree.spreeShowInfos[i] = new DynamicSpreeShowInfo { showPointIndex = i + 1 };
        }
        client.AddComponent<PopupAdsController>();
        BuildLogin(Obj("LoginUI"));
    }

    static void Menu()
    {
        // Returning from a race: the NGUI root and the garage live on (GameDataManager's DontDestroyOnLoad).
        if (MenuRootController.instance != null)
        {
            return;
        }
        menus = new List<MenuContainer>();
        dialogs = new List<DialogContainer>();
        ui = Obj("UI");
        UICamera camera = ui.AddComponent<UICamera>();
        GameDataManager data = Add<GameDataManager>(ui, "GameDataManager");
        data.UI = ui;
        data.billingManager = Add<BillingManager>(ui, "BillingManager");
        Add<InputController>(ui, "InputController").uiCamera = camera;
        DialogRootController dialogRoot = Add<DialogRootController>(ui, "DialogRoot");
        MenuRootController menuRoot = Add<MenuRootController>(ui, "MenuRoot");
        menusRoot = Obj("Menus", ui);
        dialogsRoot = Obj("Dialogs", ui);
        dialogRoot.NGUICamera = menuRoot.NGUICamera = camera;
        menuRoot.ClickLayer = camera.eventReceiverMask = dialogRoot.MenuLayer = 1 << MenuLayer;
        menuRoot.UnClickLayer = 0;
        dialogRoot.DialogLayer = 1 << DialogLayer;

        Fill<SoundManager>(ui, "SoundManager");
        Add<PlayExeMessage>(ui, "PlayExeMessage");
        MenuUIManager manager = Add<MenuUIManager>(ui, "MenuUIManager");
        manager.menuRoot = menuRoot;
        manager.dialogRoot = dialogRoot;
        manager.loadRoot = Obj("LoadRoot", ui);
        Fill(manager.loadRoot.AddComponent<LoadRootProgressBarController>());

        BuildMain(menuRoot);
        BuildGarage(menuRoot);
        BuildLevels(menuRoot);
        BuildStore(menuRoot);
        BuildMissions(menuRoot);
        BuildOnline(menuRoot);
        BuildCompetition(menuRoot);
        BuildEvents(menuRoot);
        BuildRace(menuRoot);
        BuildGuide(menuRoot);

        menuRoot.Menus = menus.ToArray();
        dialogRoot.Dialogs = dialogs.ToArray();
        NGUITools.SetLayer(menusRoot, MenuLayer);
        NGUITools.SetLayer(dialogsRoot, DialogLayer);
    }

    /// <summary> A menu: its own container (hidden until shown) plus any shared items such as the top bar. </summary>
    static GameObject MenuOf(MenuType type, params GameObject[] shared)
    {
        GameObject go = Obj(type.ToString(), menusRoot, false);
        List<GameObject> items = new List<GameObject> { go };
        items.AddRange(shared);
        menus.Add(new MenuContainer { type = type, menuItems = items.ToArray() });
        return go;
    }

    static GameObject DialogOf(DialogType type)
    {
        GameObject go = Obj(type + "Dialog", dialogsRoot, false);
        dialogs.Add(new DialogContainer { type = type, dialogItems = new[] { go } });
        return go;
    }

    /// <summary> A tappable object: a UIButton and the script that takes its click. </summary>
    static T Button<T>(GameObject parent, string name = null) where T : Component
    {
        GameObject go = Obj(name ?? typeof(T).Name, parent);
        go.AddComponent<UIButton>();
        return Fill(go.AddComponent<T>());
    }

    static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    static CostInfo Cost(CostType type, int value, string payCode = "")
    {
        return new CostInfo { type = type, value = value, payCode = payCode };
    }
}
