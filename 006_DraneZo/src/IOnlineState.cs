/// <summary>
/// Reports a read-only flag serialized under the name onLine.
/// </summary>
[yov]
internal interface IOnlineState
{
    [SerialName("onLine")]
    bool IsOnLine { get; }
}
