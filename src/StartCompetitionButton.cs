/*
 * Plays the click sound, then opens the garage menu through the assigned root controller.
 */
using UnityEngine;

public class StartCompetitionButton : MonoBehaviour {
    public MenuRootController rootController;

    void OnClick()
    {
        SoundManager.instance.PlayButtonClickEffect();
        rootController.ShowMenu(MenuType.GARAGE);
    }
}
