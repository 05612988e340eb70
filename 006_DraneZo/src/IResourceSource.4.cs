/// <summary>
/// Supplies an ILogger.
/// </summary>
internal interface IResourceSource
{
    ILogger GetLogger();
}
