/// <summary>
/// Closable byte source with a long length that hands out an IComparerBase stream.
/// </summary>
internal interface IByteSource3
{
    void Close();
    long GetLength();
    IComparerBase GetStream();
}
