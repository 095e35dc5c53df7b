/*
 * Builds the login screen's objects under a root and wires them together. An
 * AccountLoginController holds one field per screen, and each account dialog gets its own
 * controller whose inputs, labels and buttons are made here. Every button is bound by Tap to a
 * method named by string. Clicks go either to the dialog's own controller (login, register, bind,
 * reset password) or back to the AccountLoginController, which moves between dialogs. The build
 * ends with SetAllDisable, once every screen field has been assigned.
 */
using UnityEngine;
using UI;
using static Scene;

// The login scene's screens: loading, tips and the account dialogs.
public static partial class Scenes
{
    /// <summary> A button whose inspector onClick calls target's method. </summary>
    static GameObject Tap(GameObject parent, string name, MonoBehaviour target, string method)
    {
        GameObject go = Obj(name, parent);
        // EventDelegate names the method by string. Renaming a controller method therefore leaves
        // this binding pointing at a name that no longer exists, while the code still compiles.
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
        return go;
    }

    static UIInput Input(GameObject parent, string name)
    {
        // The child label is named after the field plus "Label", so "Account" gets "AccountLabel".
        // It becomes input.label, the label the input writes its text into.
        UIInput input = Add<UIInput>(parent, name);
        input.label = Label(input.gameObject, name + "Label");
        return input;
    }

    static void BuildLogin(GameObject root)
    {
        // Every screen is a direct child of root and is stored on this controller. The dialog
        // controllers sit on the dialog objects themselves, not on root.
        AccountLoginController login = Add<AccountLoginController>(root, "AccountLoginController");
        login.BackGround = Obj("BackGround", root);
        login.Loading = Obj("Loading", root);
        login.ProgressBar = Obj("ProgressBar", login.Loading);
        login.NoConnectTip = Obj("NoConnectTip", root);
        Label(login.NoConnectTip, "NoConnectLabel", "No connection");
        login.FirstEnterGameTip = Obj("FirstEnterGameTip", root);
        Label(login.FirstEnterGameTip, "FirstEnterLabel", "Connect to the network for the first start");
        login.BindingAccountTip = Obj("BindingAccountTip", root);
        login.BindingCancelDialog = Obj("BindingCancelDialog", root);

        login.LoginDialog = Obj("LoginDialog", root);
        LoginDialogController dialog = login.LoginDialog.AddComponent<LoginDialogController>();
        dialog.Account = Input(login.LoginDialog, "Account");
        dialog.Password = Input(login.LoginDialog, "Password");
        dialog.errorLabel = Label(login.LoginDialog, "ErrorLabel");
        // Both login buttons call the same Login method. They differ only in which field keeps
        // them.
        dialog.goLoginButton = Tap(login.LoginDialog, "LoginButton", dialog, "Login");
        dialog.goOnlyLoginButton = Tap(login.LoginDialog, "OnlyLoginButton", dialog, "Login");
        dialog.goQuickLoginButton = Tap(login.LoginDialog, "QuickLoginButton", dialog, "QuicklyLogin");
        Tap(login.LoginDialog, "RegistButton", dialog, "ShowRegist");
        Tap(login.LoginDialog, "ForgetPasswordButton", dialog, "ShowForgetPasswordDialog");
        // Binding is opened through the AccountLoginController, the same component that the
        // binding dialog's cancel button uses to return to login.
        Tap(login.LoginDialog, "BindingButton", login, "ShowBindingDialog");

        login.RegistDialog = Obj("RegistDialog", root);
        RegistDialogController regist = login.RegistDialog.AddComponent<RegistDialogController>();
        regist.Account = Input(login.RegistDialog, "RegistAccount");
        regist.Password = Input(login.RegistDialog, "RegistPassword");
        regist.ConfirmPassword = Input(login.RegistDialog, "RegistConfirmPassword");
        regist.TipsLabel = Label(login.RegistDialog, "RegistTips");
        Tap(login.RegistDialog, "RegistOKButton", regist, "Regist");
        Tap(login.RegistDialog, "RegistCancelButton", regist, "Cancel");

        login.RegistSuccessDialog = Obj("RegistSuccessDialog", root);
        // The success dialog's component is added inline, and its OK button calls that component's
        // Login.
        Tap(login.RegistSuccessDialog, "RegistSuccessOKButton", login.RegistSuccessDialog.AddComponent<RegistSuccessDialog>(), "Login");

        login.BindingDialog = Obj("BindingDialog", root);
        BindingDialogController binding = login.BindingDialog.AddComponent<BindingDialogController>();
        binding.Account = Input(login.BindingDialog, "BindingAccount");
        binding.Password = Input(login.BindingDialog, "BindingPassword");
        binding.ConfirmPassword = Input(login.BindingDialog, "BindingConfirmPassword");
        binding.TipsLabel = Label(login.BindingDialog, "BindingTips");
        Tap(login.BindingDialog, "BindingOKButton", binding, "Binding");
        // Cancel does not go to the binding controller. It returns through the
        // AccountLoginController to the login dialog.
        Tap(login.BindingDialog, "BindingCancelButton", login, "ShowLoginDialog");

        login.BindingSuccessDialog = Obj("BindingSuccessDialog", root);
        Tap(login.BindingSuccessDialog, "BindingSuccessOKButton", login.BindingSuccessDialog.AddComponent<BindingSuccessDialog>(), "Login");

        login.ForgetPasswordDialog = Obj("ForgetPasswordDialog", root);
        ForgetPasswordDialogController forget = login.ForgetPasswordDialog.AddComponent<ForgetPasswordDialogController>();
        forget.Account = Input(login.ForgetPasswordDialog, "ForgetAccount");
        forget.Password = Input(login.ForgetPasswordDialog, "ForgetPassword");
        forget.PasswordConfirm = Input(login.ForgetPasswordDialog, "ForgetPasswordConfirm");
        forget.Code = Input(login.ForgetPasswordDialog, "Code");
        forget.Tips = Label(login.ForgetPasswordDialog, "ForgetTips");
        // Tap returns the GameObject, so the UIButton it added is fetched back to fill the typed
        // GetCodeButton field. The label is then made under that button's object.
        forget.GetCodeButton = Tap(login.ForgetPasswordDialog, "GetCodeButton", forget, "GetVerificationCode").GetComponent<UIButton>();
        forget.GetCodeButtonLabel = Label(forget.GetCodeButton.gameObject, "GetCodeButtonLabel");
        Tap(login.ForgetPasswordDialog, "ResetPasswordButton", forget, "ResetPassword");
        Tap(login.ForgetPasswordDialog, "ForgetCancelButton", forget, "Cancel");

        login.BlockTip = Obj("BlockTip", root);
        // Fill returns the BlockTip it was given, which is why strAndroid can be set on the same
        // line.
        Fill(login.BlockTip.AddComponent<BlockTip>()).strAndroid = "This account is blocked";
        // Called last, after every screen field on the controller has been assigned.
        login.SetAllDisable();
    }
}
