/*
 * Passes a click to the play-message singleton to reset the current game.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour
{
    public void OnClick()
    {
        PlayExeMessage.instance.ResetGame();
    }
}
