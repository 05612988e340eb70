/// <summary>
/// Disposable index provider returning its indexes as an int array.
/// </summary>
internal interface IIndexSource : IIndexProvider, System.IDisposable
{
    int[] GetIndexes();
}
