using UnityEngine;
using UI;
using static Scene;

// Daily sign-in and missions.
public static partial class Scenes
{
    static void BuildMissions(MenuRootController menuRoot)
    {
        GameObject mission = MenuOf(MenuType.MISSION, TopBar());
        AllMissionsController missions = Fill<AllMissionsController>(mission, "AllMissionsController");
        missions.addUpMissions = new MissionData[0];
        missions.dailyMissions = Add<DailyMissions>(mission, "DailyMissions");
        missions.dailyMissions.dailyMissionDatas = new MissionData[0];
        menuRoot.missionController = missions;
        Fill<RewardDialog>(DialogOf(DialogType.Reward), "RewardDialog");
    }
}
