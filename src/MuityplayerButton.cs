/*
 * The entry button for multiplayer mode, gated by a feature switch, the network, and a nickname.
 * OnEnable greys the button out and hides the hot tag when the mode is closed. OnClick shows a
 * function tip if the mode is closed, or a no-connection dialog if offline. With no cached
 * nickname, it fetches one from the server and then either asks the user to create one or runs
 * OnClick again. With a nickname, it loads multiplayer reward info and then opens the menu. Awake
 * publishes this component as the static instance.
 */
using UnityEngine;

public class MuityplayerButton : MonoBehaviour
{
    public static MuityplayerButton instance;

    public UISprite sprBG;
    public UISprite sprLabel;
    public GameObject goHotTag;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        goHotTag.SetActive(UI.FunctionSwitchController.instance.IsMultiplayerModeOpened);
        SetEnable(UI.FunctionSwitchController.instance.IsMultiplayerModeOpened);
    }

    private void SetEnable(bool isEnable)
    {
        // The disabled look is dark grey at 80% alpha on both sprites.
        sprBG.color = isEnable ? Color.white : new Color(0.2f, 0.2f, 0.2f, 0.8f);
        sprLabel.color = isEnable ? Color.white : new Color(0.2f, 0.2f, 0.2f, 0.8f);
    }

    public void OnClick()
    {
        SoundManager.instance.PlayButtonClickEffect();
        if (!UI.FunctionSwitchController.instance.IsMultiplayerModeOpened)
        {
            UI.FunctionSwitchController.instance.IsSelectedCompetitionMode = false;
            DialogRootController.instance.ShowDialog(DialogType.FunctionTip);
            return;
        }
        if (!Interface.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        if (string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
        {
            Interface.GetNickName(true, (getNickName) =>
            {
                if (getNickName)
                {
                    if (string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
                    {
                        // The server returned no nickname, so the user has to enter one.
                        DialogRootController.instance.ShowDialog(DialogType.EditUserNickname);
                    }
                    else
                    {
                        // Re-running OnClick repeats every check, including the feature switch and
                        // the network. Because the nickname is now set, it reaches the reward-info
                        // branch.
                        OnClick();
                    }
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.Timeout);
                }
            });
        }
        else
        {
            Interface.GetMultiRewardInfo(true, (isSuccess) =>
            {
                if (isSuccess)
                {
                    MenuRootController.instance.ShowMenu(MenuType.MUILTY_PLAYER);
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.Timeout);
                }
            });
        }
    }
}
