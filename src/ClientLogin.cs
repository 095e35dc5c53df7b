/*
 * Loads the player's save at login and keeps it in step with the server. Login first builds the
 * new-player defaults and lays the local PlayerPrefs save over them. It then takes the server's
 * copy, uploads the local copy first, or goes on offline. Every path except a blocked account ends
 * in EnterMenu, which writes the merged data back to the local keys, fetches the server's
 * configuration and loads the menu scene. A shared flag, kept both in GameData.IsNeedPost and in
 * prefs, marks that the server is behind: TryInvokePostAllInfo sets it, a successful
 * TryToPostAllData clears it, and while it is set Login uploads instead of taking the server's
 * copy.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UI;

namespace Client
{
    /// <summary>
    /// Fills UserAllInfo.allInfo at login and keeps the server's copy of it up to date. The local
    /// save is the set of encrypted PlayerPrefs keys that Interface writes on every change
    /// ("GoldCount", "Prop1Count", "Season0Level2Rank", ...).
    /// </summary>
    public class ClientLogin : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; other code reaches the one login object through it.
        /// </summary>
        public static ClientLogin instance;
        public string menuScene = "Menu";
        /// <summary>
        /// Starts false, so only the first Login after a logout stops at the dialog. It is set on
        /// both paths and never reset here.
        /// </summary>
        private bool hasShowLoginDialog = false;

        void Awake()
        {
            instance = this;
            // Kept across scene loads, so this object and instance survive the menu scene that
            // EnterMenu loads.
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Loads the player's data (new-player defaults, then the local save, then the server's
        /// answer unless the local save holds changes the server has not had) and the menu scene.
        /// After a logout (isAutoLogin false) the login dialog comes first; its own Login call
        /// goes through. A blocked account (10019) stops at the BlockTip.
        /// </summary>
        public void Login()
        {
            // With auto login on, the dialog is skipped entirely.
            if (!GameData.isAutoLogin && !hasShowLoginDialog)
            {
                hasShowLoginDialog = true;
                AccountLoginController.instance.ShowLoginDialog();
                return;
            }
            hasShowLoginDialog = true;
            AccountLoginController.instance.ShowLoading(true);

            UserAllDatas user = UserAllInfo.allInfo;
            // Defaults come first because SyncLocalData only reads keys for dictionary entries
            // that already exist, and a key that is not stored leaves the default in place.
            // Without NewUser, no prop, motor or season key would be read.
            NewUser(user);
            SyncLocalData(user, false);
            // Read from prefs, so an upload left pending by an earlier run still counts here.
            GameData.IsNeedPost = CommonUtil.GetDataBool(GameData.IS_NEED_POST, false);
            if (!Interface.isNetworkConnected())
            {
                // Offline, the local save is marked for upload, so the next TryToPostAllData sends
                // it.
                TryInvokePostAllInfo();
                EnterMenu();
            }
            else if (GameData.IsNeedPost)
            {
                // The upload's outcome is ignored: the menu loads whether it succeeded or failed,
                // and only success clears the flag.
                TryToPostAllData((type) => { EnterMenu(); });
            }
            else
            {
                // Sends username, channel and version, in that order, as the Login call's
                // parameters.
                WebItem item = new WebItem
                {
                    A = "Login",
                    P = new JArray() { user.username, user.channelId, user.versionId },
                    M = "Login",
                    Callback = (callback) =>
                    {
                        JObject result = null;
                        if (callback.Success)
                        {
                            // Only code 10000 yields a result. Any other code, or a failed
                            // request, falls through to marking the local save for upload.
                            JObject data = JObject.Parse(callback.content);
                            int code = int.Parse(data["Code"].ToString());
                            if (code == 10019)
                            {
                                // Returns without EnterMenu, so the menu scene is not loaded.
                                AccountLoginController.instance.ShowBlockTip();
                                return;
                            }
                            if (code == 10000)
                            {
                                result = data["result"] as JObject;
                            }
                        }
                        if (result != null)
                        {
                            // The server's copy overwrites the defaults and local values, and
                            // EnterMenu then writes it to the keys.
                            user.JObjToUser(result);
                        }
                        else
                        {
                            TryInvokePostAllInfo();
                        }
                        EnterMenu();
                    }
                };
                WebManager.Ins.AddItem(item);
            }
        }

        /// <summary>
        /// Uploads the whole save when an earlier change did not reach the server, then calls back
        /// with the result; with nothing to upload it calls back Success at once.
        /// </summary>
        public void TryToPostAllData(Action<WebCallBackType> ondone)
        {
            if (!GameData.IsNeedPost)
            {
                ondone(WebCallBackType.Success);
                return;
            }
            // Sends the whole save in one item rather than single changes.
            WebItem item = new WebItem
            {
                A = "PostAllInfo",
                P = new JArray() { UserToJObj(UserAllInfo.allInfo) },
                M = "User",
                Callback = (callback) =>
                {
                    WebCallBackType type = callback.CallBackType;
                    // The result starts from the transport's outcome, so a failed request passes
                    // its own type on. A request that arrived but carries a code other than 10000
                    // counts as Failed. Only Success clears the flag, so any other outcome leaves
                    // the upload pending.
                    if (callback.Success && int.Parse(JObject.Parse(callback.content)["Code"].ToString()) != 10000)
                    {
                        type = WebCallBackType.Failed;
                    }
                    if (type == WebCallBackType.Success)
                    {
                        SetNeedPost(false);
                    }
                    ondone(type);
                }
            };
            WebManager.Ins.AddItem(item);
        }

        /// <summary>
        /// A change did not reach the server: skip the single updates from now on and upload
        /// everything before the next call that needs an answer (also after a restart).
        /// </summary>
        public void TryInvokePostAllInfo()
        {
            SetNeedPost(true);
        }

        private void SetNeedPost(bool isNeedPost)
        {
            GameData.IsNeedPost = isNeedPost;
            // Both copies must change together: Login reads the prefs key, while the other methods
            // read the GameData field.
            CommonUtil.SetDataBool(GameData.IS_NEED_POST, isNeedPost);
        }

        /// <summary>
        /// Writes the save back to the local keys, so that the "GoldCount"/"DiamondCount" prefs
        /// and allInfo hold the same balance, and loads the menu scene; online, once the server's
        /// switches, gift packs, their show points and popup ads have come (or failed to).
        /// </summary>
        private void EnterMenu()
        {
            // Writing with isSave true means that, after a server login, the keys hold the
            // server's values. Sync does not save per key, so PlayerPrefs.Save runs once
            // afterwards.
            SyncLocalData(UserAllInfo.allInfo, true);
            PlayerPrefs.Save();
            // Offline, the configuration request is skipped and the menu loads at once.
            if (!Interface.isNetworkConnected())
            {
                Application.LoadLevel(menuScene);
                return;
            }
            WebItem item = new WebItem
            {
                A = "GetConfig",
                P = new JArray(),
                M = "Login",
                Callback = (callback) =>
                {
                    JObject data = callback.Success ? JObject.Parse(callback.content) : null;
                    // Only a code-10000 answer is applied. PopulateObject copies the "switch"
                    // object's fields onto the existing FunctionSwitchController instance.
                    if (data != null && int.Parse(data["Code"].ToString()) == 10000)
                    {
                        JsonConvert.PopulateObject(data["result"]["switch"].ToString(), FunctionSwitchController.instance);
                        // Gift packs, their show points and ads all come from this same answer. On
                        // any failure these controllers keep what they had, and the menu still
                        // loads.
                        DynamicSpreeController.instance.UpdateSpreeData(data["result"]["spree"]);
                        DynamicSpreeController.instance.UpdateSpreeShowInfo(data["result"]["spreeShow"]);
                        PopupAdsController.instance.SetAdsList(data["result"]["ads"]);
                    }
                    Application.LoadLevel(menuScene);
                }
            };
            WebManager.Ins.AddItem(item);
        }

        /// <summary>
        /// Every entry GameData.Load*Data reads, as a new player starts: the first motor, season,
        /// level and the boots owned, and the guide still to come.
        /// </summary>
        private void NewUser(UserAllDatas user)
        {
            user.gold = GameData.defaultGoldCount;
            user.diamond = GameData.defaultDiamondCount;
            // Every dictionary gets one entry per index from 0 up to its GameData count, so the
            // later sync and upload loops see a fixed set of keys.
            for (int i = 0; i < GameData.propCount; i++)
            {
                user.propDatas[i] = new PropDatas();
            }
            for (int i = 0; i < GameData.weaponCount; i++)
            {
                user.weaponDatas[i] = new WeaponDatas();
            }
            user.weaponDatas[0].isForever = true;
            for (int i = 0; i < GameData.motorCount; i++)
            {
                user.motorDatas[i] = new MotorDatas();
                for (int j = 0; j < GameData.motorUnitCount; j++)
                {
                    user.motorDatas[i].motorUnits[j] = new MotorUnitsDatas();
                }
            }
            user.motorDatas[0].isLock = false;
            for (int i = 0; i < GameData.seasonCount; i++)
            {
                user.seasonDatas[i] = new SeasonDatas();
                for (int j = 0; j < GameData.levelCount; j++)
                {
                    user.seasonDatas[i].levelDatas[j] = new LevelDatas();
                    for (int k = 0; k < GameData.levelTaskCount; k++)
                    {
                        user.seasonDatas[i].levelDatas[j].tasks[k] = new TaskDatas();
                    }
                }
            }
            user.seasonDatas[0].isLock = false;
            user.seasonDatas[0].levelDatas[0].isLock = false;
            for (int i = 0; i < GameData.missionCount; i++)
            {
                user.missionDatas[i] = new MissionDatas();
            }
            // A fresh SettingDatas and MissionCount replace any earlier object, so every flag and
            // counter not set here starts at its type's default.
            user.settingDatas = new SettingDatas();
            user.settingDatas.isFirstIntoGame = true;
            user.settingDatas.isNeedMenuGuide = true;
            user.settingDatas.isNeedUpdateGuide = true;
            user.settingDatas.isUpdateTipsee = true;
            user.settingDatas.isFirstTimeStart = true;
            user.missionCount = new MissionCount();
        }

        /// <summary>
        /// Reads (isSave false: a key that is not stored keeps the current value) or writes the
        /// local save under the keys the game uses.
        /// </summary>
        private void SyncLocalData(UserAllDatas user, bool isSave)
        {
            // The key names are the save itself: a renamed key reads as not stored and keeps the
            // default.
            Sync("NickName", ref user.nickname, isSave);
            Sync("IconID", ref user.iconID, isSave);
            Sync("Player_Level", ref user.exe, isSave);
            Sync("GoldCount", ref user.gold, isSave);
            Sync("DiamondCount", ref user.diamond, isSave);
            Sync("LoginCount", ref user.loginCount, isSave);
            Sync("LoginYear", ref user.getrwdyear, isSave);
            Sync("LoginWeekOfYear", ref user.getrwdweek, isSave);
            Sync("LoginDayOfWeek", ref user.getrwdday, isSave);
            Sync("LastGoldLotteryTime", ref user.lastGoldLotteryTime, isSave);
            Sync("LastDiamondLotteryTime", ref user.lastDiamondLotteryTime, isSave);
            Sync("MotorShowIndex", ref user.motorShowIndex, isSave);
            Sync("WeaponShowIndex", ref user.weaponShowIndex, isSave);
            // Each entry's value is an object, since ref to its field compiles, so Sync changes it
            // in place while the dictionary itself is left alone. Prop 3 uses the keys
            // "Prop3Count" and "Prop3Free".
            foreach (KeyValuePair<int, PropDatas> prop in user.propDatas)
            {
                Sync("Prop" + prop.Key + "Count", ref prop.Value.propCount, isSave);
                Sync("Prop" + prop.Key + "Free", ref prop.Value.isFree, isSave);
            }
            foreach (KeyValuePair<int, WeaponDatas> weapon in user.weaponDatas)
            {
                Sync("Weapon" + weapon.Key + "Count", ref weapon.Value.weaponCount, isSave);
                Sync("Weapon" + weapon.Key + "Forever", ref weapon.Value.isForever, isSave);
            }
            foreach (KeyValuePair<int, MotorDatas> motor in user.motorDatas)
            {
                // Motor keys look like "Motor0Lock", and unit 2 of motor 0 uses "Motor0Unit2".
                string key = "Motor" + motor.Key;
                Sync(key + "Lock", ref motor.Value.isLock, isSave);
                Sync(key + "Hired", ref motor.Value.isHired, isSave);
                Sync(key + "HiredTimes", ref motor.Value.hiredTimes, isSave);
                Sync(key + "Handsel", ref motor.Value.isHandsel, isSave);
                foreach (KeyValuePair<int, MotorUnitsDatas> unit in motor.Value.motorUnits)
                {
                    Sync(key + "Unit" + unit.Key, ref unit.Value.unitGrade, isSave);
                }
            }
            foreach (KeyValuePair<int, SeasonDatas> season in user.seasonDatas)
            {
                Sync("Season" + season.Key + "Lock", ref season.Value.isLock, isSave);
                foreach (KeyValuePair<int, LevelDatas> level in season.Value.levelDatas)
                {
                    // For example, season 1, level 2, task 0 reads "Season1Level2Task0".
                    string key = "Season" + season.Key + "Level" + level.Key;
                    Sync(key + "Lock", ref level.Value.isLock, isSave);
                    Sync(key + "New", ref level.Value.isNew, isSave);
                    Sync(key + "Rank", ref level.Value.playerRank, isSave);
                    Sync(key + "RecordTime", ref level.Value.recordTime, isSave);
                    foreach (KeyValuePair<int, TaskDatas> task in level.Value.tasks)
                    {
                        Sync(key + "Task" + task.Key, ref task.Value.isFinished, isSave);
                    }
                }
            }
            Sync("SeasonShowIndex", ref user.seasonShowIndex, isSave);
            foreach (KeyValuePair<int, MissionDatas> mission in user.missionDatas)
            {
                // The state goes through an int copy and back because Convert.ChangeType cannot
                // make an enum from text, so the key holds the number.
                int state = (int)mission.Value.state;
                Sync("Mission" + mission.Key + "Level", ref mission.Value.missionLevel, isSave);
                Sync("Mission" + mission.Key + "Count", ref mission.Value.exeCount, isSave);
                Sync("Mission" + mission.Key + "State", ref state, isSave);
                mission.Value.state = (MissionState)state;
            }
            SettingDatas set = user.settingDatas;
            Sync("isNeedMenuGuide", ref set.isNeedMenuGuide, isSave);
            Sync("isNeedUpdateGuide", ref set.isNeedUpdateGuide, isSave);
            Sync("hasGetGuideReward", ref set.hasGetGuideReward, isSave);
            Sync("hasBuyFirstSpree", ref set.hasBuyFirstSpree, isSave);
            Sync("hasRechargeDiamond", ref set.hasRechargeDiamond, isSave);
            Sync("isUpdateTipSee", ref set.isUpdateTipsee, isSave);
            Sync("isFirstTimeStart", ref set.isFirstTimeStart, isSave);
            Sync("isFirstIntoGame", ref set.isFirstIntoGame, isSave);
            MissionCount count = user.missionCount;
            Sync("PassLevelCount", ref count.passLevelCount, isSave);
            Sync("DailyPassLevelCount", ref count.dailyPassLevelCount, isSave);
            Sync("UpdateMotorCount", ref count.updateMotorCount, isSave);
            Sync("CoinGetCount", ref count.coinGetCount, isSave);
            Sync("DailyCoinGetCount", ref count.dailyCoinGetCount, isSave);
            Sync("RollerCount", ref count.rollerCount, isSave);
            Sync("DailyRollerCount", ref count.dailyRollerCount, isSave);
            Sync("SpiralCount", ref count.spiralCount, isSave);
            Sync("DailySpiralCount", ref count.dailySpiralCount, isSave);
            Sync("KnockedCount", ref count.knockedCount, isSave);
            Sync("DailyKnockedCount", ref count.dailyKnockedCount, isSave);
            Sync("BuyPropCount", ref count.buyPropCount, isSave);
            Sync("DailyBuyPropCount", ref count.dailyBuyPropCount, isSave);
        }

        /// <summary>
        /// Same text as CommonUtil.SetDataInt/Bool/Float/Long write, without saving the file on
        /// each key.
        /// </summary>
        private static void Sync<T>(string key, ref T value, bool isSave)
        {
            if (isSave)
            {
                // The text is the value's ToString: a bool becomes "True" and an int "120".
                // Reading converts that text back with Convert.ChangeType.
                CommonUtil.SetDataString(key, value + string.Empty, false);
                return;
            }
            string data = CommonUtil.GetDataString(key, string.Empty);
            // An empty string means the key is missing, and the passed value stays as it was.
            // Stored text that does not convert to T throws.
            if (!data.Equals(string.Empty))
            {
                value = (T)Convert.ChangeType(data, typeof(T));
            }
        }

        /// <summary>
        /// The save in the server's short-key form, the one UserAllDatas.JObjToUser reads.
        /// </summary>
        private static JObject UserToJObj(UserAllDatas user)
        {
            // Some short keys repeat at different levels: "a14" is the lock flag of motors,
            // seasons and levels, and "a21" is the star count of seasons and levels.
            JObject json = new JObject();
            json["nickname"] = user.nickname;
            json["a0"] = user.gold;
            json["a1"] = user.diamond;
            json["a3"] = user.loginCount;
            json["a4"] = user.getrwdyear;
            json["a5"] = user.getrwdweek;
            json["a6"] = user.getrwdday;
            json["a40"] = user.iconID;
            json["a41"] = user.exe;
            json["t1"] = user.lastGoldLotteryTime;
            json["t2"] = user.lastDiamondLotteryTime;
            // Each dictionary becomes an object keyed by its index as text, for example {"0":
            // {"a8": count, "a9": free}}.
            json["a7"] = Dic(user.propDatas, (p) => new JObject { { "a8", p.propCount }, { "a9", p.isFree } });
            json["a10"] = Dic(user.weaponDatas, (w) => new JObject { { "a11", w.weaponCount }, { "a12", w.isForever } });
            json["a13"] = Dic(user.motorDatas, (m) => new JObject { { "a14", m.isLock }, { "a15", m.isHired }, { "a16", m.isHandsel }, { "a17", m.hiredTimes },
                { "a18", Dic(m.motorUnits, (u) => new JObject { { "a19", u.unitGrade } }) } });
            json["a20"] = Dic(user.seasonDatas, (s) => new JObject { { "a14", s.isLock }, { "a21", s.starCount },
                { "a22", Dic(s.levelDatas, (l) => new JObject { { "a23", l.playerRank }, { "a24", l.recordTime }, { "a21", l.starCount }, { "a14", l.isLock }, { "a25", l.isNew },
                    { "a26", Dic(l.tasks, (t) => new JObject { { "a27", t.isFinished } }) } }) } });
            // The mission state goes out as its int value, matching the local key.
            json["a28"] = Dic(user.missionDatas, (m) => new JObject { { "a29", m.missionLevel }, { "a30", m.exeCount }, { "a31", (int)m.state } });
            SettingDatas set = user.settingDatas;
            json["a32"] = new JObject { { "a33", set.isNeedMenuGuide }, { "a34", set.isNeedUpdateGuide }, { "a35", set.hasGetGuideReward }, { "a36", set.hasBuyFirstSpree },
                { "a37", set.isUpdateTipsee }, { "a38", set.isFirstTimeStart }, { "a39", set.isFirstIntoGame }, { "a42", set.hasRechargeDiamond } };
            MissionCount count = user.missionCount;
            json["a43"] = new JObject { { "a44", count.passLevelCount }, { "a45", count.dailyPassLevelCount }, { "a46", count.updateMotorCount }, { "a47", count.coinGetCount },
                { "a48", count.dailyCoinGetCount }, { "a49", count.rollerCount }, { "a50", count.dailyRollerCount }, { "a51", count.spiralCount }, { "a52", count.dailySpiralCount },
                { "a53", count.knockedCount }, { "a54", count.dailyKnockedCount }, { "a55", count.buyPropCount }, { "a56", count.dailyBuyPropCount } };
            return json;
        }

        private static JObject Dic<T>(Dictionary<int, T> dic, Func<T, JObject> toJObj)
        {
            JObject json = new JObject();
            foreach (KeyValuePair<int, T> item in dic)
            {
                // Keys follow the dictionary's enumeration order, and an empty dictionary gives
                // {}.
                json[item.Key.ToString()] = toJObj(item.Value);
            }
            return json;
        }
    }
}
