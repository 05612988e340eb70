/// <summary>
/// Returns a upn from GetResource.
/// </summary>
internal interface IResourceLocator
{
    upn GetResource();
}
