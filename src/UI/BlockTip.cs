/*
 * Sets the tip label to the strAndroid text once, on Start.
 */
using UnityEngine;
using Client;

namespace UI
{
    public class BlockTip : MonoBehaviour
    {
        public UILabel labTip;
        public string striOS;
        public string strAndroid;

        void Start()
        {
            labTip.text = strAndroid;
        }
    }
}
