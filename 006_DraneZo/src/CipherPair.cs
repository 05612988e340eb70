/// <summary>
/// Wraps two byte arrays as BlockCipher objects; Transform wraps its input the same way, combines
/// it with both, and returns the resulting bytes.
/// </summary>
internal sealed class CipherPair
{
	internal BlockCipher FirstEngine;

	internal BlockCipher SecondEngine;

	public CipherPair(byte[] first, byte[] second)
	{
		this.FirstEngine = new BlockCipher(first);
		this.SecondEngine = new BlockCipher(second);
	}

	public byte[] Transform(byte[] data)
	{
		BlockCipher input = new BlockCipher(data);
		BlockCipher result = input.birm(this.SecondEngine, this.FirstEngine);
		byte[] output = result.birf();
		// birj runs on both temporaries only after birf has produced the output bytes.
		input.birj();
		result.birj();
		return output;
	}

	public BlockCipher GetFirstEngine()
	{
		return this.FirstEngine;
	}

	public BlockCipher GetSecondEngine()
	{
		return this.SecondEngine;
	}
}
