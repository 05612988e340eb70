/*
 * Forwards each logging call to an ILogSink2 that hcw.ckoq resolves from the ServiceProvider on
 * first use. That sink is reused for every later call.
 */
using System;

internal sealed class LoggerForwarder : IErrorLogger
{
    private ServiceProvider services;
    private ILogSink2 sink;

    /// <inheritdoc />
    public LoggerForwarder(ServiceProvider provider)
    {
        services = provider;
    }

    private ILogSink2 GetSink()
    {
        if (sink == null)
        {
            // If ckoq gives null, sink stays null and resolution is tried again on the next call.
            sink = hcw.ckoq(services);
        }
        return sink;
    }

    /// <inheritdoc />
    public void LogEntry(object inner, SymbolInfo section, SymbolInfo key)
    {
        GetSink().OnTransition(inner, section, key);
    }

    /// <inheritdoc />
    public void LogFailure(object inner, string token, Exception ex)
    {
        GetSink().OnError(inner, token, ex);
    }

    /// <inheritdoc />
    public void LogChar(object inner, char symbol, string group)
    {
        GetSink().OnCharacter(inner, symbol, group);
    }

    /// <inheritdoc />
    public void __nadc08cd8ee116a8b49797469(object inner, string ns)
    {
        GetSink().__nadc08cd8ee116a8b49797469(inner, ns);
    }

    /// <inheritdoc />
    public void LogTrace(object inner, string configName)
    {
        // LogTrace lands on the sink's OnWarning and LogEntry on OnTransition, so the method names
        // do not line up across the two interfaces.
        GetSink().OnWarning(inner, configName);
    }
}
