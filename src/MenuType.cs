/// <summary>
/// The menus MenuRootController stacks; NONE is what an empty stack reports. COUNT_DOWN (CountDownBoard)
/// and END (EndBoard) are the race's own menus, shown only by RaceController.
/// </summary>
public enum MenuType
{
    NONE,
    MAIN,
    GARAGE,
    MOTOR_VIEW,
    MOTOR_UPDATE,
    WEAPON,
    PROP,
    LEVEL,
    LEVEL_INFO,
    START_LOAD,
    PLAY,
    BUTTON_PLAY,
    PAUSE,
    GAME_OPTION,
    OVER,
    END_COMP,
    STORE,
    LOTTERY,
    MISSION,
    OPTION,
    USER_CENTER,
    COMPETITIONSUMMARY,
    COMPETITIONDETAILS,
    COMPETITIONLIST,
    MUILTY_PLAYER,
    MATCH_PALYER,
    MUITYPLAY_RANK,
    MUITYPLAY_RECORD,
    COUNT_DOWN,
    END
}
