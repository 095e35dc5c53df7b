using UnityEngine;

namespace UI
{
    /// <summary>
    /// The switches that turn features and offers on and off, as set in the inspector. It is made
    /// in the login scene and lives on, so every menu and race reads the same values.
    /// </summary>
    public class FunctionSwitchController : MonoBehaviour
    {
        public static FunctionSwitchController instance;

        // Buttons of the main menu.
        public bool IsShowMoreGame = false;
        public bool IsShowReview = false;
        public bool IsShowExchange = true;
        public bool IsShowGetFreeDiamond = true;

        // Purchases: IsAutoPay starts the offered order without a tap; MaxPayValue (yuan) caps
        // the diamond pack the shortfall dialog offers.
        public bool IsAutoPay = false;
        public int MaxPayValue = 100;
        // Index into DynamicSpreeShowTypeCtr.dialogs.
        public int DynamicSpreeShowType = 0;

        public bool IsForceGuide = false;

        // Lottery; a free draw comes back this many hours after the last one.
        public bool IsLotteryOpened = true;
        public float FreeGoldLotteryTime = 24f;
        public float FreeDiamondLotteryTime = 48f;

        // Online modes; IsSelectedCompetitionMode tells which locked mode was tapped.
        public bool IsCompetitionModeOpened = true;
        public bool IsMultiplayerModeOpened = true;
        public bool IsSelectedCompetitionMode = false;

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
