/// <summary>
/// Returns an ILogger2 through its only method.
/// </summary>
internal interface IResourceProvider
{
    ILogger2 GetResource();
}
