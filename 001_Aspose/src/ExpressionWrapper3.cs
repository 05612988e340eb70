/// <summary>
/// Reads from a ChunkSource: Inner returns its next object, and Open wraps its constructed octets
/// through ArraySequence.upx.
/// </summary>
internal sealed class ExpressionWrapper3 : AlgorithmInfo, IStreamBase
{
	private readonly ChunkSource source;

	internal ExpressionWrapper3(ChunkSource source)
	{
		this.source = source;
	}

	public IStreamBase Inner()
	{
		return source.ReadObject();
	}

	public BinaryObject Open()
	{
		return ArraySequence.upx(source.ReadConstructedOctets());
	}
}
