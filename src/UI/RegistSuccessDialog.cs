/*
 * Login button handler after registration: hides every login panel and starts ClientLogin.
 */
using UnityEngine;
using Client;

namespace UI
{
    public class RegistSuccessDialog : MonoBehaviour
    {
        public void Login()
        {
            AccountLoginController.instance.SetAllDisable();
            ClientLogin.instance.Login();
        }
    }
}
