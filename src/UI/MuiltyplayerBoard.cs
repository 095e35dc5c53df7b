/*
 * Runs the multiplayer lobby panel. While enabled, it polls the online player count once a second
 * and swaps the tips area for a multiplayer popup ad once one has loaded. OnEnable and OnDisable
 * pair the ad subscription with the repeating poll, so each enable adds exactly one of each.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class MuiltyplayerBoard : MonoBehaviour
    {
        public static MuiltyplayerBoard instance;
        public UILabel NowPlayerCount;
        public LevelData levelData;
        public GameObject goTips;
        public GameObject goAds;
        public UITexture texAd;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            ShowLoaded();
            PopupAdsController.OnImageLoaded += ShowLoaded;

            // Resets the shared levelData on each opening, since MuiltyplayerController hands this
            // same object to GameData.selectedLevel.
            levelData.isNeedUpdate = false;
            levelData.recordTime = 0f;
            getNowPlayerCount();
            InvokeRepeating("getNowPlayerCount", 1f, 1f);
        }

        void OnDisable()
        {
            PopupAdsController.OnImageLoaded -= ShowLoaded;
            CancelInvoke("getNowPlayerCount");
        }

        void getNowPlayerCount()
        {
            if (Interface.isNetworkConnected())
            {
                NowPlayerCount.text = "[8E8E8E]There are [46A3FF]" + MuiltyplayerController.instance.GetCurrentPlayerCount() + "[-] players online[-]";
            }
            else {
                // Without a connection, the dialog is shown and polling stops until the panel is
                // enabled again.
                DialogRootController.instance.ShowDialog(DialogType.NoConnection);
                CancelInvoke("getNowPlayerCount");
            }
        }

        public void ShowLoaded()
        {
            ShowAd();
        }

        public bool ShowAd()
        {
            bool result = false;
            List<PopupAds> adsList = PopupAdsController.instance.GetAdsList(PopupAdsPos.Multiplay);
            foreach (PopupAds ads in adsList)
            {
                // The first loaded ad is used. If none has loaded, the tips and ad objects stay as
                // they were and the method returns false.
                if (ads.loaded)
                {
                    PopupAdsController.instance.currentAd = ads;
                    goTips.SetActive(false);
                    goAds.SetActive(true);
                    texAd.mainTexture = ads.texture;

                    result = true;
                    break;
                }
            }
            return result; ;
        }
    }
}
