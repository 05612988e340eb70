/*
 * Time zone settings that list zones as ActionBinder items, get and set the current zone, and
 * apply script options.
 */
using System;
using C = System.Collections.Generic;

using DraneZo;


internal interface ITimeZoneProvider
{
    C::IList<ActionBinder> GetTimeZones();

    System.TimeZoneInfo GetTimeZone();

    void SetTimeZone(System.TimeZoneInfo timeZone);

    void ApplySettings(IScriptOptions options);
}
