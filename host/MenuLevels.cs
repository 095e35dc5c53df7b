using UnityEngine;
using UI;
using static Scene;

// Seasons and levels.
public static partial class Scenes
{
    static void BuildLevels(MenuRootController menuRoot)
    {
        GameObject level = MenuOf(MenuType.LEVEL, TopBar());
        SeasonShowController seasons = Fill<SeasonShowController>(level, "SeasonShowController");
        seasons.seasonDatas = new SeasonData[0];
        ui.GetComponentInChildren<PlayExeMessage>(true).seasonShowController = seasons;
    }
}
