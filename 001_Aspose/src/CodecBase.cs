/// <summary>
/// Adds nothing to FixedLengthBlob; both constructors pass their arguments straight through to it.
/// </summary>
internal sealed class CodecBase : FixedLengthBlob
{
	public CodecBase(int length, BlockSource source)
		: base(length, source)
	{
	}

	public CodecBase(int length, byte[] data)
		: base(length, data)
	{
	}
}
