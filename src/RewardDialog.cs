using UnityEngine;
using UI;

public class RewardDialog : MonoBehaviour
{
    public static string en_signinTip = "Rewards for the {0} day login";
    public UILabel title;
    public UILabel count;

    void Start()
    {
        // The ordinal for the current week fills the {0} placeholder, for example "Rewards for the
        // 3rd day login".
        title.text = string.Format(en_signinTip, CommonUtil.GetEnglishNumth(RewardDate.sharedInstance().getCurrentWeek()));
        count.text = RewardDate.sharedInstance().getLoginCount().ToString();    
    }
}
