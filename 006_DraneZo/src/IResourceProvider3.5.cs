/// <summary>
/// A tvr that also returns its resources as a vvd.
/// </summary>
internal interface IResourceProvider3 : tvr
{
    vvd GetResources();
}
