using UnityEngine;

/// <summary>
/// Lights the dot that matches the shown season.
/// </summary>
public class SeasonIndexPoints : MonoBehaviour {
	
	public SeasonShowController showController;
	public GameObject[] selectedPoints;
	
	private int seasonIndex = -1;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		Update ();
	}
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable () {
		Update ();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	    // ShowSelected runs only when the index changes; it starts at -1, so the first frame
	    // always draws.
	    if(seasonIndex != showController.seasonIndex)
        {
            seasonIndex = showController.seasonIndex;
            ShowSelected();
        }
	}
	
	/// <summary>
	/// Shows the selected.
	/// </summary>
	public void ShowSelected() {
		for(int i = 0; i < selectedPoints.Length; i++) {
			if(i == seasonIndex) {
				selectedPoints[i].SetActive(true);
			}
			else {
				selectedPoints[i].SetActive(false);
			}
		}
	}
}
