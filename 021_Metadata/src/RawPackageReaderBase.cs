/// <summary>
/// Base for readers that build a raw-image package from a stream. It holds the stream, the byte
/// order, a start offset and a BinaryStreamCodec using the same byte order. ReadPackage returns
/// null when IsValid is false and otherwise defers to the subclass's CreateRawPackage. The reader
/// owns the stream: Dispose closes it through Dispose4, which subclasses can extend.
/// </summary>
internal abstract class RawPackageReaderBase : BinaryReaderBase, System.IDisposable
{
    private System.IO.Stream stream;
    private BinaryStreamCodec reader;
    private bool isBigEndian;
    private byte[] buffer;
    private uint offset;
    protected abstract GalnoRas.Metadata.Formats.Raw.RawPackage CreateRawPackage();

    protected RawPackageReaderBase(bool isBigEndian, System.IO.Stream stream, uint offset)
    {
        this.SetIsBigEndian(isBigEndian);
        this.SetOffset(offset);
        this.SetStream(stream);
        // The codec uses UTF-8 for text and the same endianness that GetByteOrder reports.
        this.SetReader(new BinaryStreamCodec(System.Text.Encoding.UTF8, isBigEndian));
    }

    protected System.IO.Stream GetStream()
    {
        return this.stream;
    }

    private void SetStream(System.IO.Stream stream) => this.stream = stream;

    protected BinaryStreamCodec GetReader()
    {
        return this.reader;
    }

    private void SetReader(BinaryStreamCodec reader) => this.reader = reader;

    public bool IsBigEndian()
    {
        return this.isBigEndian;
    }

    private void SetIsBigEndian(bool isBigEndian) => this.isBigEndian = isBigEndian;

    public byte[] GetBuffer()
    {
        return this.buffer;
    }

    private void SetBuffer(byte[] buffer) => this.buffer = buffer;

    public uint GetOffset()
    {
        return this.offset;
    }

    private void SetOffset(uint offset) => this.offset = offset;

    protected GalnoRas.Metadata.Common.ByteOrder GetByteOrder()
    {
        if (this.IsBigEndian())
        {
            return GalnoRas.Metadata.Common.ByteOrder.BigEndian;
        }
        return GalnoRas.Metadata.Common.ByteOrder.LittleEndian;
    }

    public GalnoRas.Metadata.Formats.Raw.RawPackage ReadPackage()
    {
        if (!this.IsValid())
        {
            return null;
        }
        return this.CreateRawPackage();
    }

    public void Dispose()
    {
        Dispose4(true);
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Keeps the input order. Tags flagged IsOutOfLine first have their values loaded through
    /// tiffStream, so callers get those values already read.
    /// </summary>
    protected RawTiffTag[] CollectTags(System.Collections.Generic.ICollection<RawTiffTag> tags, TiffStream tiffStream)
    {
        System.Collections.Generic.List<RawTiffTag> result = new System.Collections.Generic.List<RawTiffTag>();
        foreach (RawTiffTag tag in tags)
        {
            if (tag.IsOutOfLine)
            {
                tiffStream.LoadEntryValue(tag);
            }
            result.Add(tag);
        }
        return result.ToArray();
    }

    /// <summary>
    /// The stream is closed only when disposing is true; with false nothing is released here.
    /// </summary>
    protected virtual void Dispose4(bool disposing)
    {
        if (disposing)
        {
            this.GetStream().Dispose();
        }
    }
}
