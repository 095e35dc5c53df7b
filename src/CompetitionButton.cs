/*
 * Entry button for competition mode. When enabled it shows a badge with the number of new
 * competitions and dims itself while the mode is switched off. A click runs EnterCompSummary,
 * which checks the switch, the network and the nickname. It then chains server calls for rewards,
 * the new competition and, when needed, competition info. Only then does it open the summary menu,
 * which is the only path that calls afterEnter.
 */
using System;
using UnityEngine;

public class CompetitionButton : MonoBehaviour
{
	public static CompetitionButton instance;
	
	public GameObject Number;
	public UILabel newCompNumLabel;
	public UISprite sprBG;
	public UISprite sprLabel;
	
	private int newCompNum;
	private int showCompNum;
	
	private void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// The count is read on every enable, so the badge shows the count at that moment; zero hides
	/// it.
	/// </summary>
	private void OnEnable()
	{
		if(UI.FunctionSwitchController.instance.IsCompetitionModeOpened)
		{
			newCompNum = CompetitionController.instance.GetNewCompCount();
			if(newCompNum>0) {
				Number.SetActive(true);
				newCompNumLabel.text = newCompNum.ToString();
			} else {
				Number.SetActive(false);
			}

		}
		else
		{
			Number.SetActive(false);
		}
		SetEnable(UI.FunctionSwitchController.instance.IsCompetitionModeOpened);
	}

	private void SetEnable(bool isEnable){
		// The off state is a dark grey tint at 80 percent alpha; the on state restores white.
		sprBG.color = isEnable? Color.white : new Color(0.2f,0.2f,0.2f,0.8f);
		sprLabel.color = isEnable? Color.white : new Color(0.2f,0.2f,0.2f,0.8f);
	}
	
	public void OnClick()
	{
        SoundManager.instance.PlayButtonClickEffect();
        EnterCompSummary();
	}
	
	/// <summary>
    /// 千万注意，如果增加了數字參數，需要把afterEnter方法參數重寫。
	/// </summary>
	/// <param name="afterEnter"></param>
	public void EnterCompSummary(Action<bool> afterEnter = null) 
	{
		// With the mode closed it only marks that competition mode was picked and shows the
		// function tip.
		if(!UI.FunctionSwitchController.instance.IsCompetitionModeOpened) {
			UI.FunctionSwitchController.instance.IsSelectedCompetitionMode = true;
			DialogRootController.instance.ShowDialog(DialogType.FunctionTip);
		} else {
            if (!Interface.isNetworkConnected())
            {
                DialogRootController.instance.ShowDialog(DialogType.NoConnection);
                return;
            }
            
            // Without a nickname one is fetched first. If the server still has none, the user is
            // asked to edit it; otherwise EnterCompSummary runs again with the same afterEnter and
            // takes the next branch.
            if (string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
            {
                Interface.GetNickName(true, delegate(bool getNickName) {
                    if (getNickName)
                    {
                        if (string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
                        {
                            DialogRootController.instance.ShowDialog(DialogType.EditUserNickname);
                        }
                        else
                        {
                            EnterCompSummary(afterEnter);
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
                // Each call starts only after the previous one reports success; any false result
                // ends the chain with a timeout dialog.
                Interface.GetCompetitionReward(true, delegate(bool ondone) {
                    if (ondone)
                    {
                        Interface.GetNewComp(true, delegate(bool getNewComp){
                            if (getNewComp)
                            {
                                // Info is fetched again only when a competition exists and newComp
                                // is non-empty and differs from tempComp. After a good fetch
                                // tempComp takes newComp, so the next entry with the same newComp
                                // skips this call.
                                if (CompetitionController.instance.hasComp && !string.IsNullOrEmpty(CompetitionController.instance.newComp) 
                                   && !CompetitionController.instance.newComp.Equals(CompetitionController.instance.tempComp))
                                {
                                    Interface.GetCompetitionInfo(true, delegate(bool getCompInfo) {
                                        if (getCompInfo)
                                        {
                                            CompetitionController.instance.tempComp = CompetitionController.instance.newComp;
                                            if (CompetitionController.instance.GetCompCount() > 0)
                                            {
                                                MenuRootController.instance.ShowMenu(MenuType.COMPETITIONSUMMARY);
												if(afterEnter!=null) afterEnter(true);
                                            }
                                            else
                                            {
                                                DialogRootController.instance.ShowDialog(DialogType.NoneOfComp);
                                            }
                                        }
                                        else
                                        {
                                            DialogRootController.instance.ShowDialog(DialogType.Timeout);
                                        }
                                    });
                                }
                                else if (CompetitionController.instance.GetCompCount() > 0)
                                {
                                    MenuRootController.instance.ShowMenu(MenuType.COMPETITIONSUMMARY);
									if(afterEnter!=null) afterEnter(true);
                                }
                                else
                                {
                                    DialogRootController.instance.ShowDialog(DialogType.NoneOfComp);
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
                        DialogRootController.instance.ShowDialog(DialogType.Timeout);
                    }
                });
            }
        }
    }
}
