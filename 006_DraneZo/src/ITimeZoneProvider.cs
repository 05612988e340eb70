/*
 * Holds a settable TimeZoneInfo, lists rules, and converts a document session into a script
 * engine.
 */
using System.Collections.Generic;

internal interface ITimeZoneProvider
{
    System.Collections.Generic.IList<ADrawingSurface> GetRules();

    System.TimeZoneInfo GetTimeZone();

    void SetTimeZone(System.TimeZoneInfo timeZone);

    IScriptEngine Convert(DocumentSession2 session);
}
