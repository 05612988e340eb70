/// <summary>
/// Holds a settable time zone, lists event binders, and returns a script host for each browsing
/// context.
/// </summary>
internal interface ITimeZoneProvider
{
    System.Collections.Generic.IList<EventBinderBase> GetBinders();
    System.TimeZoneInfo GetTimeZone();
    void SetTimeZone(System.TimeZoneInfo timeZone);
    IScriptHost GetOffset(BrowsingContext context);
}
