/// <summary>
/// Declares TryEncode for single bytes and chars and for counted buffers of each, plus TryDecode,
/// an encoded-length query and an array Transform.
/// </summary>
internal interface IByteEncoder
{
	bool TryEncode(byte value);

	bool TryEncode(byte[] buffer, int count);

	bool TryEncode(char value);

	bool TryEncode(char[] buffer, int count);

	bool TryDecode(byte[] buffer, int count);

	int GetEncodedLength();

	void Transform(byte[] input, byte[] output);
}
