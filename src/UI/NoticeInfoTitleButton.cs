/*
 * A title tab in the notice list. It shows the header and a "new" tag. Update highlights the tab
 * while its id matches NoticeController's selectedID. Clicking shows the notice in the info
 * dialog; the first time, it also clears the new flag, persists that, and refreshes the notice
 * button. The tab at index 0 clicks itself in Start, so the first notice opens automatically.
 */
using UnityEngine;

namespace UI
{
    public class NoticeInfoTitleButton : MonoBehaviour
    {
        public NoticeData _data;
        public UILabel Title;
        public GameObject BG;
        public GameObject SelectedBG;
        public GameObject NEW;
        public int noticeIndex = -1;

        void Start()
        {
            UpdateInfo();
        }

        void Update()
        {
            // This comparison calls Equals on selectedID, so selectedID must be non-null.
            if (NoticeController.instance.selectedID.Equals(_data.id))
            {
                BG.SetActive(false);
                SelectedBG.SetActive(true);
            }
            else
            {
                BG.SetActive(true);
                SelectedBG.SetActive(false);
            }
        }

        public void UpdateInfo()
        {
            Title.text = _data.noticeHeader;
            NEW.SetActive(_data.isNew);
            if (noticeIndex == 0)
            {
                OnClick();
            }
        }

        void OnClick()
        {
            SoundManager.instance.PlayButtonClickEffect();
            NoticeInfoDialogController.instance.SetInfo(_data);
            if (_data.isNew)
            {
                _data.isNew = false;
                // For id 5 the key is "Notice5New". Persisting false keeps the notice marked as
                // read in later sessions.
                CommonUtil.SetDataBool("Notice" + _data.id + "New", false);
                NEW.SetActive(false);
                ShowNoticeInfoButton.instance.UpdateNoticeInfo();
            }
        }
    }
}
