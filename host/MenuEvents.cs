using UnityEngine;
using UI;
using static Scene;

// Lottery, events centre and notices.
public static partial class Scenes
{
    static void BuildEvents(MenuRootController menuRoot)
    {
        menuRoot.eventReward = Fill<EventRewardDialog>(ui, "EventRewardDialog");
    }
}
