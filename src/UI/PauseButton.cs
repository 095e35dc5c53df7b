/*
 * Passes a click to the play-message singleton to pause the game.
 */
using UnityEngine;

namespace UI
{
	public class PauseButton : MonoBehaviour
	{
		public void OnClick()
		{
			PlayExeMessage.instance.PauseGame ();
		}

	}
}
