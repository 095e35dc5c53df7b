/*
 * Confirm dialog for a nickname change. It shows the cost held by NickNameOKButton's costInfo. On
 * confirm it closes itself, charges that cost and then has the button apply the new name.
 */
using UnityEngine;

namespace UI{
public class ChangeNicknameConfirmDialog : MonoBehaviour {

	public UILabel labCount;

	public UISprite sprIcon;
	
	void OnEnable () {
		NickNameOKButton.instance.costInfo.UpdateIcon(this.sprIcon);
		NickNameOKButton.instance.costInfo.UpdateLabel(this.labCount);
	}
	
	public void ChangeName(){
		DialogRootController.instance.CloseDialog();
		// The callback does not check isSuccess, so whenever Cost invokes it the name change runs.
		NickNameOKButton.instance.costInfo.Cost(gameObject, (isSuccess)=>{
			CostSuccess();
		});
	}
	
	public void CostSuccess(){
		NickNameOKButton.instance.ChangeNickname();
	}
}
}
