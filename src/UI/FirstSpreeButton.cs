/*
 * Opens the first-purchase spree and hides itself once that spree is bought or the controller has
 * none; a click shows every spree whose cost type is FirstSpree.
 */
using UnityEngine;

namespace UI
{
    public class FirstSpreeButton : MonoBehaviour
    {
        void Update ()
        {
            if (GameData.hasBuyFirstSpree || !DynamicSpreeController.instance.HasFirstSpree())
            {
                gameObject.SetActive(false);
            }
        }

        void OnClick ()
        {
            foreach (var spree in DynamicSpreeController.instance.spreeDatas)
            {
                if (spree.costType == SpreeCostType.FirstSpree)
                {
                    DynamicSpreeController.instance.ShowSpree(spree.spreeId);
                }
            }
        }
    }
}
