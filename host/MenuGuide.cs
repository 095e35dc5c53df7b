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
        Fill<GuideTipDialog>(DialogOf(DialogType.GuideTip), "GuideTip");
    }
}
