/// <summary>
/// Wraps block-layout transforms behind a configure-then-call pattern. Configure stores either
/// encryption segments with an optional random source, or a key/IV pair. Process or Verify then
/// builds a layout from that stored object's owner and runs the layout's Transform.
/// </summary>
internal sealed class CipherTransform2 : IBlockProcessor
{
	private EncryptionSegments segments;

	private KeyIvPair keyIvPair;

	private RandomSource3 random;

	public CipherTransform2()
	{
	}

	public void Configure(bool forEncryption, CipherParameters parameters)
	{
		if (forEncryption)
		{
			// A CipherAlgorithm supplies both the segments and a random source, while bare
			// segments leave random null.
			if (parameters is CipherAlgorithm)
			{
				CipherAlgorithm algorithm = parameters as CipherAlgorithm;
				this.segments = (EncryptionSegments)algorithm.GetParameters();
				this.random = algorithm.GetRandom();
			}
			else
			{
				this.segments = (EncryptionSegments)parameters;
				this.random = null;
			}
		}
		else
		{
			this.keyIvPair = (KeyIvPair)parameters;
			this.random = null;
		}
	}

	public byte[] Process(byte[] data)
	{
		// Process relies on segments, which are assigned only when Configure ran with
		// forEncryption true.
		BlockLayout layout = this.segments.GetOwner().CreateLayout(this.random);
		byte[] array = new byte[layout.GetOutputLength()];
		layout.Transform(array, array.Length, data, 0, data.Length, this.segments.Salt, this.segments.EncryptedVerifier, this.segments.VerifierHash, this.segments.KeySize, this.segments.DataPartOne, this.segments.DataPartTwo, true);
		return array;
	}

	public bool Verify(byte[] data, byte[] output)
	{
		// Verify relies on keyIvPair, which is assigned only when Configure ran with forEncryption
		// false.
		BlockLayout layout = this.keyIvPair.GetOwner().CreateLayout(this.random);
		byte[] array = BlockLayout.Transform(this.keyIvPair.KeyBytes, this.keyIvPair.IvBytes);
		return layout.Transform(output, output.Length, data, 0, data.Length, this.keyIvPair.KeyBytes, this.keyIvPair.IvBytes, array);
	}
}
