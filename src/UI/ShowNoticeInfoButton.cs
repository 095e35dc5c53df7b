/*
 * Shows the count of new notices as a badge and requests the notice list on click. The count is
 * read from the notice controller on each enable and on each UpdateNoticeInfo call. A count of
 * zero or less hides the badge. Awake stores this button as the static instance.
 */
using UnityEngine;

namespace UI
{
    public class ShowNoticeInfoButton : MonoBehaviour
    {
        public UILabel NewNoticeInfoNum;
        public GameObject Number;

        private int newNoticeInfoNum;

        public static ShowNoticeInfoButton instance;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            UpdateNoticeInfo();
        }

        public void UpdateNoticeInfo()
        {
            newNoticeInfoNum = NoticeController.instance.GetNewNoticeCount();
            if(newNoticeInfoNum > 0)
            {
                Number.SetActive(true);
                NewNoticeInfoNum.text = newNoticeInfoNum.ToString();
            }
            else
            {
                Number.SetActive(false);
            }
            
        }

        void OnClick()
        {
            // The notice request is sent with true each time; the badge is updated only through
            // UpdateNoticeInfo.
            NoticeController.instance.GetNotice(true);
        }
    }
}
