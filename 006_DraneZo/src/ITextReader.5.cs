/*
 * Disposable random-access reader for parsing: reads and peeks characters and bytes, reads
 * strings, chunks and lines while signalling end of stream, skips whitespace and comments, tests a
 * prefix, replaces text, and gets or sets position and a ContentFilter mark.
 */
using System;
using System.Text;

internal interface ITextReader : IDisposable, IRandomAccessStream
{
	char ReadChar();

	int Read(char[] buffer, int offset, int count);

	int ReadBuffer(byte[] buffer, int offset, int count);

	byte ReadByte();

	string Replace(string oldValue, string newValue, bool ignoreCase);

	string Replace(string[] oldValues, string[] newValues, bool ignoreCase);

	string Replace(char oldChar, char newChar, bool ignoreCase);

	StringBuilder GetBuilder();

	StringBuilder GetStringBuilder();

	string ReadString(int length);

	byte[] ReadChunk(int length);

	char PeekChar();

	byte PeekByte();

	bool StartsWith(string value);

	void Skip();

	void Advance();

	void SkipWhitespace();

	void SkipComment();

	System.IO.Stream GetStream();

	IPdfObject GetSource();

	string ReadLine(out bool endOfStream);

	long GetPosition2();

	void SetPosition(long position);

	ContentFilter GetMark();

	void SetMark(ContentFilter mark);
}
