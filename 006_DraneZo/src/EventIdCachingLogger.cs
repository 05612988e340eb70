/*
 * Adapts LoggerBase to a Microsoft.Extensions.Logging ILogger. Log casts the SourceLogLevel
 * straight to LogLevel, turns the EventKey into an EventId through a cache, and forwards
 * everything to LoggerExtensions.Log. The level check forwards to IsEnabled through the same cast.
 * The cache is static, so every instance shares it, and it is guarded by locking the dictionary
 * itself.
 */
using System;
using System.Collections.Generic;

internal sealed class EventIdCachingLogger : LoggerBase
{
    private readonly Microsoft.Extensions.Logging.ILogger logger;

    /// <summary>
    /// Shared across all instances. Nothing here removes entries, so it grows by one for each
    /// distinct key logged.
    /// </summary>
    private static readonly Dictionary<EventKey, Microsoft.Extensions.Logging.EventId> eventIds;

    public EventIdCachingLogger(Microsoft.Extensions.Logging.ILogger logger)
    {
        this.logger = logger;
    }

    static EventIdCachingLogger()
    {
        eventIds = new Dictionary<EventKey, Microsoft.Extensions.Logging.EventId>();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static Microsoft.Extensions.Logging.LogLevel ToLogLevel(SourceLogLevel level)
    {
        // Keeps the numeric value unchanged, so SourceLogLevel members must use the same numbers
        // as LogLevel.
        return (((Microsoft.Extensions.Logging.LogLevel)level));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static Microsoft.Extensions.Logging.EventId ToEventId(EventKey key)
    {
        lock (eventIds)
        {
            // Checked only under the lock, so no thread reads the dictionary while another
            // adds to it, and Add never meets a duplicate key.
            if (eventIds.ContainsKey(key))
            {
                return eventIds[key];
            }

            // The key's gexb result becomes the EventId's numeric id and its gexc result becomes
            // the name.
            Microsoft.Extensions.Logging.EventId eventId = new Microsoft.Extensions.Logging.EventId(key.gexb(), key.gexc());
            eventIds.Add(key, eventId);
            return eventId;
        }
    }

    public override void Log(SourceLogLevel level, EventKey eventKey, System.Exception exception, string message, params object[] args)
    {
        // The event id is resolved, under the lock, before the call, even when the level turns out
        // to be disabled.
        Microsoft.Extensions.Logging.LoggerExtensions.Log(logger, ToLogLevel(level), ToEventId(eventKey), exception, message, args);
    }

    public override bool __nbabd9d8c26400a5f1bb462f5(SourceLogLevel level)
    {
        return logger.IsEnabled(ToLogLevel(level));
    }
}
