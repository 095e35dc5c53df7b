/*
 * Builds the mission menu, the mission button on the main menu and the seven-day sign-in dialog
 * from three static tables. BuildMissions turns each table row into a MissionData through Mission,
 * which reads the untyped row by position. The lifetime rows and the daily rows are built by
 * MissionRow and tied to one AllMissionsController. Both the menu root and the mission button keep
 * that controller. BuildMissions must run after BuildMain, because it passes TopBar to MenuOf and
 * looks up the MAIN board through menus.
 */
using UnityEngine;
using UI;
using static Scene;

// Daily sign-in and missions.
public static partial class Scenes
{
    // Lifetime missions in missionIndex order: name, what is counted, reward, then per level the target and the reward count.
    static readonly object[][] addUpMissions =
    {
        new object[] { "Coin Collector", MissionInfoType.GetCoin, MissionRewardType.Coin, new[] { 500, 2000, 5000 }, new[] { 200, 500, 1000 } },
        new object[] { "Champion", MissionInfoType.PassLevel, MissionRewardType.Diamond, new[] { 1, 5, 10 }, new[] { 5, 10, 20 } },
        new object[] { "Knockout King", MissionInfoType.Knocked, MissionRewardType.Coin, new[] { 5, 20, 50 }, new[] { 300, 600, 1200 } },
        new object[] { "Prop Master", MissionInfoType.BuyProp, MissionRewardType.Shield, new[] { 3, 10, 30 }, new[] { 1, 2, 3 } },
        new object[] { "Barrel Roller", MissionInfoType.Roller, MissionRewardType.StartSprint, new[] { 5, 20, 50 }, new[] { 1, 2, 3 } },
        new object[] { "Spiral Rider", MissionInfoType.Spiral, MissionRewardType.Reserve, new[] { 5, 20, 50 }, new[] { 1, 2, 3 } },
        new object[] { "Mechanic", MissionInfoType.UpdateMotor, MissionRewardType.Performance, new[] { 1, 5, 15 }, new[] { 1, 2, 3 } },
        new object[] { "Big Earner", MissionInfoType.GetCoin, MissionRewardType.Diamond, new[] { 10000, 30000, 60000 }, new[] { 10, 20, 40 } },
        new object[] { "Winner", MissionInfoType.PassLevel, MissionRewardType.RevivalSprint, new[] { 20, 40, 60 }, new[] { 1, 2, 3 } },
        new object[] { "Fighter", MissionInfoType.Knocked, MissionRewardType.Diamond, new[] { 100, 200, 400 }, new[] { 10, 20, 40 } },
    };

    // The six daily missions that three slots are rolled from each day: one level each.
    static readonly object[][] dailyMissions =
    {
        new object[] { "Daily Coins", MissionInfoType.GetCoin, MissionRewardType.Coin, new[] { 300 }, new[] { 100 } },
        new object[] { "Daily Win", MissionInfoType.PassLevel, MissionRewardType.Diamond, new[] { 1 }, new[] { 2 } },
        new object[] { "Daily Knockout", MissionInfoType.Knocked, MissionRewardType.Coin, new[] { 3 }, new[] { 100 } },
        new object[] { "Daily Props", MissionInfoType.BuyProp, MissionRewardType.Shield, new[] { 2 }, new[] { 1 } },
        new object[] { "Daily Rolls", MissionInfoType.Roller, MissionRewardType.Coin, new[] { 3 }, new[] { 150 } },
        new object[] { "Daily Spirals", MissionInfoType.Spiral, MissionRewardType.StartSprint, new[] { 3 }, new[] { 1 } },
    };

    // The seven sign-in days: reward count and type.
    static readonly int[] signInRewards = { 100, 200, 5, 400, 500, 10, 20 };
    /// <summary>
    /// signInRewards and signInTypes are read by the same index. Day 3 (index 2) gives 5 Diamond.
    /// The loop runs over signInRewards.Length, so a shorter signInTypes array would throw an index
    /// error.
    /// </summary>
    static readonly DailyRewardType[] signInTypes = { DailyRewardType.Gold, DailyRewardType.Gold, DailyRewardType.Diamond, DailyRewardType.Gold, DailyRewardType.Gold, DailyRewardType.Diamond, DailyRewardType.Diamond };

