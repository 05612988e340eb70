/// <summary>
/// Disposable, cloneable path sink that reports emptiness and closure and returns duplicate,
/// reversed, flattened and normalized streams.
/// </summary>
internal interface ICloneableStream : IPathSink, System.ICloneable, System.IDisposable {
    bool IsEmpty();
    bool IsClosed();
    ICloneableStream Duplicate();
    ICloneableStream GetReversed();
    ICloneableStream GetFlattened();
    ICloneableStream GetNormalized();
}
