/*
 * BackButton goes back one menu on a click or Escape. It ignores Escape while a dialog is shown,
 * and clicks while the motor view is moving or play is starting. BackMainButton leaves the level,
 * logging a failed level when leaving from the pause menu.
 */
using UnityEngine;

namespace UI
{
    public class BackButton : MonoBehaviour
    {
        void Update()
        {
            if (GameData.isShowDialog)
                return;
            
            if (Input.GetKeyUp(KeyCode.Escape))
                OnClick();
        }

        public void OnClick()
        {
			if (MotorShowController.instance.IsMoving || GameData.isStartToPlay)
				return;
			
            MenuRootController.instance.BackMenu(true);
            return;
        }
    }
	public class BackMainButton : MonoBehaviour
	{
		public void OnClick()
		{
			if(MenuRootController.instance.currentType() == MenuType.PAUSE) 
				TalkingDataAnalytics.FailLevel(GameData.selectedLevel,true);
			
		    PlayExeMessage.instance.BackLevel();
		}
	}

}
