/*
 * Clicking this object asks RankController for the ranking lists.
 */
using UnityEngine;

namespace UI
{
    public class RankButton : MonoBehaviour
    {


        void OnClick()
        {
            RankController.instance.GetRankList();
        }
    }
}
