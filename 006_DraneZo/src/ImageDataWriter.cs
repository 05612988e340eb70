/// <summary>
/// Writes a raw byte buffer as a standalone image stream of a given width and height with 8 bits
/// per component; EncodedImage uses it for mask data. The header holds fixed entries plus the size,
/// and the filter defaults to LZW options tied to the width.
/// </summary>
internal sealed class ImageDataWriter : EntryWriter
{
    private readonly byte[] data;
    private readonly int width;
    private readonly int height;

    internal ImageDataWriter(GenerationContext generationContext, byte[] data, int width, int height)
        : base(generationContext)
    {
        this.data = data;
        this.width = width;
        this.height = height;
    }

    public override void Write(ContentWriter3 writer)
    {
        // The data is appended before base.Write so that the stream being written already holds
        // it.
        WriteBytes(data, 0, data.Length);
        base.Write(writer);
    }

    internal override void OnBeforeWrite(ContentWriter3 writer)
    {
        writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293095));
        writer.WriteNamedString(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580245113));
        writer.WriteNamedInt(StringDecoder2.GetString(1580245004), width);
        writer.WriteNamedInt(StringDecoder2.GetString(1580244995), height);
        writer.WriteNamedString(StringDecoder2.GetString(1580246129), StringDecoder2.GetString(1580245189));
        writer.WriteNamedInt(StringDecoder2.GetString(1580290704), 8);
    }

    internal override IFilterStage CreateFilter()
    {
        StreamFilterKind kind = context.GetSettings().GetFilterKind();
        // With the default or Lzw filter kind, the options match EncodedImage's baseline-predictor
        // case for 8-bit data with compression level 1; other kinds fall back to the base filter.
        if (kind == default(StreamFilterKind) || kind == StreamFilterKind.Lzw)
        {
            CompressionOptions2 options = new CompressionOptions2();
            options.SetMemoryLevel(8);
            options.SetWindowBits(width);
            options.SetCompressionLevel(1);
            options.SetNoWrap(true);
            return options;
        }
        return base.CreateFilter();
    }
}
