/*
 * A missions menu button. Each time it is enabled, it refreshes all missions and shows a badge
 * with the number completed; clicking opens the mission menu.
 */
using UnityEngine;

public class MissionButton : MonoBehaviour
{
    public AllMissionsController missionController;
    public GameObject tipTag;
    public UILabel countLabel;

    private int doneCount;

    void OnEnable()
    {
        missionController.UpdateAllMissions();
        if (missionController.DoneCount() > 0)
        {
            if (!tipTag.activeInHierarchy)
                tipTag.SetActive(true);
            // doneCount caches the last number shown, so the label is rewritten only when the
            // count changes. It starts at 0, and a count of 0 hides the badge instead.
            if (doneCount != missionController.DoneCount())
            {
                doneCount = missionController.DoneCount();
                countLabel.text = doneCount + string.Empty;
            }
        }
        else
        {
            if (tipTag.activeInHierarchy)
                tipTag.SetActive(false);
        }
    }

    void OnClick()
    {
        MenuRootController.instance.ShowMenu(MenuType.MISSION);
    }

}
