/*
 * Shows a diamond ranking: the player's own row first, then one grid row per entry. Existing row
 * children are reused in order, extra rows are created from the "RankDiamondItem" resource, and
 * rows beyond the entry count are destroyed. The grid is then sorted and the scroll bar reset to
 * its start.
 */
using UnityEngine;

namespace UI
{
    public class RankDiamondShow : MonoBehaviour
    {
        public RankDiamondItemShow selfItem;
        public UIScrollBar barItem;
        public UIBetterGrid grdItem;

        private int tempIndex;

        public void SetInfo(RankDiamondData data)
        {
            if (data == null)
            {
                return;
            }

            selfItem.UpdateInfo(data.selfInfo);
            GameObject tempObj;
            RankDiamondItemShow tempItem;
            RankDiamondItemShow[] items = grdItem.gameObject.GetComponentsInChildren<RankDiamondItemShow>();
            tempIndex = 0;
            foreach(RankDiamondItem item in data.items.Values)
            {
                if(items != null && tempIndex < items.Length)
                {
                    tempItem = items[tempIndex];
                }
                else
                {
                    tempObj = NGUITools.AddChild(grdItem.gameObject, Resources.Load("RankDiamondItem") as GameObject);
                    tempItem = tempObj.GetComponent<RankDiamondItemShow>();
                }
                tempItem.UpdateInfo(item);
                tempIndex++;
            }
            // With 10 existing rows and 7 entries, rows 7 to 9 are destroyed.
            if(items != null && items.Length > data.items.Count)
            {
                for(int i = data.items.Count; i < items.Length; i++)
                {
                    Destroy(items[i].gameObject);
                }
            }
            grdItem.SortAlphabetically();
            barItem.value = 0;
        }
    }
}
