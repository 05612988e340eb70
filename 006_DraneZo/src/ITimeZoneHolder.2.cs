/*
 * Holds a settable TimeZoneInfo and a list of ActionScheduler rules, and applies a FormatSpec.
 */
using System;
using System.Collections.Generic;

internal interface ITimeZoneHolder
{
    System.Collections.Generic.IList<ActionScheduler> GetRules();
    TimeZoneInfo GetTimeZone();
    void SetTimeZone(TimeZoneInfo timeZone);
    void Apply(FormatSpec spec);
}
