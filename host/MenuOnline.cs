using UnityEngine;
using UI;
using static Scene;

// Nickname, picture and rankings; competitions and multiplayer.
public static partial class Scenes
{
    static void BuildOnline(MenuRootController menuRoot)
    {
    }
}
