/*
 * Opens the competition ranking list after fetching every player's ranking for
 * GameData.selectedComp. It shows a no-connection dialog when offline and a timeout dialog when
 * the fetch fails.
 */
using UnityEngine;

public class ShowCompetitionListButton : MonoBehaviour
{
    public static ShowCompetitionListButton instance;
    public bool isEnter = false;

    void Awake()
    {
        instance = this;
    }

    void OnClick()
    {
        ShowRank();
    }

    public void ShowRank()
    {
        // isEnter is cleared on every attempt, before the connection check.
        isEnter = false;

        if (!Interface.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }

        Interface.GetAllPlayersRanking(true, GameData.selectedComp.actId, delegate(bool ondone)
        {
            if (ondone)
            {
                MenuRootController.instance.ShowMenu(MenuType.COMPETITIONLIST);
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
    }
}
