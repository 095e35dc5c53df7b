/*
 * Sends a click to DoLogout, which chooses between SDK logout and local logout.
 */
using UnityEngine;

namespace UI
{
    public class LogoutButton : MonoBehaviour
    {
        void OnClick()
        {
            AccountLoginController.instance.DoLogout();
        }
    }
}
