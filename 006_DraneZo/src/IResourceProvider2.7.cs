/// <summary>
/// Single-method contract that returns an ILogger2 through GetResourceSet.
/// </summary>
internal interface IResourceProvider2
{
    ILogger2 GetResourceSet();
}
