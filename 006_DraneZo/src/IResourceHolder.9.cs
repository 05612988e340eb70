/// <summary>
/// Returns a single prv resource.
/// </summary>
internal interface IResourceHolder {
    prv GetResource();
}
