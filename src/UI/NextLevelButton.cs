/*
 * Advances to the next level through PlayExeMessage when clicked.
 */
using UnityEngine;

namespace UI
{
    public class NextLevelButton : MonoBehaviour
    {
        public void OnClick()
        {
            PlayExeMessage.instance.NextLevel();
        }
    }

}
