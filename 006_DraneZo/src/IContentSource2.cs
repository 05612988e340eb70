/// <summary>
/// Exposes only an accessor that returns an ILogger.
/// </summary>
internal interface IContentSource2
{
    ILogger GetLogger();
}
