/*
 * Holds a settable TimeZoneInfo, lists ActionInvoker zones, and has an Apply step that takes a
 * QueryRequest.
 */
using System;
using System.Collections.Generic;

internal interface ITimeZoneSource
{
    IList<ActionInvoker> GetZones();

    TimeZoneInfo GetTimeZone();

    void SetTimeZone(TimeZoneInfo timeZone);

    void Apply(QueryRequest request);
}
