/*
 * A click flips and saves the auto-attack flag and shows the attack button only in manual mode.
 * The label shows one of two mode strings, set on enable as well as on click.
 */
using UnityEngine;

public class ChangeButton : MonoBehaviour
{
	public UILabel showLabel;

    public GameObject attackButton; 
	
	// Use this for initialization
	void Start()
	{
	}
    void OnEnable()
    {
	    if (GameData.isAutoAttack)
			showLabel.text = "自动";
		else
			showLabel.text = "手动";
    }

    void OnClick()
    {
        GameData.isAutoAttack = GameData.isAutoAttack ? false : true;
        CommonUtil.SetDataBool("isAutoAttack", GameData.isAutoAttack);
		
        attackButton.SetActive(!GameData.isAutoAttack);

        if (GameData.isAutoAttack)
			showLabel.text = "自动";
		else
			showLabel.text = "手动";
    }
}
