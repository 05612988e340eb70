/// <summary>
/// Script-visible read-only flag, exposed as onLine, that reports the online state.
/// </summary>
[obp]
internal interface IOnlineStatus
{
    [fxe("onLine")]
    bool IsOnline {
        get;
    }
}
