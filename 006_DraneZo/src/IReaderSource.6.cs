/// <summary>
/// Disposable index provider that exposes a measure source as its reader.
/// </summary>
internal interface IReaderSource : IIndexProvider, System.IDisposable {
    IMeasureSource Reader();
}
