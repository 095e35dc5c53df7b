/*
 * Holds references to a label, an icon sprite and a button for the scene's review control.
 */
using UnityEngine;

namespace UI
{
    public class ReviewButton : MonoBehaviour
    {
        public UILabel labText;
        public UISprite sprIcon;
        public UIButton btnIcon;
        
        void Start()
        {

        }

        void OnClick()
        {

        }
    }
}
