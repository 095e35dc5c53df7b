/*
 * Drives the prop-deficiency dialog. On enable, it loads the prop chosen in DynamicPropController,
 * resets the quantity to backCount, and shows the name, icon, quantity and diamond cost. Left and
 * Right change the quantity and refresh the labels, and BuyProp closes the dialog and starts an
 * immediate purchase. With auto-pay on, BuyProp is scheduled one second after the dialog opens.
 */
using UnityEngine;

namespace UI
{
    public class DynamicPropDialog : MonoBehaviour
    {
        public UILabel labTitle;
        public UILabel labCostCount;
        public UILabel labPropCount;
        public UISprite sprCostIcon;
        public UISprite sprPropIcon;
        void OnEnable()
        {
            _data = DynamicPropController.instance.GetSeletedDyanmicProp();
            if (_data == null)
            {
                // With no selected prop, the dialog closes at once.
                DialogRootController.instance.CloseDialog();
                return;
            }
            labTitle.text = "Lack of " + _data.PropData.propName; 
            _data.PropCount = _data.backCount;
            sprPropIcon.spriteName = _data.PropData.propIconName;
            UpdateInfo();
            isTryTo = false;
            if (FunctionSwitchController.instance.IsAutoPay)
            {
                // Any pending call is cancelled first, so reopening the dialog does not stack two
                // purchases.
                if (IsInvoking("BuyProp"))
                {
                    CancelInvoke("BuyProp");
                }
                Invoke("BuyProp", 1f);
            }
        }
        void OnDisable()
        {
            if (IsInvoking("BuyProp"))
            {
                CancelInvoke("BuyProp");
            }
        }
        void UpdateInfo()
        {
            labPropCount.text = _data.PropCount.ToString();
            labCostCount.text = _data.DiamondCount.ToString();
        }
        private DynamicPropData _data;
        private bool isTryTo = false;
        public void BuyProp()
        {
            // isTryTo allows one purchase per opening, and OnEnable clears it again.
            if (_data == null || isTryTo)
            {
                return;
            }
            DialogRootController.instance.CloseDialog();
            isTryTo = true;
            _data.Cost(true);
        }
        public void Left(){
            // PropCount clamps to 1, so Left cannot lower the quantity below one.
            _data.PropCount -= 1;
            UpdateInfo();
        }
        public void Right(){
            _data.PropCount += 1;
            UpdateInfo();
        }
    }

}
