/// <summary>
/// Contract holding a list of ewg entries and a settable TimeZoneInfo, plus ResolveOffset, which
/// takes a BrowserWindow and returns an IScriptHost.
/// </summary>
internal interface IDateContext
{
    System.Collections.Generic.IList<ewg> GetEntries();

    System.TimeZoneInfo GetTimeZone();

    void SetTimeZone(System.TimeZoneInfo p0);

    IScriptHost ResolveOffset(BrowserWindow p0);
}
