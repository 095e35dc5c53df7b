/*
 * Drives the top bar of the menus. On enable it hides every part and then shows only those that
 * fit the current menu type, and it reloads gold and diamonds from saved data. Every frame it
 * compares its cached counts with GameData and tweens the gold and diamond labels to the new
 * values with iTween. The star label is set directly, without a tween. The caches start at -1, so
 * the first frame always fills every label.
 */
using UnityEngine;

public class TopBoardController : MonoBehaviour
{
	public UILabel goldLabel;

	public UILabel diamondLabel;

	public UILabel starLabel;

	public GameObject goBackButton;

	public GameObject goMotorInfo;

	public GameObject goTypeInfo;

	public GameObject goUserInfo;

	public GameObject goGold;

	public GameObject goDiamond;

	public GameObject goStar;

	/// <summary>
	/// Starting at -1 makes the first Update differ from any real count, so the first display
	/// tweens up from -1.
	/// </summary>
	private int goldCount = -1;

	private int diamondCount = -1;

	private int starCount = -1;

	float goldTime = 0;

	float diamondTime = 0;

	void OnEnable ()
	{
		UpdateInfo ();
	}

	void Update ()
	{
		UpdateGold ();
		UpdateDiamond ();
		UpdateStar ();
	}

	void SetAllDisable ()
	{
		goBackButton.SetActive (false);
		goUserInfo.SetActive (false);
		goMotorInfo.SetActive (false);
		goTypeInfo.SetActive (false);
		goGold.SetActive (false);
		goDiamond.SetActive (false);
		goStar.SetActive (false);
	}

	void UpdateInfo ()
	{
		// Everything is hidden first so each case only has to switch on what it needs. MOTOR_VIEW
		// shows no currency at all.
		SetAllDisable ();
		switch (MenuRootController.instance.currentType()) {
		case MenuType.MAIN:
			goUserInfo.SetActive (true);
			goGold.SetActive (true);
			goDiamond.SetActive (true);
			goStar.SetActive (true);
			break;
		case MenuType.GARAGE:
			goGold.SetActive (true);
			goDiamond.SetActive (true);
			goStar.SetActive (true);
			goBackButton.SetActive (true);
			goMotorInfo.SetActive (true);
			break;
		case MenuType.MOTOR_VIEW:
			goBackButton.SetActive (true);
			goMotorInfo.SetActive (true);
			break;
		default:
			goBackButton.SetActive (true);
			goTypeInfo.SetActive (true);
			goGold.SetActive (true);
			goDiamond.SetActive (true);
			goStar.SetActive (true);
			break;
		}
		// The defaults of 500 gold and 20 diamonds apply when nothing is saved. Update then
		// notices the new values and starts the tweens.
		GameData.goldCount = CommonUtil.GetDataInt ("GoldCount", 500);
		GameData.diamondCount = CommonUtil.GetDataInt ("DiamondCount", 20);
	}

	void UpdateGold ()
	{
		if (goldCount != GameData.goldCount) {
			// iTween calls UpdateGoldText by name on this GameObject with each interpolated value.
			// ignoretimescale keeps the tween running when the time scale is zero. The cache is
			// updated right away, so one change starts one tween.
			iTween.ValueTo (gameObject, iTween.Hash ("from", goldCount,
			                                         "to", GameData.goldCount,
			                                         "onupdate", "UpdateGoldText",
											"ignoretimescale", true));
			goldCount = GameData.goldCount;
		}
	}

	/// <summary>
	/// This method must stay public and keep this name and its int parameter, because iTween finds
	/// it through the string "UpdateGoldText".
	/// </summary>
	public void UpdateGoldText (int value)
	{
		goldLabel.text = value + string.Empty;
	}

	void UpdateDiamond ()
	{
		if (diamondCount != GameData.diamondCount) {
			iTween.ValueTo (gameObject, iTween.Hash ("from", diamondCount,
										"to", GameData.diamondCount,
										"onupdate", "UpdateDiamondText",
										"ignoretimescale", true));
			diamondCount = GameData.diamondCount;
		}
	}

	/// <summary>
	/// Like UpdateGoldText, this is found by the name passed to iTween in UpdateDiamond.
	/// </summary>
	public void UpdateDiamondText (int value)
	{
		diamondLabel.text = value + string.Empty;
	}

	void UpdateStar ()
	{
		// Stars jump straight to the new count without a tween.
		if (starCount != GameData.allStarCount) {
			starCount = GameData.allStarCount;
			starLabel.text = starCount + string.Empty;
		}
	}

	public void EnterUserCenter ()
	{
		MenuRootController.instance.ShowMenu (MenuType.USER_CENTER);
	}
}
