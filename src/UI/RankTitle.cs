/*
 * Tab for one ranking in the rank dialog. UpdateInfo stores the data and index and sets the title,
 * and the tab at index 0 selects itself at once. Selecting plays the click sound, shows the
 * ranking in RankDialog and records its id in RankController. Each frame, Update swaps the
 * backgrounds by comparing that id with its own, so _data must be set before the first Update.
 */
using UnityEngine;

namespace UI
{
    public class RankTitle : MonoBehaviour
    {
        public UILabel labTitle;
        public GameObject goBG;
        public GameObject goSelectedBG;

        public RankDataBase _data;
        private int _index;

        void Start()
        {
            // A tab created and filled in the same frame runs this later and applies its stored
            // data again.
            UpdateInfo(_data, _index);
        }

        void Update()
        {
            if (RankController.instance.selectedID == _data.rankId)
            {
                goBG.SetActive(false);
                goSelectedBG.SetActive(true);
            }
            else
            {
                goBG.SetActive(true);
                goSelectedBG.SetActive(false);
            }
        }

        public void UpdateInfo(RankDataBase data, int index)
        {
            if (data == null)
            {
                return;
            }
            _data = data;
            _index = index;
            labTitle.text = _data.rankName;
            if (index == 0)
            {
                OnClick();
            }
        }

        void OnClick()
        {
            SoundManager.instance.PlayButtonClickEffect();
            RankDialog.instance.SetInfo(_data);
            RankController.instance.selectedID = _data.rankId;
        }
    }
}
