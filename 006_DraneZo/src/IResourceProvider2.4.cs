/// <summary>
/// Returns one fvh resource for an lud key.
/// </summary>
internal interface IResourceProvider2
{
    fvh GetResource(lud key);
}
