using UnityEngine;

namespace UI
{
    public class WeaponButton : MonoBehaviour
    {
        void OnClick()
        {
            MenuRootController.instance.ShowMenu(MenuType.WEAPON);
            // During the menu guide, this step moves the guide to the weapon page.
            if (GameData.isShowMenuGuide)
            {
                GuideExeMessage.instance.CloseGuide();
                GuideExeMessage.instance.ShowGuide(GuideType.START_SELECT_WEAPON);
            }
        }
    }
}
