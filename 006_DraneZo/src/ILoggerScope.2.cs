/// <summary>
/// Fluent logging setup: attach a Microsoft.Extensions.Logging ILogger, drop it, or reset. Each
/// call returns an ILoggerScope, so calls can be chained.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)3)]
internal interface ILoggerScope
{
    ILoggerScope WithLogger(Microsoft.Extensions.Logging.ILogger logger);
    ILoggerScope WithoutLogger();
    ILoggerScope Reset();
}
