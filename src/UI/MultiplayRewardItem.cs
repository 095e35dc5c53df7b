/*
 * Holds the name label, icon and count label for one reward entry; it has no behaviour of its own.
 */
using UnityEngine;

namespace UI
{
    public class MultiplayRewardItem : MonoBehaviour
    {
        public UILabel Name;
        public UISprite Icon;
        public UILabel Count;
    }
}
