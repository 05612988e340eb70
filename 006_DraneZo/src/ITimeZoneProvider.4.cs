/// <summary>
/// Settable time zone, resource visitor list, and script host records looked up by time zone key.
/// </summary>
internal interface ITimeZoneProvider {
    System.Collections.Generic.IList<ResourceVisitorBase> GetVisitors();
    System.TimeZoneInfo GetTimeZone();
    void SetTimeZone(System.TimeZoneInfo timeZone);
    IScriptHost2 GetRecord(TimeZoneKey key);
}
