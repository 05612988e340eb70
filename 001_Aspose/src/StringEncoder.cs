/// <summary>
/// Passes both constructors to NamedRangeSource. EncodeText builds an iko encoder, calls acpb once
/// with inherited asoy, asoz and aspa, then returns acpb's encoding of the text with
/// gel.bbmd(text).
/// </summary>
internal sealed class StringEncoder : NamedRangeSource
{
	public StringEncoder(char[] name, byte[] data, int length) : base(name, data, length)
	{
	}

	public StringEncoder(char[] name, FunctionWrapper function) : base(name, function)
	{
	}

	internal override ByteBuffer9 EncodeText(string text)
	{
		iko encoder = new iko();
		encoder.acpb(gwq.bfeo(asoy), asoz, aspa);
		return encoder.acpb(text, gel.bbmd(text));
	}
}
