/*
 * Decides in Start whether this finish line exists for the selected level. In Classic, Knockout
 * and Fence levels it stays active only when its season and level indices match the selection.
 * Competition and multiplayer types always disable it, and any other type leaves its state
 * unchanged.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour
{ 
    public int season = 0; 
    public int level = 0; 
    void Start()
    {
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Classic:
            case LevelType.Knockout:
            case LevelType.Fence:
                gameObject.SetActive(season == GameData.selectedLevel.seasonIndex && level == GameData.selectedLevel.levelIndex);
                break;
            case LevelType.CompetitionClassic:
            case LevelType.MultiplayerClassic:
            case LevelType.MultiplayerKnockout:
            case LevelType.CompetitionFence:
                gameObject.SetActive(false);
                break;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Checking the root's tag lets any child collider of the player's object count.
        if (other.transform.root.gameObject.CompareTag("Player"))
        {
            GameStaticData.myRaceManager.FinishGame();
        }
    }
}
