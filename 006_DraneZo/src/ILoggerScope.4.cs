/// <summary>
/// Fluent contract where WithLogger, Start and Stop each return an ILoggerScope, so calls can be
/// chained.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Full)]
internal interface ILoggerScope
{
    ILoggerScope WithLogger(Microsoft.Extensions.Logging.ILogger logger);
    ILoggerScope Start();
    ILoggerScope Stop();
}
