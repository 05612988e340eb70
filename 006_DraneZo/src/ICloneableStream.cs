/// <summary>
/// Cloneable, disposable stream contract with read-only and open queries; Clone, Slice, GetPosition
/// and Seek all return ICloneableStream.
/// </summary>
internal interface ICloneableStream : hxw, System.ICloneable, System.IDisposable
{
    bool IsReadOnly();
    bool IsOpen();
    ICloneableStream Clone();
    ICloneableStream Slice();
    ICloneableStream GetPosition();
    ICloneableStream Seek();
}
