/*
 * Holds popup advertisements parsed from a server JSON object and loads their images. Each
 * downloaded image is cached in an ImageCache folder under the persistent data path, in a file
 * named by the string hash code of its URL. SetAdsList turns each non-empty property into a
 * PopupAds through SetAds. AddAd then drops spree and competition ads whose target is missing or
 * no longer available, starts a coroutine that loads the image from the cache or the network, and
 * adds the ad to the list. Each successful load sets loaded and raises OnImageLoaded; AdOperation
 * carries out an ad's action, and DeleteUselessImage removes cached files that no current ad
 * points at.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UI;
using System;
using System.IO;

namespace UI
{
    public class PopupAds
    {
        public string url;
        public Texture2D texture;
        public PopupAdsPos pos;
        public PopupAdsType type;
        public string detail;

        public bool loaded = false;
        public bool read = false;

        /// <summary>
        /// On success it stores the texture, marks the ad loaded and notifies the controller before
        /// writing the PNG into the cache folder under the URL's hash. Listeners therefore see the
        /// texture before the file exists. On failure it closes the popup dialog if that dialog is
        /// the one currently open.
        /// </summary>
        public IEnumerator LoadServerImage(string path, string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                texture = www.texture;
                loaded = true;
                PopupAdsController.instance.ImageLoaded();
                byte[] pngData = texture.EncodeToPNG();
                File.WriteAllBytes(path + url.GetHashCode(), pngData);
              
            }
            else
            {
                if (WebManager.Ins.isShowLog)
                {
                    Debug.Log("Load Image Error: " + www.error);
                }
                if (DialogRootController.instance.CurrentType() == DialogType.PopAds)
                {
                    DialogRootController.instance.CloseDialog();
                }
            }
        }

        public IEnumerator LoadLocalImage(string filePath)
        {
            WWW www = new WWW(filePath);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                texture = www.texture;
                loaded = true;
                PopupAdsController.instance.ImageLoaded();
            }
            else
            {
                if (WebManager.Ins.isShowLog)
                {
                    Debug.Log("Load Image Error: " + www.error);
                }
                if (DialogRootController.instance.CurrentType() == DialogType.PopAds)
                {
                    DialogRootController.instance.CloseDialog();
                }
            }
        }

        public void AdOperation()
        {
            switch(type)
            {
                case PopupAdsType.Competition:
                    // Closes dialogs one by one until none is open; the loop relies on CloseDialog
                    // eventually making CurrentType return None.
                    while (DialogRootController.instance.CurrentType() != DialogType.None)
                    {
                        DialogRootController.instance.CloseDialog();
                    }
                    
                    int competitionId = 0;
                    // detail must hold a numeric competition id; otherwise nothing else happens
                    // after the dialogs are closed.
                    if (int.TryParse(detail, out competitionId))
                    {
                        CompetitionDatas data = CompetitionController.instance.GetCompetitionById(competitionId);
                        // The competition detail opens only from the callback, after the summary
                        // has been entered.
                        CompetitionButton.instance.EnterCompSummary(delegate(bool afterEnter) {
                            ShowCompetitionDetailButton.Instance.EnterCompDetail(data);

                        });
                        
                    }
                    break;
                case PopupAdsType.Spree:
                    // Moves the popup on to the next ad before acting on the spree.
                    PopupAdsDialog.Instance.ShowNextAd();
                    int id = 0;
                    
                    if(int.TryParse(detail, out id))
                    {
                        DynamicSpreeData data = DynamicSpreeController.instance.GetSpreeDataById(id);
                        DynamicSpreeController.instance.currentSpree = data;
                        // Cash sprees always open their spree page. Other cost types go straight
                        // to TryBuySpree when the ad sits in the popup dialog, and open the spree
                        // page from any other position.
                        if (data.costType == SpreeCostType.Cash)
                        {
                            DynamicSpreeController.instance.ShowSpree(data.spreeId);
                        }
                        else
                        {
                            switch(pos)
                            {
                                case PopupAdsPos.PopupDialog:         
                                    DynamicSpreeController.instance.TryBuySpree(data);                           
                                    break;
                                default:
                                    DynamicSpreeController.instance.ShowSpree(data.spreeId);
                                    break;
                            }                                                          
                        }                       
                    }
                    break;
                case PopupAdsType.Url:              
                    // detail is used as the URL to open, and then the popup moves on to the next
                    // ad.
                    Application.OpenURL(detail);
                    PopupAdsDialog.Instance.ShowNextAd();
                    break;
                case PopupAdsType.OnlyShow:
                    break;
            }
        }
    }

    public class PopupAdsController : MonoBehaviour
    {
        public static PopupAdsController instance;

        /// <summary>
        /// Every ad that AddAd accepts, in the order it arrived, whether or not its image has
        /// loaded yet; nothing in this class removes entries.
        /// </summary>
        List<PopupAds> adsList = new List<PopupAds>();

        public static event Action OnImageLoaded;

        public PopupAds currentAd;

        /// <summary>
        /// Ends with a slash, so cache file names are appended to it directly.
        /// </summary>
        string path;

        void Awake()
        {
            instance = this;
            path = Application.persistentDataPath + "/ImageCache/";
            if(!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Returns a new list of the ads at pos in their original order, so callers can change it
        /// without touching adsList.
        /// </summary>
        public List<PopupAds> GetAdsList(PopupAdsPos pos)
        {
            List<PopupAds> list = new List<PopupAds>();
            foreach(PopupAds ads in adsList)
            {
                if (ads.pos == pos)
                {
                    list.Add(ads);
                }                   
            }
            return list;
        }

        /// <summary>
        /// A null detail gives null at once; otherwise the first ad matching type, pos and detail
        /// is returned, or null if none does.
        /// </summary>
        public PopupAds GetAd(PopupAdsType type, PopupAdsPos pos,string detail)
        {
            if (detail == null) return null;

            foreach(PopupAds ads in adsList)
            {
                if(type == ads.type && pos == ads.pos && detail.Equals(ads.detail))
                {
                    return ads;
                }
            }
            return null;
        }

        public void SetAdsList(JToken state)
        {
            if (state == null) return;
            // The token is re-parsed from its text, so the state must be a JSON object. Property
            // names are ignored and only their values are used, and the results are appended to
            // any ads already held.
            JObject obj = JObject.Parse(state.ToString());
            foreach (JProperty adProperty in obj.Properties())
            {
                // Adding an empty string gives the token's text form, so properties whose value
                // prints as empty are skipped.
                if (!string.IsNullOrEmpty(adProperty.Value + ""))
                {
                    SetAds(adProperty.Value);
                }
            }
        }

        private void SetAds(JToken adValue)
        {
            if(adValue == null)
            {
                return;
            }
            PopupAds ads = new PopupAds();
            if (adValue["url"] != null)
            {
                ads.url = adValue["url"].ToString();
            }
            if (adValue["pos"] != null)
            {
                int posValue = 0;
                // A missing field keeps its default, and a non-numeric pos or type becomes 0
                // because TryParse sets the output to 0 when it fails.
                int.TryParse(adValue["pos"].ToString(), out posValue);
                ads.pos = (PopupAdsPos)posValue;
            }
            if (adValue["type"] != null)
            {
                int typeValue = 0;
                int.TryParse(adValue["type"].ToString(), out typeValue);
                ads.type = (PopupAdsType)typeValue;
            }
            if (adValue["detail"] != null)
            {
                ads.detail = adValue["detail"].ToString();
            }
            AddAd(ads);
        }

        public void AddAd(PopupAds ad)
        {
            // For spree and competition ads, detail must parse as an int, or int.Parse throws. A
            // spree is dropped when not found, or when it was bought and cannot be bought again,
            // since && binds tighter than ||. A competition is dropped when not found or when
            // isFinish is 1.
            if(ad.type == PopupAdsType.Spree)
            {
                DynamicSpreeData data = DynamicSpreeController.instance.GetSpreeDataById(int.Parse(ad.detail));
                if (data == null || !data.isBuyMore && data.hasBuy)
                {
                    return;
                }
            }

            if(ad.type == PopupAdsType.Competition)
            {
                CompetitionDatas data = CompetitionController.instance.GetCompetitionById(int.Parse(ad.detail));
                if (data == null || data.isFinish == 1)
                {
                    return;
                }
            }

            DirectoryInfo dir = new DirectoryInfo(path);
            // url must be set, since its hash names the cache file. A cached file is loaded
            // locally; otherwise the image is downloaded and then cached.
            if(!File.Exists(path + ad.url.GetHashCode()))
            {               
                StartCoroutine(ad.LoadServerImage(path, ad.url));
            }
            else
            {
                StartCoroutine(ad.LoadLocalImage("file:///" + path + ad.url.GetHashCode()));
            }
            // The ad is listed at once, before its image arrives; the loaded flag tells readers
            // whether the texture is ready.
            adsList.Add(ad);
        }

        public void ImageLoaded()
        {
            // The event is raised only when a handler is subscribed.
            if (OnImageLoaded != null)
            {
                OnImageLoaded();
            }
        }

        public int GetAdsCount(PopupAdsPos pos)
        {
            int count = 0;
            foreach(PopupAds ads in adsList)
            {
                if(ads.pos == pos)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// With no ads held, every file in the cache folder is deleted. Otherwise each file is
        /// checked against the ads in order: a match stops the walk, and reaching the last ad
        /// without one deletes the file. With ads hashed A and B and files A, B and C, file C fails
        /// at index 0 and again at index 1, which is the last, so it is deleted.
        /// </summary>
        public void DeleteUselessImage()
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            FileInfo[] files = dir.GetFiles();
            foreach(FileInfo file in files)
            {
                if(adsList.Count == 0)
                {
                    if(File.Exists(path + file.Name))
                    {
                        File.Delete(path + file.Name);
                    }
                }
                else
                {
                    int index = 0;
                    foreach(PopupAds ads in adsList)
                    {
                        if (ads.url.GetHashCode().ToString().Equals(file.Name))
                        {
                            break;
                        }
                        else
                        {
                            if (index >= adsList.Count - 1)
                            {
                                if (File.Exists(path + file.Name))
                                {
                                    File.Delete(path + file.Name);
                                }
                            }
                        }
                        index++;
                    }
                }
            }
        }

    }
}
