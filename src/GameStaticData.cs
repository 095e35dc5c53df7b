using UnityEngine;

/// <summary>
/// What the race scene shares with the UI: the local player's input, the race manager and the
/// pause controller of the loaded level, and the magnet pickup state.
/// </summary>
public static class GameStaticData
{
    public static MotorInput inputPlayer;

    public static bool magnet;

    /// <summary>
    /// The race manager of the loaded level, as its RaceObjects holds it.
    /// </summary>
    public static RacingGameKit.Race_Manager myRaceManager
    {
        get { return RaceObjects.ins.raceManager; }
    }

    public static EleckTek.PauseController pauseController;
}