    static void BuildMissions(MenuRootController menuRoot)
    {
        GameObject mission = MenuOf(MenuType.MISSION, TopBar());
        AllMissionsController missions = Fill<AllMissionsController>(mission, "AllMissionsController");
        missions.dailyMissions = Add<DailyMissions>(mission, "DailyMissions");
        // The array holds all six daily definitions, and each one gets its own DailyMission child
        // object. Only the slots below decide which of them are shown.
        missions.dailyMissions.dailyMissionDatas = new MissionData[dailyMissions.Length];
        for (int i = 0; i < dailyMissions.Length; i++)
        {
            missions.dailyMissions.dailyMissionDatas[i] = Mission(Obj("DailyMission" + i, missions.dailyMissions.gameObject), i, MissionType.Daily, dailyMissions[i]);
        }
        // Grid items 310 apart: the last lifetime row sits at 2790, the width AllMissionsController scrolls over.
        missions.addUpMissions = new MissionData[addUpMissions.Length];
        for (int i = 0; i < addUpMissions.Length; i++)
        {
            GameObject item = Obj("MissionItem" + i, mission);
            item.transform.localPosition = new Vector3(310 * i, 0, 0);
            MissionShowController row = MissionRow(item, "Mission" + i, menuRoot);
            // The same MissionData is stored on the row and in missions.addUpMissions at index i.
            // The component sits on the row's own object, so the list and the row always point to
            // one instance.
            row.missionData = missions.addUpMissions[i] = Mission(row.gameObject, i, MissionType.Add_Up, addUpMissions[i]);
        }
        // Daily rows get no MissionData of their own. Each row keeps the shared DailyMissions and
        // its slot index, from 0 up to GameData.dailyMissionCount minus 1, and no position is set
        // for these rows.
        for (int i = 0; i < GameData.dailyMissionCount; i++)
        {
            MissionShowController row = MissionRow(mission, "Daily" + i, menuRoot);
            row.dailyMissions = missions.dailyMissions;
            row.missionIndex = i;
        }
        // Both the menu root and the mission button point to the same AllMissionsController, so
        // they read the same progress.
        menuRoot.missionController = missions;

        // The mission button on the main menu, with its badge of rewards to collect.
        GameObject go = Obj("MissionButton", menus.Find(m => m.type == MenuType.MAIN).menuItems[0]);
        go.AddComponent<UIButton>();
        MissionButton button = go.AddComponent<MissionButton>();
        button.missionController = missions;
        button.tipTag = Obj("MissionTip", button.gameObject);
        button.countLabel = Label(button.tipTag, "MissionCount");

        GameObject reward = DialogOf(DialogType.Reward);
        RewardDialog dialog = reward.AddComponent<RewardDialog>();
        dialog.title = Label(reward, "RewardTitle");
        dialog.count = Label(reward, "RewardCount");
        for (int i = 0; i < signInRewards.Length; i++)
        {
            // Days are numbered from 1. Index 0 becomes Day1 with dayCount 1 and 100 Gold, and
            // index 6 becomes Day7 with 20 Diamond.
            GameObject day = Obj("Day" + (i + 1), reward);
            RewardReceiveButon tile = day.AddComponent<RewardReceiveButon>();
            tile.receviedButton = day.AddComponent<UIButton>();
            // Each tile's button calls ReceviedReward on that tile, looked up by this exact name.
            tile.receviedButton.onClick.Add(new EventDelegate(tile, "ReceviedReward"));
            tile.dayCount = i + 1;
            tile.rewardCount = signInRewards[i];
            tile.rewardType = signInTypes[i];
            // The Received tag is a child of its day's tile and carries a fixed "Received" label.
            tile.goReceviedTag = Obj("Day" + (i + 1) + "Received", day);
            Label(tile.goReceviedTag, "ReceivedLabel", "Received");
            Fill(tile);
        }
    }

    static MissionData Mission(GameObject go, int index, MissionType type, object[] values)
    {
        MissionData data = go.AddComponent<MissionData>();
        data.missionIndex = index;
        // The row is read by position and cast. values[0] must be a string, values[1] a
        // MissionInfoType, values[2] a MissionRewardType, and values[3] and values[4] int arrays.
        // A table entry of another type throws when the menu is built.
        data.missionName = (string)values[0];
        data.type = type;
        int[] totals = (int[])values[3], rewards = (int[])values[4];
        // There is one MissionInfo per level, so lifetime missions get three and daily missions
        // one. The reward array must be at least as long as the target array, or the loop runs
        // past its end.
        data.missinInfo = new MissionInfo[totals.Length];
        for (int level = 0; level < totals.Length; level++)
        {
            // Only the counts change between levels; the counted type and the reward type stay the
            // same. Champion becomes: 1 win for 5 diamonds, 5 wins for 10, and 10 wins for 20.
            data.missinInfo[level] = new MissionInfo { type = (MissionInfoType)values[1], totalCount = totals[level],
                reward = new MissionReward { type = (MissionRewardType)values[2], rewardCount = rewards[level] } };
        }
        return data;
    }

    /// <summary> One row: its labels, progress bar and the "Get" button wired to ReceiveReward. </summary>
    static MissionShowController MissionRow(GameObject parent, string name, MenuRootController menuRoot)
    {
        GameObject go = Obj(name, parent);
        MissionShowController row = go.AddComponent<MissionShowController>();
        row.nameLabel = Label(go, "Name");
        row.typeLabel = Label(go, "Type");
        row.rewardCountLabel = Label(go, "Reward");
        row.descriptionLabel = Label(go, "Description");
        // Slider and button names start with the row name, for example Mission3Progress and
        // Mission3Get, so rows under the same parent stay distinguishable.
        row.progressSlider = Add<UISlider>(go, name + "Progress");
        row.progressLabel = Label(row.progressSlider.gameObject, "Count");
        row.receivedButton = Add<UIButton>(go, name + "Get");
        row.receivedButtonGO = row.receivedButton.gameObject;
        row.receivedButton.onClick.Add(new EventDelegate(row, "ReceiveReward"));
        row.receivedLabel = Label(row.receivedButtonGO, "Label", "Get");
        row.iconSprite = Add<UISprite>(go, "Icon");
        // Every row shares the menu root's propInfo object rather than a copy.
        row.propSelectedInfo = menuRoot.propInfo;
        return row;
    }
}
