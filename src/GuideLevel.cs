/*
 * Sets up and records the tutorial run. StartGuide puts fixed level, motor and weapon choices into
 * GameData, turns on button mode and auto attack and saves both, clears the first-launch flag,
 * then opens the START_LOAD menu. ShowConfirm opens the guide confirm dialog. PassGuide leaves
 * guide mode, clears the guide flags through RecordGuide and closes the dialog.
 */
using UnityEngine;
using UI;

public class GuideLevel : MonoBehaviour {
    public LevelData guideLevel;
    public MotorData guideMotor;    
    public WeaponData guideWeapon;
    public GameObject guideBoard;
    
    public void StartGuide()
    {
        GameData.isInGuideScene = true;
        GameData.useMissileEnable = false;

        GameData.selectedLevel = guideLevel;
        GameData.selectedMotor = guideMotor;
        GameData.selectedWeapon = guideWeapon;

        GameData.isButtonMode = true;
        // The in-memory flag is set first and then saved under a key of the same name, so the
        // choice is kept in saved data as well.
        CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);

        GameData.isAutoAttack = true;
        CommonUtil.SetDataBool("isAutoAttack", GameData.isAutoAttack);
        
        // Passing false clears only the first-launch flag, so starting the guide is never recorded
        // as passing it.
        RecordGuide(false);

        MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
    }

    public void ShowConfirm()
    {
        DialogRootController.instance.ShowDialog(DialogType.GuideTipConfirm);
    }

    public void PassGuide()
    {
        GameData.isInGuideScene = false;
        RecordGuide(true);
        DialogRootController.instance.Show(false);
    }

    /// <summary>
    /// Clears the first-launch flag at most once, in GameData and in saved data, and passes the
    /// change to Interface. Only when isPass is true does it also clear the menu guide and update
    /// guide flags the same three ways.
    /// </summary>
    void RecordGuide(bool isPass)
    {
        if(GameData.isFirstIntoGame)
        {
            GameData.isFirstIntoGame = false;
            CommonUtil.SetDataBool("isFirstIntoGame", false);
            Interface.FirstIntoGameChange(false, null);
        }

        if(isPass)
        {
            GameData.isNeedMenuGuide = false;
            CommonUtil.SetDataBool("isNeedMenuGuide", false);
            Interface.NeedMenuGuideChange(false, null);

            GameData.isNeedUpdateGuide = false;
            CommonUtil.SetDataBool("isNeedUpdateGuide", false);
            Interface.NeedUpdateGuideChange(false, null);
        }
    }
}
