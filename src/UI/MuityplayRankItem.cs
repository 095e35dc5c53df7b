/*
 * Fills one row of the multiplayer result table each frame from GameData.MuityplayerInfos, showing
 * the racer whose Rank equals this row's Rank. The highlight is on only when that racer is the
 * entry at index 0, which NickNameLabel labels "me". SetMotorInfoByType turns the racer's motor
 * type into a grade sprite and a display name.
 */
using UnityEngine;

namespace UI
{
    public class MuityplayRankItem : MonoBehaviour
    {
        /// <summary>
        /// Compared against MuityplayerInfo.Rank, so it must use the same numbering.
        /// </summary>
        public int Rank;
        public UILabel Nickname;
        public UISprite MotorLevel;
        public UILabel MotorName;
        public UILabel RecordTime;
        public GameObject PlayerBG;

        void Update()
        {
            // The search stops at the first match. With no matching racer, the row keeps what it
            // showed before.
            for (int i = 0; i < GameData.MuityplayerInfos.Length; i++) {
                if (GameData.MuityplayerInfos[i].Rank == Rank) {
                    PlayerBG.SetActive(i == 0);
                    Nickname.text = GameData.MuityplayerInfos[i].Nickname;
                    SetMotorInfoByType(GameData.MuityplayerInfos[i].MotorType);
                    RecordTime.text = CommonUtil.GetFormatTime(GameData.MuityplayerInfos[i].Time);
                    return;
                }
            }
        }

        void OnDisable()
        {
            // A row that is shown again starts unhighlighted until Update finds its racer.
            PlayerBG.SetActive(false);
        }

        /// <summary>
        /// Each motor type maps to one grade sprite (D, C, B, A, S or R) and a fixed display name.
        /// Several types share a grade: BaoMa, DaoQi and DuKaBin all use the A sprite. An unlisted
        /// type falls back to the same pair as HaoJue.
        /// </summary>
        void SetMotorInfoByType(MotorType type)
        {
            string spriteName, motorName;
            switch (type) { 
                case MotorType.HaoJue:
                    spriteName = "Icon_Motor_Grade_D";
                    motorName = "Haojuelang";
                    break;
                case MotorType.LiFan:
                    spriteName = "Icon_Motor_Grade_D";
                    motorName = "Lifan Fire blade";
                    break;
                case MotorType.ChuanQi:
                    spriteName = "Icon_Motor_Grade_C";
                    motorName = "Kawasaki ER";
                    break;
                case MotorType.LinMu:
                    spriteName = "Icon_Motor_Grade_C";
                    motorName = "Hayabusa";
                    break;
                case MotorType.YAMAHA:
                    spriteName = "Icon_Motor_Grade_C";
                    motorName = "Yamaha";
                    break;
                case MotorType.BenTian:
                    spriteName = "Icon_Motor_Grade_B";
                    motorName = "Honda Real View";
                    break;
                case MotorType.HaLei:
                    spriteName = "Icon_Motor_Grade_B";
                    motorName = "Harley Fire Dragon";
                    break;
                case MotorType.BaoMa:
                    spriteName = "Icon_Motor_Grade_A";
                    motorName = "BMW Phantom";
                    break;
                case MotorType.DaoQi:
                    spriteName = "Icon_Motor_Grade_A";
                    motorName = "Dodge Battleax";
                    break;
                case MotorType.FaLaLi:
                    spriteName = "Icon_Motor_Grade_S";
                    motorName = "Ferrari v4";
                    break;
                case MotorType.ChuangZhanJi:
                    spriteName = "Icon_Motor_Grade_S";
                    motorName = "Tron Legacy";
                    break;
                case MotorType.DuKaBin:
                    spriteName = "Icon_Motor_Grade_A";
                    motorName = "Ducati z";
                    break;
                case MotorType.ChaoNeng:
                    spriteName = "Icon_Motor_Grade_S";
                    motorName = "Super Max";
                    break;
                case MotorType.BianFuZhanChe:
                    spriteName = "Icon_Motor_Grade_R";
                    motorName = "Spider Chariot";
                    break;
                case MotorType.Lutesi:
                    spriteName = "Icon_Motor_Grade_R";
                    motorName = "Lotus";
                    break;
                default:
                    spriteName = "Icon_Motor_Grade_D";
                    motorName = "Haojuelang";
                    break;
            }
            MotorLevel.spriteName = spriteName;
            MotorName.text = motorName;
        }
    }
}
