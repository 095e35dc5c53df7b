/*
 * Waits each frame until GameDataManager reports data loaded, then shows the saved motor once and
 * sets isLoadGarageFinished, which MenuUIManager polls. It deactivates itself when the menu
 * reaches START_LOAD, which stops its Update.
 */
using UnityEngine;

public class GarageManager : MonoBehaviour
{
    public static GarageManager instance;
    public static bool isLoadGarageFinished;
    private bool isStartLoadGarage;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        isLoadGarageFinished = false;
        isStartLoadGarage = false;
    }

    void Update()
    {
        if (GameDataManager.isLoadDataFinished && !isStartLoadGarage)
        {
            // The flag is set before loading, so loadGarage runs only once even though Update
            // keeps running.
            isStartLoadGarage = true;
            loadGarage();
        }
        if (MenuRootController.instance.currentType() == MenuType.START_LOAD)
        {
            gameObject.SetActive(false);
        }
    }

    private void loadGarage()
    {
        MotorShowController.instance.ShowByIndex(GameData.motorShowIndex);
        isLoadGarageFinished = true;
    }
}
