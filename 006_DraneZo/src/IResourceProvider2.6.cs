/// <summary>
/// Exposes its resources through one parameterless getter.
/// </summary>
internal interface IResourceProvider2
{
    tgs GetResources();
}
