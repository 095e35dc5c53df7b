/// <summary>
/// How a WebItem ended: answered, or not answered (no network, no url, an HTTP error) or timed out.
/// </summary>
public enum WebCallBackType
{
    Success,
    Failed,
    Timeout
}
