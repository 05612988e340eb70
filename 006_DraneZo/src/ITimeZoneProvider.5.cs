/*
 * Lists aaif zones, gets and sets the current TimeZoneInfo, and initializes from a BrowserWindow.
 */
using System;
using System.Collections.Generic;

internal interface ITimeZoneProvider
{
    IList<aaif> GetZones();

    TimeZoneInfo GetTimeZone();

    void SetTimeZone(TimeZoneInfo timeZone);

    void Initialize(BrowserWindow window);
}
