/*
 * Provides a log sink that discards everything: Write does nothing, and IsEnabled reports false
 * for every message.
 */
using System;

internal abstract partial class LogSink
{
    internal sealed class NullLogSink : LogSink
    {
        public override void Write(LogMessage message, LogCategory category, Exception exception, string format, params object[] args)
        {
        }

        public override bool IsEnabled(LogMessage message)
        {
            return false;
        }
    }
}
