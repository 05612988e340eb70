using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

/// <summary>
/// Forwards engine log calls to an ILogger. The level is cast and each engine id is mapped to a
/// cached EventId.
/// </summary>
internal sealed class LoggerSink : LogSinkBase
{

    public LoggerSink(Microsoft.Extensions.Logging.ILogger logger)

    {
        
        this.logger = logger;
    }

    private readonly Microsoft.Extensions.Logging.ILogger logger;

    /// <summary>
    /// The cache only grows, and one EventId is built per distinct id. It is written only inside
    /// the lock below.
    /// </summary>
    private static readonly Dictionary<IntOrText, Microsoft.Extensions.Logging.EventId> eventIds;

    static LoggerSink() {
        eventIds = new Dictionary<IntOrText, Microsoft.Extensions.Logging.EventId>();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Microsoft.Extensions.Logging.LogLevel ToLogLevel(LogContext level)
    {
        // A plain cast works only while LogContext keeps the same numeric values as LogLevel.
        // Renumbering either enum changes which level is logged.
        return (Microsoft.Extensions.Logging.LogLevel)level;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Microsoft.Extensions.Logging.EventId ToEventId(IntOrText id)
    {
        // The unlocked check skips the lock for ids already cached. The check is repeated under
        // the lock so two threads cannot both Add the same key.
        if (!LoggerSink.eventIds.ContainsKey(id))
        {
            lock (LoggerSink.eventIds)
            {
                if (!LoggerSink.eventIds.ContainsKey(id))
                {
                    // Both the numeric value and the text of the id are carried into the EventId.
                    Microsoft.Extensions.Logging.EventId eventId = new Microsoft.Extensions.Logging.EventId(id.GetValue(), id.GetText());
                    LoggerSink.eventIds.Add(id, eventId);
                    return eventId;
                }
            }
        }
        return LoggerSink.eventIds[id];
    }

    public override void Log(LogContext level, IntOrText id, Exception exception, string message, params object[] args)
    {
        this.logger.Log(LoggerSink.ToLogLevel(level), LoggerSink.ToEventId(id), exception, message, args);
    }

    public override bool IsEnabled(LogContext level)
    {
        return this.logger.IsEnabled(LoggerSink.ToLogLevel(level));
    }
}
