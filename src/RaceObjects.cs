/*
 * Scene singleton: Awake sets ins and OnDestroy clears it. On Start it initialises
 * ArrowOnWallManager if one exists, then activates the object group for the selected level's type.
 */
using UnityEngine;

public class RaceObjects : MonoBehaviour {
	public bool isReverse=false;

	public RacingGameKit.Race_Manager raceManager;
	public GameObject classic;
	public GameObject eliminate;
	public GameObject obstacle;
	public GameObject competition;

	public static RaceObjects ins;
	void Awake ()
	{
		ins = this;
	}

	void OnDestroy ()
	{
		ins=null;
	}

	void Start ()
	{
		if (ArrowOnWallManager.ins != null)
			ArrowOnWallManager.ins.Init ();
		// Several level types share each group. The competition object is never activated here,
		// and an unlisted type activates nothing and only logs an error.
		switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Classic:
			case LevelType.Guide:
			case LevelType.CompetitionClassic:
			case LevelType.MultiplayerClassic:
				classic.SetActive (true);
                break;
			case LevelType.Fence:
			case LevelType.CompetitionFence:
				obstacle.SetActive (true);
                break;
			case LevelType.Knockout:
			case LevelType.MultiplayerKnockout:
				eliminate.SetActive (true);
                break;
            default:
				Debug.LogError("no such type");
                break;
		}
	}
}
