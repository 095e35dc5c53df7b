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
            foreach (var i in DynamicSpreeController.instance.spreeDatas)
            {
                if (i.costType == SpreeCostType.FirstSpree)
                {
                    DynamicSpreeController.instance.ShowSpree(i.spreeId);
                }
            }
        }
    }
}
