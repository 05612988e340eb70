/*
 * Logging and buffer sink whose methods all have empty bodies, so every call discards its
 * arguments and returns without effect.
 */
using DraneZo.Facades;
using System;

/// <summary>
/// Logger which does nothing.
/// </summary>
internal sealed class NullLogger : ILogSink, IBufferSink
{
    /// <inheritdoc/>
    public void LogFormatted(
        object sender,
        CacheKey3 source1,
        CacheKey3 source2)
    {
    }

    /// <inheritdoc/>
    public void LogError(
        object sender,
        string message,
        Exception exception)
    {
    }

    /// <summary>
    /// Like the other methods, this one discards its code and message.
    /// </summary>
    public void LogCode(
        object sender,
        char code,
        string message)
    {
    }

    /// <inheritdoc/>
    public void LogInfo(
        object sender,
        string message)
    {
    }

    /// <inheritdoc/>
    public void LogDebug(
        object sender,
        string message)
    {
    }
}
