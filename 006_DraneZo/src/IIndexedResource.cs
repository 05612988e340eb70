/// <summary>
/// Releasable, disposable resource that also reports an array of integer indexes.
/// </summary>
internal interface IIndexedResource : IReleasable, System.IDisposable
{
    int[] GetIndexes();
}
