using UnityEngine;
using UI;

/// <summary>
/// Opens the lottery on one of its tabs (toggles: 0 gold draw, 1 diamond draw).
/// </summary>
public class LotteryBoardController : MonoBehaviour
{
	public UIToggle[] toggles;

	public void ShowDiamond ()
	{
		// The same switch as the lottery button of the main menu.
		if (!FunctionSwitchController.instance.IsLotteryOpened)
		{
			DialogRootController.instance.ShowDialog (DialogType.FunctionLock);
			return;
		}
		MenuRootController.instance.ShowMenu (MenuType.LOTTERY);
		toggles [0].value = false;
		toggles [1].value = true;
	}
}
