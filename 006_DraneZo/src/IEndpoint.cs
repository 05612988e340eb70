/// <summary>
/// COM-visible endpoint that reports browser info, its channel and whether it is connected.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Implements)]
internal interface IEndpoint
{
    IBrowserInfo GetBrowserInfo();
    IEntryInfo GetChannel();
    bool IsConnected();
}
