using UnityEngine;
using UI;
using static Scene;

// The areas of the menu scene that the start needs to exist; each grows with its jobs.
public static partial class Scenes
{

    static void BuildLevels(MenuRootController menuRoot)
    {
        GameObject level = MenuOf(MenuType.LEVEL, TopBar());
        SeasonShowController seasons = Fill<SeasonShowController>(level, "SeasonShowController");
        seasons.seasonDatas = new SeasonData[0];
        ui.GetComponentInChildren<PlayExeMessage>(true).seasonShowController = seasons;
    }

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
    }

    static void BuildMissions(MenuRootController menuRoot)
    {
        GameObject mission = MenuOf(MenuType.MISSION, TopBar());
        AllMissionsController missions = Fill<AllMissionsController>(mission, "AllMissionsController");
        missions.addUpMissions = new MissionData[0];
        missions.dailyMissions = Add<DailyMissions>(mission, "DailyMissions");
        missions.dailyMissions.dailyMissionDatas = new MissionData[0];
        menuRoot.missionController = missions;
    }

    static void BuildOnline(MenuRootController menuRoot)
    {
    }

    static void BuildEvents(MenuRootController menuRoot)
    {
        menuRoot.eventReward = Fill<EventRewardDialog>(ui, "EventRewardDialog");
    }

    static void BuildRace(MenuRootController menuRoot)
    {
    }

    static void BuildGuide(MenuRootController menuRoot)
    {
        GuideShowController guide = Fill<GuideShowController>(ui, "GuideShowController");
        guide.NGUICamera = ui.GetComponent<UICamera>();
        guide.Guides = new GuideContainer[0];
        menuRoot.guideController = guide;
        GuideExeMessage exe = Fill<GuideExeMessage>(ui, "GuideExeMessage");
        exe.guideController = guide;
        menuRoot.guideExeMessage = exe;
    }

    static void RegisterLevels()
    {
    }
}
