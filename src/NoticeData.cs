using System;
using Newtonsoft.Json;

/// <summary>
/// 公告数据, as the server's GetNoticeInfo sends it.
/// </summary>
[Serializable]
public class NoticeData
{
    public int id;
    public string noticeHeader;
    public string noticeContent;

    /// <summary>
    /// Client-side only: read from stored data by NoticeController.UpdateData.
    /// </summary>
    [JsonIgnore]
    public bool isNew = true;
}
