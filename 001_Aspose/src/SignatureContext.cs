/// <summary>
/// Reset sets block size 48, compact mode and zero flags; GetBlockSize returns 256 only for
/// non-compact 128, otherwise 4096.
/// </summary>
internal sealed class SignatureContext
{
	internal int blockSize;

	internal bool compactMode;

	internal int flags;

	public SignatureContext()
	{
	}

	internal void Reset()
	{
		blockSize = 48;
		compactMode = true;
		flags = 0;
	}

	internal int GetBlockSize()
	{
		if (blockSize == 128 && !compactMode)
		{
			return 256;
		}
		return 4096;
	}
}
