/// <summary>
/// A byte transformation contract. It transforms and decodes whole arrays or ranges, copies blocks
/// between arrays and returns an int, and reads a byte at an index. It also reports length, offsets
/// and sizes, exposes its buffer, and flushes.
/// </summary>
internal interface ITransformer2
{
	string GetDescription();

	void SetHandler(bool p0, EncodingState p1);

	int GetLength();

	int GetOffset(int p0);

	int GetSizeOf(int p0);

	byte[] Transform(byte[] p0);

	byte[] TransformRange(byte[] p0, int p1, int p2);

	int CopyBlock(byte[] p0, byte[] p1, int p2);

	int CopyBlockRange(byte[] p0, int p1, int p2, byte[] p3, int p4);

	byte[] GetBuffer();

	byte[] Decode(byte[] p0);

	byte[] DecodeRange(byte[] p0, int p1, int p2);

	int ReadByteAt(byte[] p0, int p1);

	int CopyBlockTo(byte[] p0, byte[] p1, int p2);

	int CopyBlockRangeTo(byte[] p0, int p1, int p2, byte[] p3, int p4);

	void Flush();
}
