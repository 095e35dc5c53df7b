/*
 * Fills the purchase dialog for the spree the controller has selected. OnEnable reads that data
 * once into _data, chooses the first-purchase or normal layout, fills one container per content
 * entry and sets the cost and button texts by cost type. TryToBuySpree later hands the same _data
 * back to the controller. With no selected spree the dialog closes itself.
 */
using UnityEngine;

namespace UI
{
    public class DynamicSpreeDialog : MonoBehaviour
    {
        // main
        public UILabel labSpreeName;
        public UILabel labCost;
        public UILabel labOriginCost;
        public UILabel labMotorName;
        public UILabel labInSpreeName;
        public UILabel labSeasonTip;
        public UILabel labButtonText;
        public UILabel labOtherCost;
        public UISprite sprMotorGradeIcon;

        // ect
        public GameObject goMotorInfo;
        public GameObject goNoMotorInfo;
        public GameObject goSeasionInfo;
        public GameObject goNormalInfo;
        public GameObject goFirstInfo;
        public GameObject goConvertTip;

        public DynamicSpreeContainer[] containers;

        private DynamicSpreeData _data; 

        /// <summary>
        /// Inspector-editable texts; {0} is filled by string.Format with the season entry's count
        /// or the diamond price.
        /// </summary>
        public string en_labSeasonTip = "Purchasing success can unlock {0} season.";
        public string en_labCostFristSpreeTip = "Hurriedly purchase";
        public string en_getByOnce = "Get";
        public string en_purchaseByOnce = "Buy";
        public string en_purchseImmediate = "Immediately purchase";
        public string en_needDiamond = "Need {0} diamonds";
        public string en_need = "Need ";

        void OnEnable ()
        {
            _data = DynamicSpreeController.instance.GetSeletedData();

            if (_data == null)
            {
                DialogRootController.instance.CloseDialog();
                return;
            }

            // The first-purchase layout shows only its own panel, plus the convert tip when the
            // spree holds a motor; other sprees show the normal panel and either the motor or the
            // no-motor block.
            if (_data.costType == SpreeCostType.FirstSpree)
            {
                goFirstInfo.SetActive(true);
                goNormalInfo.SetActive(false);
                goMotorInfo.SetActive(false);
                goNoMotorInfo.SetActive(false);
                goConvertTip.SetActive(_data.hasMotor());
            }
            else
            {
                goFirstInfo.SetActive(false);
                goNormalInfo.SetActive(true);
                goMotorInfo.SetActive(_data.hasMotor());
                goNoMotorInfo.SetActive(!_data.hasMotor());
            }

            goSeasionInfo.SetActive(_data.hasSeason());

            // container
            for (int i = 0; i < _data.contents.Count; i++)
            {
                if (i < containers.Length)
                {
                    // set container
                    containers[i].sprIcon.spriteName = CommonUtil.getRewardSpriteName(_data.contents[i].itemId, _data.contents[i].count);

                    // For a motor entry, count is the motor key: its name goes to both the
                    // container and labMotorName, its grade sets the grade icon, and the font is
                    // smaller than for plain counts.
                    if (_data.contents[i].isMotor())
                    {
                        containers[i].labCount.fontSize = 30;
                        labMotorName.text = containers[i].labCount.text = MotorShowController.instance.GetMotorDataFromBack(_data.contents[i].count).motorName;
                        UIInfo.SetMotorGradeIcon(sprMotorGradeIcon, MotorShowController.instance.GetMotorDataFromBack(_data.contents[i].count).motorGrade);
                    }
                    else
                    {
                        containers[i].labCount.fontSize = 35;
                        // Other items read as "x" plus the count, e.g. x5.
                        containers[i].labCount.text = "x" + _data.contents[i].count;
                    }
                }

                if (_data.contents[i].isSeason())
                {
                    labSeasonTip.text = string.Format(en_labSeasonTip, _data.contents[i].count);
                }
            }

            // spree name
			labInSpreeName.text = labSpreeName.text = _data.spreeName;

            // cost label
            switch (_data.costType)
            {
                case SpreeCostType.FirstSpree:
                    labCost.text = en_labCostFristSpreeTip;
                    // The button says Get when hasRechargeDiamond is set, otherwise it shows the
                    // immediate-purchase text.
                    labButtonText.text = GameData.hasRechargeDiamond ? en_getByOnce : en_purchseImmediate;
                    break;
                case SpreeCostType.DiamondBuy:
                    labCost.text = string.Format(en_needDiamond, _data.costInfo.value);
                    // For paid types isReceive switches the button to Get.
                    labButtonText.text = _data.isReceive ? en_getByOnce : en_purchaseByOnce;
                    break;
                case SpreeCostType.RMBBuy:
                case SpreeCostType.Cash:
                    // costInfo writes the price into labOtherCost when that label exists, else
                    // into labCost, and the text is then wrapped, so a written 6 becomes "Need
                    // 6!".
                    if (labOtherCost != null)
                    {
                        _data.costInfo.UpdateLabel(labOtherCost);
                        labOtherCost.text = en_need + labOtherCost.text + "!";
                        labButtonText.text = _data.isReceive ? en_getByOnce : en_purchaseByOnce;
                    }
                    else
                    {
                        _data.costInfo.UpdateLabel(labCost);
                        labCost.text = en_need + labCost.text + "!";
                        labButtonText.text = _data.isReceive ? en_getByOnce : en_purchaseByOnce;
                    }
                    break;
            }
        }

        public void TryToBuySpree ()
        {
            // Nothing happens when OnEnable found no selected spree.
            if (_data == null)
            {
                return;
            }

            DynamicSpreeController.instance.TryBuySpree(_data);
        }
    }
}
