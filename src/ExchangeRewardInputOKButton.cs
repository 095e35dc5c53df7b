/*
 * Collects a phone number, QQ number and address for a reward exchange, checks them, and posts
 * them to the server. Each time the panel is enabled, the fields are refilled from
 * CompetitionController's stored telAndAddress, and the nickname is shown read-only. Update
 * removes spaces from three fields every frame, so OnClick always validates space-free text.
 * OnClick checks phone, QQ and address in that order, shows the first failure in the tip label and
 * stops. Only when all three pass and the network is up does it post the data, closing the dialog
 * on success or showing a timeout dialog.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ExchangeRewardInputOKButton : MonoBehaviour
{
    public UIInput inpNickName;
    public UIInput inpTelNum;
    public UIInput inpAddress;
    public UIInput inpQQ;
    public UILabel labTipInfo;
    public BoxCollider colNickName;

    void OnEnable()
    {
        InitInfo();
    }

    void Update()
    {
        // This runs every frame, so typed or pasted spaces are gone before OnClick validates. The
        // nickname field is not stripped.
        inpTelNum.value = inpTelNum.value.Replace(" ", string.Empty);
        inpAddress.value = inpAddress.value.Replace(" ", string.Empty);
        inpQQ.value = inpQQ.value.Replace(" ", string.Empty);
    }

    void OnClick()
    {
        // The value must match a landline pattern or the mobile one (1 followed by ten digits).
        if(inpTelNum.value.Equals(string.Empty)
            || (!Regex.IsMatch(inpTelNum.value,"^\\(0\\d{2}\\)[- ]?\\d{8}$|^0\\d{2}[- ]?\\d{8}$|^\\(0\\d{3}\\)[- ]?\\d{7}$|^0\\d{3}[- ]?\\d{7}$")
            && !Regex.IsMatch(inpTelNum.value,"^1\\d{10}$")))
        {
            // The [FF0000]...[-] wrapper is NGUI colour markup that draws the text in red.
            labTipInfo.text = "[FF0000]Error tel number[-]";
            return;
        }
        // The QQ number must start with 1-9 and be followed by at least four more digits, so it
        // has five or more digits: "12345" passes, "01234" and "1234" fail.
        if(inpQQ.value.Equals(string.Empty)
            || (!Regex.IsMatch(inpQQ.value,"^[1-9][0-9]{4,}$")))
        {
            labTipInfo.text = "[FF0000]Error QQ number[-]";
            return;
        }
        // The address must be 10 to 30 characters long. Each character must be a .NET word
        // character or fall in one of the two listed CJK ranges, so commas, hyphens or other
        // punctuation make it fail.
        if(inpAddress.value.Equals(string.Empty)
            || !Regex.IsMatch(inpAddress.value, @"^[\w\u4E00-\u9FA5\uF900-\uFA2D]{10,30}$"))
        {
            labTipInfo.text = "[FF0000]Error address[-]";
            return;
        }
        if (!Interface.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        Interface.PostTelAndAddress(true, inpTelNum.value, inpAddress.value, inpQQ.value, (ondone) =>
        {
            if (ondone)
                DialogRootController.instance.CloseDialog();
            else
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
        });
    }

    void InitInfo()
    {
        labTipInfo.text = "[000000]Please ensure the information is correct![-]";
        // Disabling the nickname's collider stops taps from reaching that input, so the stored
        // nickname can't be edited here.
        colNickName.enabled = false;
        // All four fields follow the same pattern: a non-empty stored value is copied in and its
        // label turns black. Otherwise the field is cleared, so text from an earlier opening does
        // not remain.
        if (CompetitionController.instance.telAndAddress.nickname != null && !CompetitionController.instance.telAndAddress.nickname.Equals(string.Empty))
        {
            inpNickName.value = CompetitionController.instance.telAndAddress.nickname;
            inpNickName.label.color = Color.black;
        }
        else
        {
            inpNickName.value = string.Empty;
        }
        if (CompetitionController.instance.telAndAddress.phone != null && !CompetitionController.instance.telAndAddress.phone.Equals(string.Empty))
        {
            inpTelNum.value = CompetitionController.instance.telAndAddress.phone;
            inpTelNum.label.color = Color.black;
        }
        else
        {
            inpTelNum.value = string.Empty;
        }
        if (CompetitionController.instance.telAndAddress.address != null && !CompetitionController.instance.telAndAddress.address.Equals(string.Empty))
        {
            inpAddress.value = CompetitionController.instance.telAndAddress.address;
            inpAddress.label.color = Color.black;
        }
        else
        {
            inpAddress.value = string.Empty;
        }
        if (CompetitionController.instance.telAndAddress.qq != null && !CompetitionController.instance.telAndAddress.qq.Equals(string.Empty))
        {
            inpQQ.value = CompetitionController.instance.telAndAddress.qq;
            inpQQ.label.color = Color.black;
        }
        else
        {
            inpQQ.value = string.Empty;
        }
    }
}
