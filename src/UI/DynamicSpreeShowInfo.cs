/*
 * Serializable pair of a show point index and the spree id shown there.
 */
using UnityEngine;

namespace UI
{
    [System.Serializable]
    public class DynamicSpreeShowInfo
    {
        public int showPointIndex;
        public int showSpreeId;
    }
}
