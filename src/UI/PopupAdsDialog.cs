/*
 * Shows popup-position ads one at a time in a texture, with a loading object shown while no
 * unread, loaded ad exists. When enabled it subscribes to OnImageLoaded and tries to show an ad.
 * The showing flag keeps later image loads from replacing the ad already on screen, and OnDisable
 * clears that flag and unsubscribes. ShowNextAd moves on to the next unread ad, or, when none is
 * left, closes the dialog and prunes the image cache.
 */
using UnityEngine;
using UI;

namespace UI
{
    public class PopupAdsDialog : MonoBehaviour
    {
        private static PopupAdsDialog instance;
        /// <summary>
        /// Falls back to searching the scene when Awake has not yet set the field.
        /// </summary>
        public static PopupAdsDialog Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<PopupAdsDialog>();
                }
                return instance;
            }
        }

        public GameObject goLoading;
        public UITexture texAd;

        private bool showing = false;

        void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
            // OnEnable runs before Start, so this call returns at once if OnEnable already showed
            // an ad and otherwise tries again.
            InitShow();
        }

        void OnEnable()
        {
            PopupAdsController.OnImageLoaded += ShowLoaded;
            // Each opening shows the next unread popup, or the spinner.
            InitShow();
        }

        void OnDisable()
        {
            showing = false;
            PopupAdsController.OnImageLoaded -= ShowLoaded;
        }

        /// <summary>
        /// When no ad is ready, the loading object stays up until ShowLoaded finds one after an
        /// image arrives.
        /// </summary>
        private void InitShow()
        {
            if(showing)
            {
                return;
            }
            if(!ShowAd())
            {
                texAd.gameObject.SetActive(false);
                goLoading.SetActive(true);
                showing = false;
            }            
        }

        public void ShowLoaded()
        {
            if(showing)
            {
                return;
            }
            ShowAd();
        }

        /// <summary>
        /// Takes the first loaded ad that has not been read and marks it read, so each ad appears
        /// once while the controller keeps it; returns false when there is none.
        /// </summary>
        public bool ShowAd()
        {
            foreach (PopupAds ads in PopupAdsController.instance.GetAdsList(PopupAdsPos.PopupDialog))
            {
                if (ads.loaded && !ads.read)
                {
                    PopupAdsController.instance.currentAd = ads;
                    texAd.gameObject.SetActive(true);
                    goLoading.SetActive(false);

                    texAd.mainTexture = ads.texture;
                    ads.read = true;
                    showing = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows a given loaded ad without marking it read or setting showing, so later load events
        /// can still replace it.
        /// </summary>
        public bool ShowAd(PopupAds ad)
        {
            if (ad != null && ad.loaded)
            {
                PopupAdsController.instance.currentAd = ad;
                texAd.gameObject.SetActive(true);
                goLoading.SetActive(false);

                texAd.mainTexture = ad.texture;
                return true;
            }
            return false;
        }

        public void ShowNextAd()
        {
            // Ignores the showing flag, so it always advances; when nothing unread is left, it
            // closes the popup dialog if that dialog is open and deletes cache files that no ad
            // uses.
            if(!ShowAd())
            {
                if (DialogRootController.instance.CurrentType() == DialogType.PopAds)
                {
                    DialogRootController.instance.CloseDialog();
                }
                PopupAdsController.instance.DeleteUselessImage();
            }            
        }
    }
}
