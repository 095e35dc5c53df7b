using UnityEngine;
using UI;

public class RewardDialog : MonoBehaviour
{
    public static string en_signinTip = "Rewards for the {0} day login";
    public UILabel title;
    public UILabel count;

    void Start()
    {
        // Today's login day (the days already claimed this week plus one) fills the {0} placeholder,
        // for example "Rewards for the 3rd day login".
        title.text = string.Format(en_signinTip, CommonUtil.GetEnglishNumth(RewardDate.sharedInstance().getLoginCount() + 1));
        count.text = RewardDate.sharedInstance().getLoginCount().ToString();    
    }
}
