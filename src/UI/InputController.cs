/*
 * Moves keyboard navigation between the current menu and dialogs. When a dialog shows, the menu's
 * navigation is turned off and the dialog's is turned on, and when the dialog hides, the menu's
 * navigation comes back. Disabling remembers which navigable button had focus, and enabling
 * selects that button again, or otherwise the first one found. SetInput is an editor context-menu
 * action that gives every child button a scale effect and a disabled navigation component.
 */
using UnityEngine;

namespace UI
{
    public class InputController : MonoBehaviour {
        public static InputController instance;
        #region Unity input
        public UICamera uiCamera;
        UIKeyNavigation uiKey;
        UIKeyNavigation uiSelectedKey;
        UIButtonScale btnScale;

        [ContextMenu("SetInput")]
        void SetInput()
        {
            UIButton[] buttons = this.gameObject.GetComponentsInChildren<UIButton>();
            for (int i = 0; i < buttons.Length; i++)
            {
                this.uiKey = null;
                this.btnScale = null;

                this.btnScale = buttons[i].gameObject.GetComponent<UIButtonScale>();
                if (this.btnScale == null)
                {
                    this.btnScale = buttons[i].gameObject.AddComponent<UIButtonScale>();
                }
                // Buttons shrink to 95% when pressed and grow to 110% on hover.
                this.btnScale.pressed = new Vector3(0.95f, 0.95f, 0.95f);
                this.btnScale.hover = new Vector3(1.1f, 1.1f, 1.1f);
                this.btnScale.enabled = true;

                this.uiKey = buttons[i].gameObject.GetComponent<UIKeyNavigation>();
                if (this.uiKey == null)
                {
                    this.uiKey = buttons[i].gameObject.AddComponent<UIKeyNavigation>();
                }
                // Navigation stays off until EnableButtonInput turns it on.
                this.uiKey.enabled = false;
            }
        }
        #endregion

        void Awake()
        {
            instance = this;
            uiCamera.submitKey0 = (KeyCode)10;//set start game key
        }

        /// <summary>
        /// dialog input
        /// </summary>
        public void DialogInput(GameObject go, bool isShow)
        {
            // The current menu loses navigation while the dialog shows and regains it when the
            // dialog hides.
            CurrentMenuInput(!isShow);
            if (isShow)
            {
                EnableButtonInput(go);
            }
        }

        /// <summary>
        /// menu input
        /// </summary>
        public void MenuInput(GameObject go, bool isShow)
        {
            if (isShow)
            {
                EnableButtonInput(go);
            }
        }

        public void CurrentMenuInput(bool isEnable)
        {
            // Relies on MenuRootController having a non-empty menu stack.
            GameObject[] currentMenuItems = MenuRootController.instance.CurrentMenuItems();
            GameObject selectedObject = null;
            for (int i = 0; i < currentMenuItems.Length; i++)
            {
                if (isEnable)
                {
                    EnableButtonInput(currentMenuItems[i]);
                    // Each item resets the focus, so the remembered button found in one item is
                    // focused again once all are enabled.
                    if (uiSelectedKey != null && UICamera.selectedObject == uiSelectedKey.gameObject)
                    {
                        selectedObject = UICamera.selectedObject;
                    }
                }
                else
                {
                    DisableButtonInput(currentMenuItems[i]);
                }
            }
            if (selectedObject != null)
            {
                UICamera.selectedObject = selectedObject;
            }
        }

        public void EnableButtonInput(GameObject go)
        {
            // The selection is cleared first, so that the remembered button, or else the first one
            // found, gets focus.
            UICamera.selectedObject = null;
            UIKeyNavigation[] KeyNavs = go.GetComponentsInChildren<UIKeyNavigation>();
            for (int i = 0; i < KeyNavs.Length; i++)
            {
                KeyNavs[i].enabled = true;
                if (uiSelectedKey == KeyNavs[i])
                {
                    // startsSelected stays true once it has been set.
                    KeyNavs[i].startsSelected = true;
                    UICamera.selectedObject = KeyNavs[i].gameObject;
                }
            }
            if (UICamera.selectedObject == null && KeyNavs.Length > 0)
            {
                UICamera.selectedObject = KeyNavs[0].gameObject;
            }
        }

        public void DisableButtonInput(GameObject go)
        {
            UIKeyNavigation[] KeyNavs = go.GetComponentsInChildren<UIKeyNavigation>();
            for (int i = 0; i < KeyNavs.Length; i++)
            {
                if (KeyNavs[i].gameObject == UICamera.selectedObject)
                {
                    // The focused button is remembered so that a later EnableButtonInput can focus
                    // it again.
                    this.uiSelectedKey = KeyNavs[i];
                }
                KeyNavs[i].enabled = false;
                // The button is also taken out of UIKeyNavigation's static list.
                UIKeyNavigation.list.Remove(KeyNavs[i]);
            }
        }
    }
}
