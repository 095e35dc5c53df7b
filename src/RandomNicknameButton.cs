/*
 * Passes a click to the nickname OK button's singleton to request a random nickname.
 */
using UnityEngine;

public class RandomNicknameButton : MonoBehaviour
{
	void OnClick ()
	{
		NickNameOKButton.instance.GetRandomNickname ();
	}
}
