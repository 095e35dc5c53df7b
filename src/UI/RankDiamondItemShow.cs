/*
 * Fills one diamond row. Rank 0 shows a fixed not-ranked text, ranks 1 to 8 leave the text empty
 * and rely on the rank sprite, and 9 and above show the number. Level, count and head icon are
 * taken from the item.
 */
using UnityEngine;

namespace UI
{
    public class RankDiamondItemShow : MonoBehaviour
    {
        public UILabel labRank;
        public UILabel labNickname;
        public UILabel labLevel;
        public UILabel labCount;
        public UISprite sprIcon;
        public UISprite sprRank;
        public UISprite sprBG;

        public void UpdateInfo(RankDiamondItem item)
        {
            if(item == null)
            {
                return;
            }
            labRank.text = item.ranking == 0 ? "未充值" : item.ranking < 9 ? string.Empty : item.ranking.ToString();
            sprRank.spriteName = UIInfo.GetRankSpriteName(item.ranking);
            labNickname.text = item.nickname;
            labLevel.text = "Lv." + item.level;
            labCount.text = item.count.ToString();
            sprIcon.spriteName = UIInfo.GetHeadIconName(item.iconId);
            // Frame and text colours change only on rows that have a background sprite; ranks
            // below 9 get the yellow grain frame with brown text (154, 66, 12), and the rest get
            // dark blue with white text.
            if (sprBG != null)
            {
                if (item.ranking < 9)
                {
                    sprBG.spriteName = "Frame_BG_Rank_Grain_Yellow";
                    labNickname.color = new Color32(154, 66, 12, 255);
                    labCount.color = new Color32(154, 66, 12, 255);
                }
                else
                {
                    sprBG.spriteName = "Frame_BG_Rank_DarkBlue";
                    labNickname.color = Color.white;
                    labCount.color = Color.white;
                }
            }
        }
    }
}
