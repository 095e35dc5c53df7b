/*
 * Login button handler: hides every login panel and starts ClientLogin.
 */
using UnityEngine;
using Client;

namespace UI
{
    public class BindingSuccessDialog : MonoBehaviour
    {
        // 登录
        public void Login()
        {
            AccountLoginController.instance.SetAllDisable();
            ClientLogin.instance.Login();
        }
    }
}
