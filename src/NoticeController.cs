using System;
using UnityEngine;
using UI;

/// <summary>
/// 公告控制器: the notices from the server and which of them the player has not read. It is made
/// in the login scene and lives on, so the notices are loaded before the menu's start-up dialogs.
/// </summary>
public class NoticeController : MonoBehaviour
{
    public static NoticeController instance;

    /// <summary>
    /// 当前的公告数据集
    /// </summary>
    public NoticeData[] noticeDatas;

    public bool hasNotice = false;
    public bool hasNewNotice = false;

    /// <summary>
    /// The notice ids of the last answer and of the one before, set by Interface.GetNewNoticeID.
    /// </summary>
    public string newNotice = string.Empty;
    public string tempNotice = string.Empty;

    /// <summary>
    /// Id of the notice shown in the notice dialog.
    /// </summary>
    public int selectedID;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (Interface.isNetworkConnected())
        {
            LoadNotice(false, null);
        }
    }

    /// <summary>
    /// 更新公告信息: a notice never stored as read ("Notice{id}New") counts as new.
    /// </summary>
    public void UpdateData()
    {
        if (noticeDatas == null)
        {
            return;
        }

        for (int i = 0; i < noticeDatas.Length; i++)
        {
            noticeDatas[i].isNew = CommonUtil.GetDataBool("Notice" + noticeDatas[i].id + "New", true);
        }
    }

    public int GetNoticeCount()
    {
        return noticeDatas == null ? 0 : noticeDatas.Length;
    }

    public int GetNewNoticeCount()
    {
        int count = 0;
        if (noticeDatas != null)
        {
            for (int i = 0; i < noticeDatas.Length; i++)
            {
                if (noticeDatas[i].isNew)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Brings the notices up to date and shows them, or the empty-notice dialog when there are none.
    /// </summary>
    public void GetNotice(bool isNeedWait)
    {
        if (!Interface.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        LoadNotice(isNeedWait, (isSuccess) =>
        {
            DialogRootController.instance.ShowDialog(!isSuccess ? DialogType.Timeout : GetNoticeCount() > 0 ? DialogType.NoticeInfo : DialogType.NoneOfNoticeInfo);
        });
    }

    /// <summary>
    /// Asks for the notice ids, and for the notices only when the ids changed (or none are
    /// loaded). hasNewNotice stays set until the notice dialog has rebuilt its titles.
    /// </summary>
    private void LoadNotice(bool isNeedWait, Action<bool> ondone)
    {
        bool wasNewNotice = hasNewNotice;
        Interface.GetNewNoticeID(isNeedWait, (getNoticeID) =>
        {
            hasNewNotice = hasNewNotice || wasNewNotice;
            if (getNoticeID && !hasNotice)
            {
                noticeDatas = null;
            }
            if (getNoticeID && hasNotice && (hasNewNotice || noticeDatas == null))
            {
                Interface.GetNoticeInfo(isNeedWait, (getNoticeInfo) =>
                {
                    hasNewNotice = true;
                    if (ondone != null)
                    {
                        ondone(getNoticeInfo);
                    }
                });
            }
            else if (ondone != null)
            {
                ondone(getNoticeID);
            }
        });
    }
}
