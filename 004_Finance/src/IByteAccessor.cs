/// <summary>
/// Disposable byte access by integer index, with reads returned through out parameters.
/// </summary>
internal interface IByteAccessor : System.IDisposable
{
    void ReadByte(int index, out byte value);
    void WriteByte(int index, ref byte value);
}
