/*
 * On click, hands control to PlayExeMessage's BackMain.
 */
using UnityEngine;

public class QuitMuityplayButton : MonoBehaviour 
{
    public void OnClick ()
    {
        PlayExeMessage.instance.BackMain();
    }
}
