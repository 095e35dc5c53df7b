/*
 * Shows the level information menu through the assigned root controller when clicked.
 */
using UnityEngine;

public class SelectCompButton : MonoBehaviour {
    public MenuRootController rootController;

	void OnClick()
    {
        rootController.ShowMenu(MenuType.LEVEL_INFO);
    }
}
