/// <summary>
/// Disposable ResourceBase3 that also returns an array of int indexes.
/// </summary>
internal interface IIndexSource2 : ResourceBase3, global::System.IDisposable
{
    int[] GetIndexes();
}
