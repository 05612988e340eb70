/*
 * Supplies one shared ILogger whose error, warning and trace methods all do nothing, for code that
 * needs a logger but should record nothing.
 */
using GalnoRas.Conversion.Logging;
using System;
using System.Diagnostics;

[DebuggerNonUserCodeAttribute]
internal sealed class NullLogger : ILogger
{
    private NullLogger()
    {
    }

    public static readonly GalnoRas.Conversion.Logging.ILogger Instance = new NullLogger();
    public void Error(string message, global::System.Exception exception)
    {
    }

    public void Warning(string message)
    {
    }

    public void Trace(string message)
    {
    }
}
