/*
 * Calls SDKManager.MoreGame when clicked.
 */
using UnityEngine;
using Common;

namespace UI
{
    public class MoreButton : MonoBehaviour
    {
        void OnClick()
        {
            SDKManager.MoreGame();
        }

    }

}
