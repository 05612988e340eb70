/*
 * Forwards the program's log calls to a Microsoft.Extensions.Logging ILogger. The level is
 * converted by a numeric cast, and the identifier becomes an EventId cached per IntOrText in a
 * dictionary shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

internal sealed class LoggerSink : LogSinkBase
{

    public LoggerSink(Microsoft.Extensions.Logging.ILogger logger)

    {
        
        this.logger = logger;
    }

    private readonly Microsoft.Extensions.Logging.ILogger logger;

    /// <summary>
    /// Entries are only ever added, so the cache grows with each distinct id; keys compare through
    /// IntOrText's own Equals and GetHashCode.
    /// </summary>
    private static readonly Dictionary<IntOrText, Microsoft.Extensions.Logging.EventId> eventIds;

    static LoggerSink() {
        eventIds = new Dictionary<IntOrText, Microsoft.Extensions.Logging.EventId>();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Microsoft.Extensions.Logging.LogLevel ToLogLevel(LogContext level)
    {
        // This is a plain cast, so each LogContext value must carry the same number as the
        // LogLevel it maps to.
        return (Microsoft.Extensions.Logging.LogLevel)level;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Microsoft.Extensions.Logging.EventId ToEventId(IntOrText id)
    {
        // The lookup and the Add both run under the lock, so no thread reads the dictionary
        // while another is adding to it.
        lock (LoggerSink.eventIds)
        {
            Microsoft.Extensions.Logging.EventId eventId;
            if (!LoggerSink.eventIds.TryGetValue(id, out eventId))
            {
                eventId = new Microsoft.Extensions.Logging.EventId(id.GetValue(), id.GetText());
                LoggerSink.eventIds.Add(id, eventId);
            }
            return eventId;
        }
    }

    public override void Log(LogContext level, IntOrText id, Exception exception, string message, params object[] args)
    {
        // message and args go to ILogger.Log unchanged, so message acts as a message template and
        // args supply its values.
        this.logger.Log(LoggerSink.ToLogLevel(level), LoggerSink.ToEventId(id), exception, message, args);
    }

    public override bool IsEnabled(LogContext level)
    {
        return this.logger.IsEnabled(LoggerSink.ToLogLevel(level));
    }
}
