/// <summary>
/// Produces an ILogger through a single CreateFactory call.
/// </summary>
internal interface ILoggerSource
{
  ILogger CreateFactory();
}
