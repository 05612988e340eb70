/// <summary>
/// Block processor set up with a flag and a df, which copies blocks between byte arrays at given
/// offsets.
/// </summary>
internal interface IChecksumState
{
	string GetName();

	void Initialize(bool p0, df p1);

	int GetBlockSize();

	bool CanProcessPartial();

	int ProcessBlock(byte[] p0, int p1, byte[] p2, int p3);

	void Reset();
}
