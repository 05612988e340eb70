/// <summary>
/// Contract for a block-based codec: a named algorithm, an Initialize step taking a flag and an lw
/// argument, block and range processing into new or caller arrays, finishing calls, decode
/// counterparts and Reset.
/// </summary>
internal interface ICodec {
	string GetAlgorithmName();

	void Initialize(bool p0, lw p1);

	int GetBlockSize();

	int GetOutputSize(int p0);

	int ProcessIntReverse(int p0);

	byte[] ProcessBlock(byte[] p0);

	byte[] ProcessRange(byte[] p0, int p1, int p2);

	int ProcessBlockInto(byte[] p0, byte[] p1, int p2);

	int ProcessRangeInto(byte[] p0, int p1, int p2, byte[] p3, int p4);

	byte[] Finish();

	byte[] FinishWith(byte[] p0);

	byte[] FinishRange(byte[] p0, int p1, int p2);

	int TryReadBlock(byte[] p0, int p1);

	int DecodeBlockInto(byte[] p0, byte[] p1, int p2);

	int DecodeRange(byte[] p0, int p1, int p2, byte[] p3, int p4);

	void Reset();
}
