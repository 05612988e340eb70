/// <summary>
/// Produces a fixed-size output by running the input through a cipher chosen once at construction.
/// Digest allocates GetKeyBytes bytes and passes a value taken from the source; Size reports the
/// chunk length.
/// </summary>
internal sealed class BlockTransformer3 : IDigestProvider
{
	private readonly hbe source;

	private KeyedCipher cipher;

	public BlockTransformer3(hbe source)
	{
		this.source = source;
		Init(this.source.bglg());
	}

	private void Init(CipherVariant variant)
	{
		cipher = variant.GetOptions();
	}

	public byte[] Digest(byte[] input)
	{
		byte[] output = new byte[cipher.GetKeyBytes()];
		cipher.EncryptPayload(output, input, ((fhf)(object)source).awwm());
		return output;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int Size()
	{
		return cipher.GetChunkLength();
	}
}
