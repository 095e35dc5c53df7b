/*
 * Shows one task of the selected level: its text, and a star tinted white when the task is
 * finished and gray otherwise. It refreshes each time the object is enabled.
 */
using UnityEngine;
using UI;

namespace UI
{
    public class TaskInfo : MonoBehaviour
    {
        public int taskIndex;
        public UILabel taskInfo;
        public UISprite sprStarIcon;

        private void OnEnable()
        {
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            // Missing tasks, or an index past the end, log an error and leave the label and star
            // unchanged.
            if (GameData.selectedLevel.tasks == null || taskIndex >= GameData.selectedLevel.tasks.Length)
            {
                Debug.LogError("Level Task Index : " + taskIndex + " None !");
                return;
            }
            taskInfo.text = UIInfo.GetTaskInfo(GameData.selectedLevel.tasks[taskIndex]);
            sprStarIcon.color = GameData.selectedLevel.tasks[taskIndex].isFinished ? Color.white : GameData.GrayedColor;
        }
    }
}
