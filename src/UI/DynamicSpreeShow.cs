/*
 * Shows one spree entry in a list. Assigning Data copies the spree's id, name, icons, cost and hot
 * flag into the widgets, ShowSpree opens that spree through the controller, and Update hides the
 * entry once it should no longer be offered.
 */
using UnityEngine;

namespace UI
{
    public class DynamicSpreeShow : MonoBehaviour
    {
        public int spreeId;
        public UILabel labSpreeName;
        public UILabel labCostCount;
        public UISprite sprCostIcon;
        public UISprite sprMotorIcon;
        public UISprite sprSpreeIcon;
        public GameObject goHot; 

        private DynamicSpreeData _data;

        public DynamicSpreeData Data 
        { 
            set 
            {
                _data = value;
                InitData();
            } 
        }

        void Update ()
        {
            // Hidden when bought and not rebuyable, or when it is the first-purchase spree; the
            // grid is then repositioned, and since an inactive object gets no Update this happens
            // once.
            if ( (_data != null && !_data.isBuyMore && _data.hasBuy) ||
                 (_data != null && _data.costType == SpreeCostType.FirstSpree) )
            {
                gameObject.SetActive(false);
                GenerateDynamicSpreeItem.instance.GridRepostion();
            }
        }

        private void InitData ()
        {
            if (_data == null)
            {
                return;
            }

            spreeId = _data.spreeId;

            labSpreeName.text = _data.spreeName;
            sprSpreeIcon.spriteName = _data.iconName;

            _data.costInfo.UpdateLabel(labCostCount);
            _data.costInfo.UpdateIcon(sprCostIcon);

            goHot.SetActive(_data.isHot);

            // The motor icon shows only when the spree has a motor and GetMotorId returns an id
            // other than -1.
            if (_data.hasMotor() && _data.GetMotorId() != -1)
            {
                sprMotorIcon.gameObject.SetActive(true);
                sprMotorIcon.spriteName = UIInfo.GetMotorIconName(_data.GetMotorId());
            }
            else
            {
                sprMotorIcon.gameObject.SetActive(false);
            }
        }

        public void ShowSpree ()
        {
            DynamicSpreeController.instance.ShowSpree(spreeId);
        }
    }
}
