using UnityEngine;
using UI;
using static Scene;

// The tutorial: guide tip, guide steps and reward.
public static partial class Scenes
{
    static void BuildGuide(MenuRootController menuRoot)
    {
        GuideShowController guide = Fill<GuideShowController>(ui, "GuideShowController");
        guide.NGUICamera = ui.GetComponent<UICamera>();
        guide.Guides = new GuideContainer[0];
        menuRoot.guideController = guide;
        GuideExeMessage exe = Fill<GuideExeMessage>(ui, "GuideExeMessage");
        exe.guideController = guide;
        menuRoot.guideExeMessage = exe;
        GuideTipDialog tip = Fill<GuideTipDialog>(DialogOf(DialogType.GuideTip), "GuideTip");
        // Skipping the tutorial (asked to confirm) lets the start-up dialogs that wait behind it come.
        GuideLevel guideLevel = Fill<GuideLevel>(ui, "GuideLevel");
        Obj("GuideSkipButton", tip.goNormal).AddComponent<UIButton>().onClick.Add(new EventDelegate(guideLevel, "ShowConfirm"));
        UIButton skip = Obj("GuideSkipOKButton", DialogOf(DialogType.GuideTipConfirm)).AddComponent<UIButton>();
        skip.onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));
        skip.onClick.Add(new EventDelegate(guideLevel, "PassGuide"));
    }
}
