/*
 * Holds event binders and a settable time zone, and attaches to a www source.
 */
using System;
using System.Collections.Generic;

internal interface IZoneSettings
{
    IList<BaseEventBinder> Binders();
    TimeZoneInfo TimeZone();
    void SetTimeZone(TimeZoneInfo timeZone);
    void Attach(www source);
}
