/*
 * Shows one finished competition in the reward list and claims its reward. UpdateInfo reads a
 * claimed flag persisted per activity id, chooses between the gift icon and the already-got
 * marker, and fills in the name and map sprite. OnClick stores this entry's list index in
 * GameData, asks the server for the award, and on success credits each reward locally. It then
 * persists the claimed flag, so the entry shows as claimed the next time it is enabled.
 */
using UnityEngine;

public class GetCompetitionRewardButton : MonoBehaviour
{
    public UILabel competitionName;
    public UISprite competitionImage;

    public GameObject giftIcon;
    public GameObject haveGet;

    public FinishedCompetition _data;
    public int rewardIndex = -1;

    void OnEnable()
    {
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        // _data is assigned from outside. If the object is enabled before _data is set, the
        // display is left untouched.
        if(_data == null)
            return;
        // For actId 7 the key is "Comp7Reward". The locally stored flag overwrites whatever
        // isGetReward _data already held.
        _data.isGetReward = CommonUtil.GetDataBool("Comp" + _data.actId + "Reward", false);
        if (_data.isGetReward)
        {
            giftIcon.SetActive(false);
            haveGet.SetActive(true);
        }
        else
        {
            giftIcon.SetActive(true);
            haveGet.SetActive(false);
        }
        competitionName.text = _data.actName;
        competitionImage.spriteName = UI.UIInfo.GetLevelMapSpriteByMapId(_data.actMap);
    }

    void OnClick()
    {
        // Entries that are already claimed ignore clicks.
        if(_data.isGetReward)
            return;
        // The index is recorded before the network check, so it is set even when the request is
        // never sent.
        GameData.nowCompetitionRewardArrayPos = rewardIndex;
        CalculatedRewardInfo calculatedRewardInfo = _data.calculatedRewardInfo;
        if (!Interface.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        Interface.GetAward(true, calculatedRewardInfo, (ondone) =>
        {
            if(ondone){
                // Element 0 is skipped; element i up to 14 goes to reward type i-1, so element 1
                // maps to type 0. Element 12 (type 11) stays empty: each motor comes from 15 on.
                for(int i=1; i<calculatedRewardInfo.rewardInfo.Count; i++)
                    if(i != 12)
                        CommonUtil.setLocalRewardByType(i < 15 ? i-1 : 11, (int)calculatedRewardInfo.rewardInfo[i]);
                // The marker and the persisted flag change only on success, so a failed request
                // leaves the reward claimable.
                giftIcon.SetActive(false);
                haveGet.SetActive(true);
                _data.isGetReward = true;
                CommonUtil.SetDataBool("Comp" + _data.actId + "Reward", true);
                DialogRootController.instance.ShowDialog(DialogType.GetReward);
            }else{
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
    }

}
