using System.Collections.Generic;
using UnityEngine;
using UI;
using static Scene;

// The tutorial: guide tip, the guide level, its steps and reward, and the menu guide (weapon, upgrade).
public static partial class Scenes
{
    static void BuildGuide(MenuRootController menuRoot)
    {
        GameObject root = Obj("Guide", ui);
        GuideShowController guide = Add<GuideShowController>(ui, "GuideShowController");
        guide.NGUICamera = ui.GetComponent<UICamera>();
        guide.GuideLayerName = "Guide";
        guide.MenuLayerName = "Menu";
        guide.GuideLayer = 1 << GuideLayer;
        guide.MenuLayer = 1 << MenuLayer;
        // A shown step counts as a dialog (isShowDialog), so the dialog root keeps its mask on: it takes the guide layer.
        dialogRootOf().DialogLayer = (1 << DialogLayer) | (1 << GuideLayer);
        menuRoot.guideController = guide;
        GuideExeMessage exe = Add<GuideExeMessage>(ui, "GuideExeMessage");
        exe.guideController = guide;
        exe.weaponPanel = menuRoot.weaponController.gameObject.AddComponent<UIPanel>();
        menuRoot.guideExeMessage = exe;

        // The steps: a tip each (its OK button closes the step, which may open the next), the buttons it lights, what it hides.
        List<GuideContainer> steps = new List<GuideContainer>();
        GameObject[] hud = { Menu("BUTTON_PLAY/PauseButton"), Menu("BUTTON_PLAY/CameraButton") };
        Step(root, steps, GuideType.ATTACK, "Steer close to a rival: your rider strikes by himself. Press a steering button.", hud,
            Menu("BUTTON_PLAY/TurnLeftButton"), Menu("BUTTON_PLAY/TurnRightButton"));
        Step(root, steps, GuideType.SHOOT_MISSILE, "Missiles are armed: tap the missile button to fire at the rivals ahead.", hud,
            Menu("BUTTON_PLAY/MissileButton"));
        GameObject finish = Step(root, steps, GuideType.FINISH, "Tutorial complete!", new[] { Menu("END") });
        exe.Reward = Obj("Reward", finish);
        exe.GoldLabel = Label(exe.Reward, "GoldLabel");
        exe.DiamondLabel = Label(exe.Reward, "DiamondLabel");
        Tap(finish, "GuideNextButton", exe, "CloseGuide");
        Step(root, steps, GuideType.CLICK_WEAPON, "Arm your rider: tap Weapon.", null, Menu("MAIN/WeaponButton"));
        Tap(Step(root, steps, GuideType.START_SELECT_WEAPON, "Each weapon helps in its own way.", null), "GuideNextButton", exe, "CloseGuide");
        Step(root, steps, GuideType.SELECT_WEAPON, "Take this one: the first is on us.", null, Menu("WEAPON/WeaponSelectController/Weapon1/BuyWeapon1"));
        Tap(Step(root, steps, GuideType.END_SELECT_WEAPON, "Your weapon is ready for the next race.", null), "GuideNextButton", exe, "CloseGuide");
        Tap(Step(root, steps, GuideType.CLICK_UPDATE_MOTOR, "Upgrades make your bike faster.", null), "GuideNextButton", exe, "CloseGuide");
        Step(root, steps, GuideType.START_UPDATE_MOTOR, "Tap Upgrade.", null, Menu("StartBoard/UpdateMotorButton"));
        Step(root, steps, GuideType.UPDATE_MOTOR, "Upgrade the engine: the first one is free.", null, Menu("MOTOR_UPDATE/EngineRow/EngineUp"));
        Tap(Step(root, steps, GuideType.END_UPDATE_MOTOR, "Faster already! Win races to upgrade more.", null), "GuideNextButton", exe, "CloseGuide");
        guide.Guides = steps.ToArray();
        guide.GuideChilds = steps.ConvertAll(s => s.GuideItems[0]).ToArray();
        NGUITools.SetLayer(root, GuideLayer);

        // The tutorial race: its level, bike and weapon, and the tip that starts it or (asked to confirm) skips it.
        GuideLevel guideLevel = Add<GuideLevel>(ui, "GuideLevel");
        LevelData level = guideLevel.guideLevel = Add<LevelData>(guideLevel.gameObject, "TutorialLevel");
        level.isNeedUpdate = false;
        level.levelScene = "Level_Guide";
        level.levelName = "Tutorial";
        level.levelMap = "Icon_Map_Guide";
        level.levelType = LevelType.Guide;
        level.lapCount = 1;
        level.playerCount = new[] { 3, 3, 3 };
        level.positionTimes = new float[] { 60, 70, 80 };
        level.tasks = new LevelTask[0];
        level.aiInfos = new[] { new LevelAIInfo(), new LevelAIInfo() };
        guideLevel.guideMotor = ui.GetComponentInChildren<MotorShowController>(true).Motors[0].GetComponent<MotorData>();
        guideLevel.guideWeapon = menuRoot.weaponController.weapons[1];
        guideLevel.guideBoard = levelInfo.goLevelLoad.GetComponent<LevelLoad>().guideBoard;
        Label(guideLevel.guideBoard, "GuideBoardLabel", "Tutorial: follow the tips");

        GuideTipDialog tip = Add<GuideTipDialog>(DialogOf(DialogType.GuideTip), "GuideTip");
        tip.goNormal = Obj("Normal", tip.gameObject);
        tip.goForce = Obj("Force", tip.gameObject);
        foreach (GameObject variant in new[] { tip.goNormal, tip.goForce })
        {
            Label(variant, "Text", "Welcome, rider! Learn to race in a short tutorial and win 500 gold and 20 diamonds.");
            UIButton start = Obj("GuideStartButton", variant).AddComponent<UIButton>();
            start.onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));
            start.onClick.Add(new EventDelegate(guideLevel, "StartGuide"));
        }
        Tap(tip.goNormal, "GuideSkipButton", guideLevel, "ShowConfirm");
        GameObject confirm = DialogOf(DialogType.GuideTipConfirm);
        Label(confirm, "Text", "Skip the tutorial and its reward?");
        UIButton skip = Obj("GuideSkipOKButton", confirm).AddComponent<UIButton>();
        // It closes the confirm and the tip under it.
        skip.onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));
        skip.onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));
        skip.onClick.Add(new EventDelegate(guideLevel, "PassGuide"));
    }

    static GameObject Menu(string path)
    {
        return menusRoot.transform.Find(path).gameObject;
    }

    /// <summary> A guide step with its tip (hidden until shown), the buttons it lights and the items it hides. </summary>
    static GameObject Step(GameObject root, List<GuideContainer> steps, GuideType type, string text, GameObject[] hidden, params GameObject[] shown)
    {
        GameObject tip = Obj("Guide" + type, root, false);
        Label(tip, "Text", text);
        steps.Add(new GuideContainer { type = type, GuideItems = new[] { tip }, ShowItems = shown, HideItems = hidden ?? new GameObject[0] });
        return tip;
    }

    /// <summary> The guide level: a race track with the places that show the attack and missile steps. </summary>
    static void GuideTrack()
    {
        Track();
        GameObject spots = Obj("GuideSpots");
        Trigger(spots, "GuideAttackTrigger").AddComponent<GuideTrigger>().type = GuideType.ATTACK;
        Trigger(spots, "GuideMissileTrigger").AddComponent<GuideTrigger>().type = GuideType.SHOOT_MISSILE;
    }
}
