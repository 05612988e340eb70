/*
 * Disposable stream reader for characters and bytes with block reads, delimited tokens,
 * fixed-length reads, peeking, token matching, line reads that report end of stream, and a
 * settable position and encoding table.
 */
#pragma warning disable 1591
internal interface ITextStreamReader : System.IDisposable, IStreamAccess
{
	char ReadChar();
	int ReadChars(char[] buffer, int offset, int count);
	int ReadBytes(byte[] buffer, int offset, int count);
	byte ReadByte();
	/// <summary>
	/// ReadToken takes start and end delimiters as strings, string arrays or chars, each with an
	/// include flag.
	/// </summary>
	string ReadToken(string start, string end, bool include);
	string ReadToken(string[] starts, string[] ends, bool include);
	string ReadToken(char start, char end, bool include);
	string ReadToken();
	string ReadString(int length);
	byte[] ReadByteArray(int length);
	char ReadCharacter();
	byte PeekByte();
	bool ConsumeToken(string token, bool ignoreCase);
	void Reset();
	void Flush2();
	void Release();
	void Compact();
	System.IO.Stream GetBaseStream();
	IDocumentObject GetOwner();
	string ReadLineChecked(out bool endOfStream);
	long GetPosition2();
	void SetPosition2(long position);
	IXrefTable GetEncoding();
	void SetEncoding(IXrefTable encoding);
}
