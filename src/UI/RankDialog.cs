/*
 * Rank dialog, set as the singleton in Awake. On enable it builds one title tab per ranking in
 * RankController.rankDatas, which must already be filled. Tabs are reused, created from the
 * "RankTitle" resource, or destroyed as needed. The tab with index 0 selects itself, which calls
 * SetInfo here to show that ranking. SetInfo activates only the panel matching the ranking's type
 * and passes it the cast data.
 */
using UnityEngine;

namespace UI
{
    public class RankDialog : MonoBehaviour
    {
        public static RankDialog instance;

        public UIScrollBar barTitle;
        public UIBetterGrid grdTitle;
        public RankDiamondShow showDiamond;
        public RankCompShow showComp;

        private int tempIndex;

        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            InitTitle();
        }

        private void InitTitle()
        {
            GameObject tempObj;
            RankTitle tempTitle;
            RankTitle[] titles = grdTitle.gameObject.GetComponentsInChildren<RankTitle>();
            tempIndex = 0;
            foreach (RankDataBase item in RankController.instance.rankDatas.Values)
            {
                if (titles != null && tempIndex < titles.Length)
                {
                    tempTitle = titles[tempIndex];
                }
                else
                {
                    tempObj = NGUITools.AddChild(grdTitle.gameObject, Resources.Load("RankTitle") as GameObject);
                    tempTitle = tempObj.GetComponent<RankTitle>();
                }
                tempTitle.UpdateInfo(item, tempIndex);
                tempIndex++;
            }
            // Surplus tabs are removed when there are fewer rankings than existing tabs.
            if (titles != null && titles.Length > RankController.instance.GetRankCount())
            {
                for (int i = RankController.instance.GetRankCount(); i < titles.Length; i++)
                {
                    Destroy(titles[i].gameObject);
                }
            }
            grdTitle.SortAlphabetically();
            barTitle.value = 0;
        }

        public void SetInfo(RankDataBase data)
        {
            // A type that is neither Diamond nor Competition leaves both panels as they were.
            switch(data.rankType)
            {
                case RankType.Diamond:
                    showDiamond.gameObject.SetActive(true);
                    showComp.gameObject.SetActive(false);
                    showDiamond.SetInfo(data as RankDiamondData);
                    break;
                case RankType.Competition:
                    showDiamond.gameObject.SetActive(false);
                    showComp.gameObject.SetActive(true);
                    showComp.SetInfo(data as RankCompData);
                    break;
            }
        }
    }
}
