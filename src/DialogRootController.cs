/*
 * Keeps a stack of open dialogs, with only the top one visible, and hands input between dialogs
 * and the current menu. ShowDialog hides the current top, shows the requested container and pushes
 * it. CloseDialog pops the top and either reveals the next dialog or, when the stack empties,
 * gives the event mask back to the menu and runs any pending game start or exit. While a race is
 * running, opening a dialog pauses the game for the listed level types and emptying the stack
 * resumes it. Escape closes the top dialog unless a waiting dialog or a menu guide is showing.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DialogContainer
{
    public DialogType type;
    public GameObject[] dialogItems; 
}

public class DialogRootController : MonoBehaviour 
{
    public DialogContainer[] Dialogs;
    Stack<DialogContainer> DialogStack;

    public UICamera NGUICamera;
    public LayerMask MenuLayer;
    public LayerMask DialogLayer;
    public static DialogRootController instance;

    /// <summary>
    /// Stays false while InitDialog hides every container, so that first hiding skips the input
    /// changes in SetDialogActive.
    /// </summary>
    bool hasInited;

    #region MonoBehaviour

    void Awake()
    {
        instance = this;
        this.hasInited = false;
        InitDialog();
    }

    void Update()
    {
        if (MenuUIManager.isLoadUIFinished)
        {
            if (Input.GetKeyUp(KeyCode.Escape) && GameData.isShowDialog && !GameData.isShowWaiting && !GameData.isShowMenuGuide)
            {
                CloseDialog();
                // The key is used up here, so that MainBoard and BackButton, should they update
                // later in this frame, don't also exit or go back.
                Input.ResetInputAxes();
            }
        }
        // Reapplies the dialog mask each frame while a dialog is up, unless an unclickable layer
        // has taken over.
        if(GameData.isShowDialog && NGUICamera.eventReceiverMask!=DialogLayer && !GameData.isShowUnclickLayer)
        {
            NGUICamera.eventReceiverMask = DialogLayer;
        }
    }

    #endregion

    /// <summary>
    /// Picks one dialog on entry: the guide tip on first launch, otherwise the daily reward if it
    /// is due and no race is on, otherwise the server info when not coming from a race.
    /// </summary>
    public void Show(bool isFromGame)
    {
        InitDialog();

        if (GameData.isFirstIntoGame)
        {
            ShowDialog(DialogType.GuideTip);
        }
        else if (RewardDate.sharedInstance().isTodayReward() && !GameData.isStartToPlay)
        {
            ShowDialog(DialogType.Reward);
        }
        else if(!isFromGame)
        {
            UI.UIInfo.ShowSeverInfo();
        }
    }

    void InitDialog()
    {
        if(this.hasInited)
        {
            return;
        }
        this.DialogStack = new Stack<DialogContainer>();
        for (int i = 0; i < Dialogs.Length; i++)
        {
            SetDialogActive(Dialogs[i], false);
        }
        this.hasInited = true;
    }

    void PreDialog()
    {
        if (DialogStack.Count > 0)
        {
            SetDialogActive(DialogStack.Peek(), false);
        }
    }

    public void ShowDialog(DialogType type)
    {
        // The mask is switched before the duplicate check, so asking for the dialog already on top
        // still blocks menu clicks.
        NGUICamera.eventReceiverMask = DialogLayer;

        if(DialogStack.Count>=1)
        {
            if(DialogStack.Peek().type == type)
            {
                return;
            }
        }
        // Every container of the requested type is pushed in turn. A type missing from Dialogs
        // pushes nothing, but isShowDialog is still set.
        for (int i = 0; i < Dialogs.Length; i++)
        {
            if (Dialogs[i].type == type)
            {
                PreDialog();
                SetDialogActive(Dialogs[i], true);
                DialogStack.Push(Dialogs[i]);
            }
        }

        GameData.isShowDialog = true;
        if(GameData.isStartToPlay)
        {
            switch(GameData.selectedLevel.levelType)
            {
                case LevelType.Classic:
                case LevelType.Knockout:
                case LevelType.Fence:
                case LevelType.Guide:
                case LevelType.CompetitionClassic:
                case LevelType.CompetitionFence:
                    PlayExeMessage.instance.OnlyPauseGame();
                    break;
            }
        }
    }

    public DialogType CurrentType()
    {
        if(this.DialogStack!=null)
        {
            if(DialogStack.Count>0)
            {
                return DialogStack.Peek().type;
            }
        }
        return DialogType.None;
    }

    public LayerMask CurrentMask()
    {
        return NGUICamera.eventReceiverMask;
    }

    public void CloseDialog()
    {
        if (DialogStack.Count > 0)
        {
            SetDialogActive(DialogStack.Peek(), false);
            DialogStack.Pop();

            if (DialogStack.Count == 0)
            {
                NGUICamera.eventReceiverMask = MenuLayer;
                GameData.isShowDialog = false;
                if(GameData.isStartToPlay)
                {
                    switch(GameData.selectedLevel.levelType)
                    {
                        case LevelType.Classic:
                        case LevelType.Knockout:
                        case LevelType.Fence:
                        case LevelType.Guide:
                        case LevelType.CompetitionClassic:
                        case LevelType.CompetitionFence:
                            PlayExeMessage.instance.OnlyResumGame();
                            break;
                    }
                }
                // A game start or exit requested while dialogs were open runs only once the last
                // dialog closes.
                if (GameData.tryToStartGame)
                {
                    GameData.tryToStartGame = false;
                    MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
                }
                else if(GameData.tryToExitGame)
                {
                    GameData.tryToExitGame = false;
                    SDKManager.Quit();
                }
            }
            else
            {
                SetDialogActive(DialogStack.Peek(), true);
                GameData.isShowDialog = true;
                // A guide tip that surfaces on a day with no reward due is closed at once as well,
                // which calls this method again.
                if (DialogStack.Peek().type == DialogType.GuideTip && !RewardDate.sharedInstance().isTodayReward())
                {
                    CloseDialog();
                }
            }
        }
    }

    public void CloseAllDialog()
    {
        // Only empties the stack; the shown objects, the event mask and isShowDialog stay as they
        // are.
        DialogStack.Clear();
    }

    public int CurrentDialogLength()
    {
        if (this.DialogStack != null)
        {
            return DialogStack.Count;
        }
        return 0;
    }

    void SetDialogActive(DialogContainer dialog, bool isActive)
    {
        // These two waiting dialogs set isShowWaiting, which blocks Escape in Update.
        if (dialog.type == DialogType.BuyWait || dialog.type == DialogType.NetworkWaiting)
        {
            GameData.isShowWaiting = isActive;
        }
        for (int i = 0; i < dialog.dialogItems.Length; i++)
        {
            dialog.dialogItems[i].SetActive(isActive);
            if(hasInited)
            {
                UI.InputController.instance.DialogInput(dialog.dialogItems[i], isActive);
            }
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void BackToMain()
    {
        if(GameData.isStartToPlay)
        {
            PlayExeMessage.instance.BackMain();
        }
        else if(MenuRootController.instance.currentType()!=MenuType.MAIN)
        {
            MenuRootController.instance.BackMenu();
        }
    }

    /// <summary>
    /// Lets the next InitDialog rebuild the stack and hide every container again.
    /// </summary>
    public void Clear()
    {
        this.hasInited = false;
        this.DialogStack.Clear();
    }
}
