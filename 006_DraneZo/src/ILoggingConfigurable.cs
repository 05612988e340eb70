/// <summary>
/// Fluent setup: every call returns ILoggingConfigurable, so WithLogger, Reset and Finish can be
/// chained.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.DualInterface)]
internal interface ILoggingConfigurable
{
    ILoggingConfigurable WithLogger(Microsoft.Extensions.Logging.ILogger logger);
    ILoggingConfigurable Reset();
    ILoggingConfigurable Finish();
}
