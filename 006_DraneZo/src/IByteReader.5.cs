/// <summary>
/// Declares byte and char writes and buffer reads that return bool, a position query and a
/// src-to-dst transform.
/// </summary>
internal interface IByteReader
{
	bool Write(byte b);

	bool Write(byte[] buf, int offset);

	bool Write(char c);

	bool Write(char[] ch, int offset);

	bool Read(byte[] start, int offset);

	int GetPosition();

	void Transform(byte[] src, byte[] dst);
}
