/*
 * Opens the gold page of the store board. Every frame, the button is disabled while the current
 * menu is STORE or MATCH_PALYER and enabled for any other menu.
 */
using UnityEngine;

public class OpenGoldButton : MonoBehaviour
{
    private UIButton uiButton;

    void Start()
    {
        // Requires a UIButton on the same GameObject, because Update uses it every frame.
        uiButton = GetComponent<UIButton>();
    }

    void Update()
    {
        switch (MenuRootController.instance.currentType())
        {
            case MenuType.STORE:
            case MenuType.MATCH_PALYER:
                uiButton.isEnabled = false;
                break;
            default:
                uiButton.isEnabled = true;
                break;
        }
    }

    void OnClick()
    {
        StoreBoardController.instance.ShowGold();
    }
}
