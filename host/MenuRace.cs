using UnityEngine;
using UI;
using static Scene;

// The race: its menus in the NGUI root and the level scenes.
public static partial class Scenes
{
    static void BuildRace(MenuRootController menuRoot)
    {
    }

    static void RegisterLevels()
    {
    }
}
