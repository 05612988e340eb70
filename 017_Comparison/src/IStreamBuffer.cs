/// <summary>
/// A disposable buffer that reads one byte at an int position through an out or a ref parameter.
/// </summary>
internal interface IStreamBuffer : System.IDisposable
{
    void ReadAt(int position, out byte value);

    void ReadInto(int position, ref byte value);
}
