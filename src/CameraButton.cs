/*
 * Asks the play controller to switch the camera when clicked.
 */
using UnityEngine;

public class CameraButton : MonoBehaviour
{
    public void OnClick()
    {
        PlayExeMessage.instance.ChangeCamera();
    }
}
