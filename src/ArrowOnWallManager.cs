using UnityEngine;

/// <summary>
/// The direction arrows on the track walls; Init shows the set that matches the selected level's
/// direction.
/// </summary>
public class ArrowOnWallManager : MonoBehaviour {
	public GameObject arrows;
	public GameObject reverseArrows;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, like RaceObjects.ins.
	/// </summary>
	public static ArrowOnWallManager ins;
	void Awake ()
	{
		ins = this;
	}

	void OnDestroy ()
	{
		ins = null;
	}

	public void Init ()
	{
		arrows.SetActive (!GameData.selectedLevel.isReverse);
		reverseArrows.SetActive (GameData.selectedLevel.isReverse);
	}
}
