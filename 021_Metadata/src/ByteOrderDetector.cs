/*
 * Reads four bytes at a given stream offset and compares them with two marker arrays to settle a
 * byte order, which the ByteOrder property then reports. DetectByteOrder builds a throwaway
 * detector and throws InvalidFormatException when nothing matches, while IsByteOrderValid checks
 * offset zero and returns only a flag.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;

internal sealed class ByteOrderDetector
{
    #region Internal Fields

    internal static readonly byte[] BigEndianMarker;
    internal static readonly byte[] LittleEndianMarker;

    #endregion Internal Fields

    #region Private Fields

    private readonly Stream stream;
    /// <summary>
    /// Keeps its default until a Seek call matches a marker; a failed Seek leaves it unchanged.
    /// </summary>
    private ByteOrder byteOrder;

    #endregion Private Fields

    #region Public Properties

    public ByteOrder ByteOrder
    {
        get
        {
            return byteOrder;
        }
    }

    #endregion Public Properties

    #region Public Constructors

    public ByteOrderDetector(Stream inputStream)
    {
        if (inputStream == null)
            throw new System.ArgumentNullException(StringTable.GetTagName(-510299246));

        stream = inputStream;
    }

    #endregion Public Constructors

    #region Public Methods

    public bool IsByteOrderValid()
    {
        return Seek(0);
    }

    public static ByteOrder DetectByteOrder(Stream inputStream, long streamOffset)
    {
        var seeker = new ByteOrderDetector(inputStream);
        if (!seeker.Seek(streamOffset))
            throw new InvalidFormatException(StringTable.GetTagName(-510299233));

        return seeker.ByteOrder;
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Returns false without touching the stream when it is longer than int.MaxValue bytes, and
    /// otherwise after seeking when fewer than four bytes can be read or the bytes match neither
    /// marker; only a match updates byteOrder.
    /// </summary>
    private bool Seek(long streamOffset)
    {
        byte[] buffer = new byte[4];
        if (stream.Length > int.MaxValue)
        {
            return false;
        }

        stream.Seek(streamOffset, SeekOrigin.Begin);
        if (stream.Read(buffer, 0, 4) != 4)
        {
            return false;
        }

        if (ArrayHelper.BytesEqual(buffer, LittleEndianMarker))
        {
            byteOrder = ByteOrder.BigEndian;
            return true;
        }

        if (ArrayHelper.BytesEqual(buffer, BigEndianMarker))
        {
            byteOrder = ByteOrder.LittleEndian;
            return true;
        }

        return false;
    }

    #endregion Private Methods
}
