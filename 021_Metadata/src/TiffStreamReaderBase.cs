/*
 * Base for readers of a TIFF-structured stream: it holds a primary and a secondary stream, the
 * owning Cr2 package, the IFD offset and a byte codec whose byte order is fixed at construction.
 * Callers get a stream through OpenStream or GetBaseStream, which defer to the subclass's
 * CreateStream only while a primary stream is set, and Dispose closes both streams.
 */
using System;
using System.IO;

using GalnoRas.Metadata.Formats.Raw.Cr2;

internal abstract class TiffStreamReaderBase : WmTagPackage, IDisposable
{
    #region Fields and Properties

    private Stream fileStream;

    private Stream inputStream;

    private Cr2Package rootPackage;

    private BinaryStreamCodec byteBuffer;

    /// <summary>
    /// Set once by the constructor; it drives both the codec's byte order and GetByteOrder.
    /// </summary>
    private bool bigEndian;

    private byte[] firstHeaderLine;

    private uint offset;

    /// <summary>
    /// Called only when a primary stream is present; otherwise callers get null.
    /// </summary>
    protected abstract Stream CreateStream();

    #endregion

    #region Constructors

    protected TiffStreamReaderBase(bool bigEndian, Stream inputStream, Stream stream, uint offset, Cr2Package rootPackage)
    {
        Init(bigEndian);
        Init(offset);
        // The constructor's stream argument becomes the primary stream and inputStream becomes the
        // secondary one, crossing their order in the parameter list.
        SetPrimaryStream(stream);
        SetSecondaryStream(inputStream);
        Init(rootPackage);
        // The codec gets the same big-endian flag as the reader, so its numbers agree with
        // GetByteOrder.
        Init(new BinaryStreamCodec(System.Text.Encoding.UTF8, bigEndian));
    }

    #endregion

    #region Protected Members

    protected Stream GetPrimaryStream()
    {
        return this.fileStream;
    }

    protected void SetPrimaryStream(Stream stream)
    {
        this.fileStream = stream;
    }

    protected Stream GetSecondaryStream()
    {
        return this.inputStream;
    }

    protected void SetSecondaryStream(Stream value)
    {
        this.inputStream = value;
    }

    protected Cr2Package GetPackage()
    {
        return this.rootPackage;
    }

    private void Init(Cr2Package value)
    {
        this.rootPackage = value;
    }

    protected BinaryStreamCodec GetStringReader()
    {
        return this.byteBuffer;
    }

    private void Init(BinaryStreamCodec value)
    {
        this.byteBuffer = value;
    }

    public bool IsBigEndian()
    {
        return this.bigEndian;
    }

    private void Init(bool value)
    {
        this.bigEndian = value;
    }

    public byte[] GetHeaderBytes()
    {
        return this.firstHeaderLine;
    }

    private void Init(byte[] value)
    {
        this.firstHeaderLine = value;
    }

    public uint GetIfdOffset()
    {
        return this.offset;
    }

    private void Init(uint value)
    {
        this.offset = value;
    }
    #endregion

    #region IPackage Interface

    /// <summary>
    /// Gives the same result as GetBaseStream.
    /// </summary>
    public Stream OpenStream()
    {
        if (GetPrimaryStream() == null)
        {
            return null;
        }
        return GetBaseStream();
    }

    #endregion

    #region Actions

    protected GalnoRas.Metadata.Common.ByteOrder GetByteOrder()
    {
        if (IsBigEndian() == true)
        {
            return GalnoRas.Metadata.Common.ByteOrder.BigEndian;
        }
        else
        {
            return GalnoRas.Metadata.Common.ByteOrder.LittleEndian;
        }
    }

    #endregion

    #region IDisposable Support

    /// <summary>
    /// public Dispose method
    /// </summary>
    public void Dispose()
    {
        Dispose3(true);
        GC.SuppressFinalize(this);
    }

    public Stream GetBaseStream()
    {
        if (GetPrimaryStream() == null)
        {
            return null;
        }
        return CreateStream();
    }

    protected virtual void Dispose3(bool disposing)
    {
        // Both streams are disposed here, so they belong to this object once passed in; with
        // disposing false nothing is touched.
        if (disposing)
        {
            GetPrimaryStream()?.Dispose();
            GetSecondaryStream()?.Dispose();
        }
    }
    #endregion
}
