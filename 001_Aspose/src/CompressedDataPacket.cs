/// <summary>
/// Wraps a block keyed as BlockKey.CompressedData and reads its payload from the source at
/// construction; the one-argument constructor passes isSingle as false.
/// </summary>
internal sealed class CompressedDataPacket : ContextWrapper
{
	private readonly CompressedPayload payload;

	internal CompressedDataPacket(BlockSource source)
		: this(source, isSingle: false)
	{
	}
	internal CompressedDataPacket(BlockSource source, bool isSingle)
		: base(source, BlockKey.CompressedData, isSingle)
	{
		payload = (CompressedPayload)source.ReadObject();
	}
	public CompressedPayload GetPayload()
	{
		return payload;
	}
}
