/// <summary>
/// Codec contract that takes a direction flag and ICipherParams through Apply, reports block and
/// output sizes, and offers byte-array methods that either return new arrays or write into a
/// caller's output buffer at an offset and return an int count, alongside Finish, Compare and
/// Reset.
/// </summary>
internal interface ICodec
{
	string ReadString();

	void Apply(bool forEncryption, ICipherParams parameters);

	int GetBlockSize();

	int ReadInt(int index);

	int GetOutputSize(int inputLength);

	byte[] Encode(byte[] input);

	byte[] Decode(byte[] input, int offset, int length);

	int Transform(byte[] input, byte[] output, int outputOffset);

	int TransformRange(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);

	byte[] Finish();

	byte[] EncodeBlock(byte[] input);

	byte[] DecodeBlock(byte[] input, int offset, int length);

	int ReadBytes(byte[] buffer, int offset);

	int Compare(byte[] first, byte[] second, int length);

	int TransformChunk(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);

	void Reset();
}
