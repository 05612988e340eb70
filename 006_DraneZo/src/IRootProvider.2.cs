/// <summary>
/// Returns a root resource handle.
/// </summary>
internal interface IRootProvider
{
    IResourceHandle GetRoot();
}
