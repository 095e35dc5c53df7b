/*
 * Fills one competition row. Rank 0 shows "Not Attend", ranks 1 to 8 leave the text empty and rely
 * on the rank sprite, and 9 and above show the number. The motor name and grade icon come from the
 * motor looked up by id.
 */
using UnityEngine;

namespace UI
{
    public class RankCompItemShow : MonoBehaviour
    {
        public UILabel labRank;
        public UILabel labNickname;
        public UILabel labMotor;
        public UILabel labTime;
        public UISprite sprRank;
        public UISprite sprMotor;
        public UISprite sprBG;

        public void UpdateInfo(RankCompItem item)
        {
            if (item == null)
            {
                return;
            }
            labRank.text = item.ranking == 0 ? "Not Attend" : item.ranking < 9 ? string.Empty : item.ranking.ToString();
            sprRank.spriteName = UIInfo.GetRankSpriteName(item.ranking);
            labNickname.text = item.nickname;
            MotorData motor = MotorShowController.instance.GetMotorDataFromBack(item.motorId);
            labMotor.text = motor.motorName;
            UIInfo.SetMotorGradeIcon(sprMotor, motor.motorGrade);
            labTime.text = CommonUtil.GetFormatTime(item.recordTime);
            if (sprBG != null)
            {
                // The yellow frame also applies to rank 0, because only ranks of 9 and above are
                // below it.
                if (item.ranking < 9)
                {
                    sprBG.spriteName = "Frame_BG_Rank_Yellow";
                }
                else
                {
                    sprBG.spriteName = "Frame_BG_Rank_DarkBlue";
                }
            }
        }
    }
}
