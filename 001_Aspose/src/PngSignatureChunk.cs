/// <summary>
/// Holds a fixed three-byte marker: construction passes it to source.bxqw, and WriteContent writes
/// it under BlockKey.Marker together with bmcv().
/// </summary>
internal sealed class PngSignatureChunk
	: BinaryWritable
{
    private readonly byte[] HeaderMagic = { (byte)80, (byte)71, (byte)80 };
	public PngSignatureChunk(BlockSource source)
		: this(source, false)
	{
	}

    public PngSignatureChunk(BlockSource source, bool isInline)
		: base(
		BlockKey.Marker,
		isInline)
	{  
		source.bxqw(HeaderMagic);
	}

	public override void WriteContent(EncodingWriter stream)
	{
        stream.bbjf(bmcv(), BlockKey.Marker, HeaderMagic);
	}
}
