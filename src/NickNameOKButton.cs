/*
 * Handles setting or changing the nickname. Start loads the DFA word filter that OnClick relies
 * on, and Update strips spaces every frame. OnClick removes carriage returns, requires 2 to 8
 * characters, rejects an unchanged name or one the filter flags, and checks the network. It then
 * calls ChangeNickname directly for a first nickname, or shows ChangeNicknameConfirm for a rename.
 * verifiedNickName carries the filtered name from OnClick to ChangeNickname. GetRandomNickname
 * fetches a suggestion and greys out the random button while the request is pending.
 */
using UnityEngine;
using Gallanix.Update;

public class NickNameOKButton : MonoBehaviour
{
    public static NickNameOKButton instance;

    public UIInput nickName;
    public UILabel labError;
    public UILabel labRandomBtn;
    public CostInfo costInfo;

    public UISprite sprRandomBtnBG;
    public UISprite sprRandomBtnIcon;
    public BoxCollider colRandomBtn;

    /// <summary>
    /// Set by OnClick just before the sensitivity check, so by the time ChangeNickname runs it
    /// holds the name OnClick last accepted.
    /// </summary>
    private string verifiedNickName;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        DFA.Load();
    }

    void OnEnable()
    {
        // Each opening starts with an empty field, no error, and an enabled random button.
        labError.text = string.Empty;
        nickName.value = string.Empty;
        SetRandomBtn(true);
    }

    void Update()
    {
        nickName.value = nickName.value.Replace(" ", string.Empty);
    }

    private void SetRandomBtn(bool isEnable)
    {
        colRandomBtn.enabled = isEnable;
        if (isEnable)
        {
            sprRandomBtnBG.color = Color.white;
            sprRandomBtnIcon.color = Color.white;
            labRandomBtn.color = Color.white;
        }
        else
        {
            sprRandomBtnBG.color = GameData.GrayedColor;
            sprRandomBtnIcon.color = GameData.GrayedColor;
            labRandomBtn.color = Color.gray;
        }
    }

    void OnClick()
    {
        // After removing carriage returns, length is counted in characters: "ab" passes, while "a"
        // or a 9-character name fails.
        nickName.value = nickName.value.Replace("\r", string.Empty);
        if (nickName.value.Length < 2 || nickName.value.Length > 8)
        {
            labError.text = "Error,please try again!\nTips：no more than 8 characters.";
        }
        else if (nickName.value.Equals(UserAllInfo.allInfo.nickname))
        {
            labError.text = "Nickname don't change,please input different name!";
        }
        else
        {
            // The initial true is always overwritten through the out parameter.
            bool Sensitive = true;
            verifiedNickName = DFA.FilterWords(nickName.value, out Sensitive);
            if (Sensitive)
                labError.text = ("There are sensitive characters.");
            else
            {
                labError.text = string.Empty;
                if (!Interface.isNetworkConnected())
                {
                    DialogRootController.instance.ShowDialog(DialogType.NoConnection);
                    return;
                }
                // A first nickname costs nothing (see ChangeNickname), so it goes straight
                // through. A rename costs diamonds and goes through the confirmation dialog.
                if (string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
                {
                    ChangeNickname();
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.ChangeNicknameConfirm);
                }
            }
        }
    }


    public void ChangeNickname()
    {
        // The diamond count is reloaded from local storage, defaulting to 20 if the key is
        // missing.
        GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
        // The argument is the balance after the change: unchanged for a first nickname, otherwise
        // reduced by the cost. For example, 100 diamonds and a cost of 30 send 70.
        Interface.ChangeNickname(true, verifiedNickName,
            string.IsNullOrEmpty(UserAllInfo.allInfo.nickname) ? GameData.diamondCount : (GameData.diamondCount - costInfo.value), (code) =>
            {
                switch (code)
                {
                    // 10000 means success and 10005 a taken name; a timeout (-1) or any other
                    // code is a failure.
                    case -1: default: DialogRootController.instance.ShowDialog(DialogType.Timeout);
                        break;
                    case 10005: labError.text = "Nickname is exists.";
                        break;
                    case 10000:
                        // The old nickname is checked before it is overwritten below, so only
                        // renames deduct diamonds. The deduction happens only after the server
                        // reports success.
                        if (!string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
                        {
                            GameData.diamondCount -= costInfo.value;
                            UserAllInfo.allInfo.diamond = GameData.diamondCount;
                            CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount, true);
                            UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostDiamond, costInfo.value);
                        }
                        UserAllInfo.allInfo.nickname = verifiedNickName;
                        CommonUtil.SetDataString("NickName", UserAllInfo.allInfo.nickname, true);
                        DialogRootController.instance.CloseDialog();
                        break;
                }
            });
    }

    public void GetRandomNickname()
    {
        labError.text = ("Random nicknames are obtaining...");
        SetRandomBtn(false);
        Interface.GetRandomNickname((code, nickname) =>
        {
            // On every reply, the error is cleared and the button re-enabled. Only code 10000
            // fills the field, and the user must still confirm it through OnClick.
            labError.text = string.Empty;
            SetRandomBtn(true);
            switch (code)
            {
                case 10000: nickName.value = nickname;
                    break;
                default: labError.text = ("Cant't obtain nickname,please input by self.");
                    break;
            }
        });
    }

}
