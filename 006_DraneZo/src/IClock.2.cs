/*
 * Supplies the current time with its offset and a time zone. It also converts text to a tick count
 * and a tick count to a TimeSpan.
 */
using System;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IClock
{
    System.DateTimeOffset GetNow();

    System.TimeZoneInfo GetTimeZone();

    bool TryParse(string text, out long ticks);

    System.TimeSpan ToTimeSpan(long ticks);
}
