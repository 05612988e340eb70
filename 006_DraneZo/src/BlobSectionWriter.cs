/// <summary>
/// Holds raw bytes with a width and height and writes them as a stream. OnPrepare writes the
/// stream's dictionary entries, including the width, the height and a fixed integer 8. Render then
/// writes the bytes. The filter method picks a custom deflate setup for two compatibility modes and
/// the base filter otherwise.
/// </summary>
internal sealed class BlobSectionWriter : ContentStreamWriter4
{
    private readonly byte[] data;
    private readonly int width;
    private readonly int height;

    internal BlobSectionWriter(RenderContext4 ctx, byte[] bytes, int width, int height) : base(ctx)
    {
        this.data = bytes;
        this.width = width;
        this.height = height;
    }

    /// <inheritdoc />
    public override void Render(StreamTableWriter ator)
    {
        // The whole buffer, from offset 0 to its length, is written as stream content before
        // base.Render runs. An empty array writes nothing.
        this.WriteText(this.data, 0, this.data.Length);
        base.Render(ator);
    }

    /// <inheritdoc />
    internal override void OnPrepare(StreamTableWriter ator)
    {
        ator.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293095));
        ator.WriteNameValue(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580245113));
        ator.WriteNameInteger(StringDecoder2.GetString(1580245004), this.width);
        ator.WriteNameInteger(StringDecoder2.GetString(1580244995), this.height);
        ator.WriteNameValue(StringDecoder2.GetString(1580246129), StringDecoder2.GetString(1580245189));
        ator.WriteNameInteger(StringDecoder2.GetString(1580290704), 8);
    }

    /// <inheritdoc />
    internal override StreamFilter5 __n97afab6799fe072bdff526a8()
    {
        // Only the None and Center modes get this deflate setup, and its memory level is tied to
        // the width. Every other mode falls back to the base class's filter.
        var mode = CompatibilityFlags.cbvg().ejcr();
        if (mode == AlignmentKind5.None || mode == AlignmentKind5.Center)
        {
            var format = new DeflateCompressionFormat();
            format.SetBlockSize(8);
            format.SetMemoryLevel(this.width);
            format.SetWindowBits(1);
            format.SetRawStrategy(true);
            return format;
        }

        return base.__n97afab6799fe072bdff526a8();
    }
}
