/*
 * Logger whose calls all take a leading msg object: formatted, exception, marker-character,
 * warning and plain message forms.
 */
#pragma warning disable

using System;

internal interface ILogger4
{
    void LogFormat(object msg, ttw arg1, ttw arg2);
    void Log(object msg, String message, Exception e);
    void LogWithMarker(object msg, char c, string s);
    void Warn(object msg, String message);
    void Log(object msg, String s);
}
