/// <summary>
/// A byte buffer with positional access.
/// </summary>
internal interface IByteBuffer2 : System.IDisposable
{
    int GetPosition();

    void ReadByteAt(int index, out byte value);

    void WriteByteAt(int index, ref byte value);

    void Flush();

    /// <summary>
    /// The clone is an IDisposable too, so each instance must be disposed separately.
    /// </summary>
    IByteBuffer2 Clone();
}
