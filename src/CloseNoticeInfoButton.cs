/*
 * Closes the current dialog when clicked.
 */
using UnityEngine;

public class CloseNoticeInfoButton : MonoBehaviour
{
    void OnClick()
    {
        DialogRootController.instance.CloseDialog();
    }
}
