/*
 * Fills the notice dialog with one title button per notice and shows the chosen notice's text.
 * Opening it with no notices replaces it with the empty-notice dialog. Otherwise the titles are
 * rebuilt only when NoticeController flags new notices, and that flag is cleared afterwards.
 */
using UnityEngine;

namespace UI
{
    public class NoticeInfoDialogController : MonoBehaviour 
    {
        public static NoticeInfoDialogController instance;

        void Awake()
        {
            instance = this;
        }
        public GameObject TitleGrid;
        public UILabel labContent;
        public UIScrollBar barBody;
        public UIScrollBar barTitle;
        public UIBetterGrid grdTitle;

        void OnEnable()
        {
            if(NoticeController.instance.GetNoticeCount()<=0)
            {
                // Closes itself first, so the empty-notice dialog takes its place on the stack.
                DialogRootController.instance.CloseDialog();
                DialogRootController.instance.ShowDialog(DialogType.NoneOfNoticeInfo);
                return;
            }
            barBody.value = 0;
            InitTitle();
        }

        void InitTitle()
        {
            if(NoticeController.instance.hasNewNotice)
            {
                GameObject goNotice;
                NoticeInfoTitleButton btnNotice;
                NoticeInfoTitleButton[] btns = TitleGrid.GetComponentsInChildren<NoticeInfoTitleButton>();
                for (int i = 0; i < NoticeController.instance.noticeDatas.Length; i++)
                {
                    // Existing buttons are reused by position, and new ones are added only past
                    // their count. Any extras beyond the notice count are hidden and destroyed
                    // below.
                    if (btns!=null && i < btns.Length)
                    {
                        btnNotice = btns[i];
                    }
                    else
                    {
                        goNotice = NGUITools.AddChild(TitleGrid, Resources.Load("NoticeInfoTitle") as GameObject);
                        btnNotice = goNotice.GetComponent<NoticeInfoTitleButton>();
                    }
                    btnNotice._data = NoticeController.instance.noticeDatas[i];
                    btnNotice.noticeIndex = i;
                    btnNotice.UpdateInfo();
                }

                if(btns!=null && btns.Length>NoticeController.instance.noticeDatas.Length)
                {
                    for (int i = NoticeController.instance.noticeDatas.Length; i < btns.Length; i++)
                    {
                        btns[i].gameObject.SetActive(false);
                        GameObject.Destroy(btns[i].gameObject);
                    }
                }

                this.grdTitle.StopAllCoroutines();
                this.grdTitle.SortAlphabetically();
                barTitle.value = 0.0f;

                NoticeController.instance.hasNewNotice = false;
            }
        }

        public void SetInfo(NoticeData data)
        {
            // Records the shown notice's id as the selected one and scrolls the body back to the
            // top.
            NoticeController.instance.selectedID = data.id;
            labContent.text = data.noticeContent;
            barBody.value = 0.0f;
        }
    }
}
