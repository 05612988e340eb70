using System;
using System.Collections.Generic;

/// <summary>
/// Holds a settable TimeZoneInfo, lists action binders and resolves a time zone result from a read
/// context.
/// </summary>
internal interface ITimeZoneProvider
{
    IList<ActionBinder> GetItems();
    TimeZoneInfo GetTimeZone();
    void SetTimeZone(TimeZoneInfo timeZone);
    TimeZoneResult Resolve(IReadContext context);
}
