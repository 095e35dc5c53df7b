/*
 * Shows a competition ranking: the player's own row, then one grid row per entry. Existing row
 * children are reused in order, extra rows are created from the "RankCompItem" resource, and
 * surplus rows are destroyed. The grid is then sorted and scrolled back to the start.
 */
using UnityEngine;

namespace UI
{
    public class RankCompShow : MonoBehaviour
    {
        public RankCompItemShow selfItem;
        public UIScrollBar barItem;
        public UIBetterGrid grdItem;

        private int tempIndex;

        public void SetInfo(RankCompData data)
        {
            if (data == null)
            {
                return;
            }

            selfItem.UpdateInfo(data.selfInfo);
            GameObject tempObj;
            RankCompItemShow tempItem;
            // GetComponentsInChildren returns an empty array when there are no rows, so every row
            // is then created.
            RankCompItemShow[] items = grdItem.gameObject.GetComponentsInChildren<RankCompItemShow>();
            tempIndex = 0;
            foreach(RankCompItem item in data.items.Values)
            {
                if(items != null && tempIndex < items.Length)
                {
                    tempItem = items[tempIndex];
                }
                else
                {
                    tempObj = NGUITools.AddChild(grdItem.gameObject, Resources.Load("RankCompItem") as GameObject);
                    tempItem = tempObj.GetComponent<RankCompItemShow>();
                }
                tempItem.UpdateInfo(item);
                tempIndex++;
            }
            // Rows beyond the entry count are destroyed, for example 10 rows for 7 entries
            // destroys rows 7 to 9.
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
