/*
 * Opens the store menu on one of three tabs by setting the toggles: index 0 for diamonds, 1 for
 * gold and 2 for sprees. Enabling the board asks the dynamic spree controller to show the spree at
 * point index 6.
 */
using UnityEngine;

public class StoreBoardController : MonoBehaviour
{
	public static StoreBoardController instance;

	public UIToggle[] toggles;

	public void Init ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		UI.DynamicSpreeController.instance.ShowSpreeByPointIndex(6);
	}

	void ShowStore ()
	{
		MenuRootController.instance.ShowMenu (MenuType.STORE);
	}

	public void ShowGold ()
	{
		ShowStore ();
		// The toggles array needs at least three entries. All three are set each time, so exactly
		// one tab ends up selected.
		toggles [0].value = false;
		toggles [1].value = true;
		toggles [2].value = false;
	}

	public void ShowDiamond ()
	{
		ShowStore ();
		toggles [0].value = true;
		toggles [1].value = false;
		toggles [2].value = false;
	}

	public void ShowSpree ()
	{
		ShowStore ();
		toggles [0].value = false;
		toggles [1].value = false;
		toggles [2].value = true;
	}

}
