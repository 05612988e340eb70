/*
 * Wraps a byte source so callers can read it as a stream or turn it into a binary value. OpenRead
 * returns the same wrapped instance, and Open converts its full byte array.
 */
using System.Text;
using System.IO;

internal sealed class PackageStreamSource : IReadableSource, IStreamBase
{
    private readonly ByteSource2 _dataStream;

    internal PackageStreamSource(ByteSource2 dataStream)
    {
        _dataStream = dataStream;
    }
    #region IStreamBase Members

    public Stream OpenRead()
    {
        return _dataStream;
    }

    public BinaryObject Open()
    {
        try
        {
            return BigIntegerValue.FromBytes(_dataStream.ToArray());
        }
        catch (IOException exception)
        {
            // I/O failures while converting are rethrown as a data-state error that carries the
            // original exception.
            throw new DataStateException(StringTable.GetString(-301976049), exception);
        }
    }

    #endregion
}
