/// <summary>
/// Supplies an ILogger through its single GetLogger method.
/// </summary>
internal interface ILoggerProvider
{
    ILogger GetLogger();
}
