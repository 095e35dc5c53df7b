/*
 * Keeps a stack of menus with only the top one visible and, after Show, MAIN at the bottom.
 * ShowMenu hides the current top and pushes the requested menu, BackMenu and ClearMenu pop back
 * down, and ChangeCurrentType swaps the top. Every visibility change also goes through
 * InputController.MenuInput. The click layer helpers save and restore the UI camera's event mask
 * around unclickable states.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;

[System.Serializable]
public class MenuContainer
{
    public MenuType type;
    public GameObject[] menuItems;
}

public class MenuRootController : MonoBehaviour 
{
    public MenuContainer[] Menus;
    Stack<MenuContainer> MenuStack;
    public UICamera NGUICamera;
    public LayerMask ClickLayer;
    public LayerMask UnClickLayer;
    public static MenuRootController instance;

    public GuideShowController guideController;
    public GuideExeMessage guideExeMessage;
    public DiamondBuyQueue buyQueue;
    public WeaponSelectController weaponController;
    public AllMissionsController missionController;
    public PropSelectedInfo propInfo;
    public StoreBoardController storeController;
    public MotorIndexPoints motorIndexPoints;
    public StartBoard startBoard;
    public RandomProp randomProp;
    public BuyMotorButton buyMotor;
    public EventRewardDialog eventReward;

    LayerMask CurrentLayer;

    #region MonoBehaviour

    void Awake()
    {
        // The sub-controllers are initialised before instance is set, so instance is still unset
        // while their Init methods run.
        guideExeMessage.Init();
        buyQueue.Init();
        weaponController.Init();
        propInfo.Init();
        storeController.Init();
        motorIndexPoints.Init();
        startBoard.Init();
        randomProp.Init();
        missionController.Init();
        buyMotor.Init();
        eventReward.Init();

        instance = this;
    }

    void Start()
    {
        Application.targetFrameRate = 30;
        guideController.InitGuide();
    }

    void Update()
    {
        // P toggles pause, decided by whether the PAUSE menu is on the stack.
        if(Input.GetKeyDown(KeyCode.P))
        {
            if (ContainMenuType(MenuType.PAUSE))
            {
                PlayExeMessage.instance.ResumeGame();
            }
            else
            {
                PlayExeMessage.instance.PauseGame();
            }
        }
    }

    #endregion

    public void Show()
    {
        InitMenu();
        ShowMenu(MenuType.MAIN);
        UI.EventController.instance.CollectDataByType(EventContentType.ContinuousLogin, 1);
    }

    void InitMenu()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Each call starts a fresh stack and hides every menu.
        MenuStack = new Stack<MenuContainer>();
        for (int i = 0; i < Menus.Length; i++)
        {
            SetMenuActive(Menus[i], false);
        }
    }

    void PreMenu()
    {
        if (MenuStack.Count > 0)
        {
            SetMenuActive(MenuStack.Peek(), false);
        }
    }

    public void SetClickLayer()
    {
        GameData.isShowUnclickLayer = false;
        NGUICamera.eventReceiverMask = ClickLayer;
    }

    public void SetUnClickLayer()
    {
        GameData.isShowUnclickLayer = true;
        // Saves the mask so that ResumeClickLayer can restore it. Calling this twice before
        // resuming saves the unclickable mask itself.
        CurrentLayer = NGUICamera.eventReceiverMask;
        NGUICamera.eventReceiverMask = UnClickLayer;
    }

    public void ResumeClickLayer()
    {
        GameData.isShowUnclickLayer = false;
        NGUICamera.eventReceiverMask = CurrentLayer;
    }

    public void ShowMenu(MenuType type)
    {
        // The click layer is set even when the requested menu is already on top.
        SetClickLayer();
        if (currentType() == type)
        {
            return;
        }
        for (int i = 0; i < Menus.Length; i++)
        {
            if (Menus[i].type == type)
            {
                PreMenu();
                MenuStack.Push(Menus[i]);
                SetMenuActive(Menus[i], true);
            }
        }
    }

    public void BackMenu(bool isShowSpree = false)
    {
        // The bottom menu is never popped. With isShowSpree set, landing back on a lone MAIN shows
        // spree point 4.
        if (MenuStack.Count > 1)
        {
            SetMenuActive(MenuStack.Peek(), false);
            MenuStack.Pop();
            SetMenuActive(MenuStack.Peek(), true);
            if(isShowSpree)
            {
                if(MenuStack.Count==1 && MenuStack.Peek().type == MenuType.MAIN)
                {
                    UI.DynamicSpreeController.instance.ShowSpreeByPointIndex(4);
                }
            }
        }
    }

    public void ChangeCurrentType(MenuType type)
    {
        // Replaces the top menu, so the stack depth stays the same.
        if (MenuStack != null && MenuStack.Count > 0)
        {
            if (currentType() == type)
            {
                return;
            }
            SetMenuActive(MenuStack.Peek(), false);
            MenuStack.Pop();
            ShowMenu(type);
        }
    }

    public MenuType currentType()
    {
        if (MenuStack != null && MenuStack.Count > 0)
        {
            return MenuStack.Peek().type;
        }
        return MenuType.NONE;
    }

    public bool ContainMenuType(MenuType type)
    {
        for (int i = 0; i < Menus.Length; i++)
        {
            if(Menus[i].type == type)
            {
                // Checks the stack for the first container of this type only; before Show there is
                // no stack.
                return this.MenuStack != null && this.MenuStack.Contains(this.Menus[i]);
            }
        }
        return false;
    }

    void SetMenuActive(MenuContainer menu, bool isActive)
    {
        for (int i = 0; i < menu.menuItems.Length; i++)
        {
            menu.menuItems[i].SetActive(isActive);
            InputController.instance.MenuInput(menu.menuItems[i], isActive);
        }
    }

    public void ClearMenu()
    {
        if (MenuStack != null)
        {
            // Pops down to the bottom menu and shows it; if no stack exists yet, an empty one is
            // made.
            while (MenuStack.Count > 1)
            {
                SetMenuActive(MenuStack.Peek(), false);
                MenuStack.Pop();
            }
            SetMenuActive(MenuStack.Peek(), true);
        }
        else
        {
            MenuStack = new Stack<MenuContainer>();
        }
    }

    /// <summary>
    /// Needs a non-empty stack, because Stack.Peek throws otherwise, for example before Show.
    /// </summary>
    public GameObject[] CurrentMenuItems()
    {
        return MenuStack.Peek().menuItems;
    }

    public void Clear()
    {
        this.MenuStack.Clear();
    }
}
