/*
 * Activates the one dialog variant picked by DynamicSpreeShowType, forcing variant 0 when the
 * current spree is a first-purchase spree, and deactivates every other entry in dialogs.
 */
using UnityEngine;

namespace UI
{
    public class DynamicSpreeShowTypeCtr : MonoBehaviour
    {
        public GameObject[] dialogs;

        void OnEnable ()
        {
            int index = FunctionSwitchController.instance.DynamicSpreeShowType;

            if (DynamicSpreeController.instance.currentSpree.costType == SpreeCostType.FirstSpree)
            {
                index = 0;
            }

            if (dialogs[index] != null)
            {
                dialogs[index].SetActive(true);
            }

            for (int i = 0; i < dialogs.Length; i++)
            {
                if (index != i)
                {
                    dialogs[i].SetActive(false);
                }
            }
        }
    }
}
