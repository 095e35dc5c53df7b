/*
 * Holds the multiplayer rewards, starts the two multiplayer modes and simulates an online player
 * count. Awake replaces RewardInfo with two fresh entries, index 0 for classic and 1 for knockout,
 * and GetRewardList picks one by level type. The start methods tag MuiltyplayerBoard's shared
 * levelData with the mode, make it the selected level and open the garage, so the board must have
 * run Awake first. MuityplayerInfo carries one racer's display data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UI
{
    public class MuiltyplayerController : MonoBehaviour
    {
        public static MuiltyplayerController instance;
        public int CurrentPlayerCount;
        public MultiRewardInfo[] RewardInfo;
        void Awake()
        {
            // Any RewardInfo set in the inspector is replaced here.
            RewardInfo = new MultiRewardInfo[2];
            for (int i = 0; i < RewardInfo.Length; i++) {
                RewardInfo[i] = new MultiRewardInfo();
            }
            instance = this;
        }

        public List<MultiRewardData> GetRewardList(LevelType type, int rank)
        {
            // rank is 1-based, so rank 1 reads rewards[0]. Non-multiplayer types return null.
            switch (type) { 
                case LevelType.MultiplayerClassic:
                    return RewardInfo[0].rewards[rank - 1].rwdList;
                case LevelType.MultiplayerKnockout:
                    return RewardInfo[1].rewards[rank - 1].rwdList;
                default:
                    return null;
            }
        }

        public void StartClassicGame()
        {
            MuiltyplayerBoard.instance.levelData.levelType = LevelType.MultiplayerClassic;
            GameData.selectedLevel = MuiltyplayerBoard.instance.levelData;
            MenuRootController.instance.ShowMenu(MenuType.GARAGE);
        }

        public void StartKnockoutGame()
        {
            MuiltyplayerBoard.instance.levelData.levelType = LevelType.MultiplayerKnockout;
            GameData.selectedLevel = MuiltyplayerBoard.instance.levelData;
            MenuRootController.instance.ShowMenu(MenuType.GARAGE);
        }

        /// <summary>
        /// Hourly fractions of CurrentPlayerCount. There are 25 entries so that Hour + 1 at hour 23
        /// still has an entry to interpolate towards.
        /// </summary>
        float[] workingDays = new float[] { 0.15f, 0.12f, 0.08f, 0.05f, 0.02f, 0.035f, 0.05f, 0.09f, 0.15f, 0.2f, 0.28f, 0.34f, 0.36f, 0.35f, 0.28f, 0.22f, 0.18f, 0.2f, 0.23f, 0.28f, 0.35f, 0.29f, 0.25f, 0.2f, 0.15f };
        float[] weekend = new float[] { 0.17f, 0.15f, 0.1f, 0.05f, 0.03f, 0.035f, 0.06f, 0.09f, 0.16f, 0.24f, 0.28f, 0.35f, 0.38f, 0.36f, 0.32f, 0.28f, 0.26f, 0.24f, 0.26f, 0.3f, 0.35f, 0.29f, 0.25f, 0.2f, 0.15f };
        public int GetCurrentPlayerCount()
        {
            int count;
            // Interpolates by minute between the current and next hour's fraction, then adds up to
            // 20% random spread. On a weekday at 10:30 with CurrentPlayerCount 1000, the fraction
            // is 0.28 + 0.5 × (0.34 − 0.28) = 0.31, so count is 310 and the result falls between
            // 310 and 372.
            if (System.DateTime.Now.DayOfWeek == DayOfWeek.Saturday || System.DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
            {
                count = (int)(CurrentPlayerCount * ((float)System.DateTime.Now.Minute / 60 * (weekend[System.DateTime.Now.Hour + 1] - weekend[System.DateTime.Now.Hour]) + weekend[System.DateTime.Now.Hour]));
            }
            else
            {
                count = (int)(CurrentPlayerCount * ((float)System.DateTime.Now.Minute / 60 * (workingDays[System.DateTime.Now.Hour + 1] - workingDays[System.DateTime.Now.Hour]) + workingDays[System.DateTime.Now.Hour]));
            }
            return (int)UnityEngine.Random.Range(count, 1.2f * count);
        }
    }

    public class MuityplayerInfo
    {
        private string nickname = string.Empty;
        private string picture = string.Empty;
        private int level = 0;
        private MotorType motorType = MotorType.HaoJue;
        private int rank = -1;
        private float time = 0;
        private bool isFinish = false;
        public string Nickname
        {
            get {
                // Reading removes every space and, if nothing is left, substitutes a fixed
                // fallback name. The result is stored back into the field.
                nickname = nickname.Replace(" ", string.Empty);
                if (string.IsNullOrEmpty(nickname)) {
                    nickname = "游客";
                }
                return nickname; 
            }
            set { nickname = value; }
        }
        public string Picture
        {
            get { return picture; }
            set { picture = value; }
        }
        public int Level
        {
            get { return level; }
            set { level = value; }
        }
        public MotorType MotorType
        {
            get { return motorType; }
            set { motorType = value; }
        }
        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }
        public float Time
        {
            get { return time; }
            set { time = value; }
        }
        public bool IsFinish
        {
            get { return isFinish; }
            set { isFinish = value; }
        }
    }
}
