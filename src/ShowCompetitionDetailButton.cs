/*
 * Shows one competition's summary on a button and opens its detail menu. UpdateInfo stores the
 * competition and fills in its name, map icon, remaining time, new marker and type sprites. A
 * click or a direct EnterCompDetail call clears the new marker and puts the competition and its
 * level into GameData. It then fetches the player's own ranking before showing the details menu.
 */
using UnityEngine;
using System;

public class ShowCompetitionDetailButton : MonoBehaviour
{
    private static ShowCompetitionDetailButton instance;
    /// <summary>
    /// Searches the scene for a button when none has been registered yet. Each Awake overwrites the
    /// stored instance, so the last button to wake wins.
    /// </summary>
    public static ShowCompetitionDetailButton Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<ShowCompetitionDetailButton>();
            }
            return instance;
        }
    }

    public UILabel labName;
    public UILabel labLeftTime;
    public UISprite sprMapIcon;
    public UISprite sprTypeBG;
    public UISprite sprTypeText;
    public GameObject goNew;
    public CompetitionDatas _data;

    public void UpdateInfo(CompetitionDatas data)
    {
        if (data == null)
        {
            return;
        }
        _data = data;
        goNew.SetActive(_data.isNew);
        labName.text = _data.actName;
        sprMapIcon.spriteName = UI.UIInfo.GetLevelMapSpriteByMapId(_data.actMap);
        // Remaining time is the end time minus the local clock at the moment UpdateInfo runs. This
        // class does not refresh it afterwards.
        labLeftTime.text = UI.UIInfo.GetFullFormatTime(_data.EndTime - System.DateTime.Now);
        // Model 1 selects the blue frame and the fence label. Any other model selects the red
        // frame and the classic label.
        sprTypeBG.spriteName = _data.actModel == 1 ? "Frame_BG_Comptition_Blue" : "Frame_BG_Comptition_Red";
        sprTypeText.spriteName = _data.actModel == 1 ? "Label_Fence" : "Label_Classic";
    }

    void Awake()
    {
        instance = this;
    }

    void OnClick()
    {
        if (_data == null)
        {
            return;
        }
        SoundManager.instance.PlayButtonClickEffect();
        EnterCompDetail();
    }

    /// <summary>
    /// A competition passed in replaces the stored one. If neither is present, nothing happens.
    /// </summary>
    public void EnterCompDetail(CompetitionDatas data = null)
    {
        if (data != null)
        {
            _data = data;
        }

        if (_data == null)
        {
            return;
        }
        if (_data.isNew == true)
        {
            _data.isNew = false;
            // The cleared flag is saved under a key built from the competition id, for example
            // Comp12New for id 12.
            CommonUtil.SetDataBool("Comp" + _data.actId + "New", false);
            goNew.SetActive(false);
        }

        GameData.selectedComp = _data;
        GameData.selectedLevel = CompetitionController.instance.SelectCompLevelData(_data);
        // The detail menu opens only if the ranking request reports success. Otherwise nothing
        // more is shown here.
        Interface.GetMyRanking(true, _data, delegate(bool got)
        {
            if (got)
            {
                MenuRootController.instance.ShowMenu(MenuType.COMPETITIONDETAILS);
            }
        });
    }
}
