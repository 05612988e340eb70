/// <summary>
/// Disposable child collection that exposes its data as a ResourceData.
/// </summary>
internal interface IResourceStream : IChildCollection, System.IDisposable
{
    ResourceData GetStream();
}
