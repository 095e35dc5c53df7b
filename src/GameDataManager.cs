/*
 * Starts data loading when the object wakes. The static loaders run in order, then mission loading
 * waits for Interface.GetTime's callback, which first initialises RewardDate. isLoadDataFinished
 * becomes true only inside that callback, and GarageManager polls it.
 */
using UnityEngine;

public class GameDataManager : MonoBehaviour
{
    public static bool isLoadDataFinished = false;

    public GameObject UI;
    public BillingManager billingManager;

    void Awake()
    {
        // Reset here so a reloaded scene waits for the new load instead of seeing true from the
        // previous one.
        isLoadDataFinished = false;
        loadData();
    }

    private void loadData()
    {
        DontDestroyOnLoad(UI);
        // Sets BillingManager.instance before any data is loaded.
        billingManager.InitManager();
        GameData.LoadLevelData();
        GameData.LoadMotorData();
        GameData.LoadWeaponData();
        GameData.LoadPropData();
        GameData.LoadStoreData();
        GameData.LoadSetData();
        Interface.GetTime(delegate(bool ondone)
        {
            RewardDate.sharedInstance().InitDate();
            GameData.LoadMissionData();
            isLoadDataFinished = true;
        });
    }

    private static System.Action<bool> mg;
}
