/*
 * Holds a right turn while pressed: a press closes any guide and starts turning, and a release
 * ends the turn. Disabling the button also ends the turn, so the turn does not continue once the
 * button is hidden.
 */
using UnityEngine;

public class TurnRightButton : MonoBehaviour
{
    void OnDisable()
    {
        PlayExeMessage.instance.EndTurnRight();
    }

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (GameData.isInGuideScene)
            {
                GuideExeMessage.instance.CloseGuide();
            }
            PlayExeMessage.instance.StartTurnRight();
        }
        else
        {
            PlayExeMessage.instance.EndTurnRight();
        }
    }
}
