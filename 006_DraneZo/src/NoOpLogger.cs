/*
 * Logger that accepts info, debug, error, fatal and warning calls and discards every one of them
 * without effect.
 */
using System;

internal sealed class NoOpLogger : LogListener, Component2
{
    public void LogInfo(object o, string s, string s1) { }
    public void LogDebug(object o, string s, string s1) { }
    public void LogError(object o, string s, Exception e) { }
    public void LogFatal(object o, string s, Exception e) { }
    public void LogWarning(object o, string s, Exception e) { }
}
