/*
 * Supplies log sinks: a LoggerSink wrapping the given ILogger, or LogSinkBase.Default when the
 * logger is null.
 */
using Microsoft.Extensions.Logging;

internal sealed class LoggerSinkProvider : ResultProvider
{
    private readonly ILogger logger;
    public LoggerSinkProvider(ILogger logger) { this.logger = logger; }
    public override LogSinkBase CreateResult()
    {
        return logger is null ? LogSinkBase.Default : new LoggerSink(logger);
    }
}
