/*
 * A char and byte reader over a Stream. It supports peeking and reads of fixed lengths. ReadLine
 * reports end of stream through an out flag. It also covers string and char replacement with an
 * ignoreCase option, StringBuilder access, reading and setting a long offset, and Skip, Rewind2,
 * Reset and Commit. It is disposable.
 */
using System;
using System.IO;
using System.Text;

internal interface ITextStream : IDisposable, IStreamReader
{
	char ReadChar();
	
	int ReadChars(char[] buffer, int offset, int count);

	int ReadBytes(byte[] buffer, int offset, int count);

	byte ReadByte();

	string Replace(string oldValue, string newValue, bool ignoreCase);

	string Replace(string[] oldValues, string[] newValues, bool ignoreCase);

	string Replace(char oldChar, char newChar, bool ignoreCase);

	StringBuilder GetBuilder();

	StringBuilder GetBuilderCopy();

	string ReadString(int length);

	byte[] ReadBuffer(int length);

	char PeekChar();

    byte PeekByte();

    bool Matches(string text);

	void Skip();

	void Rewind2();

	void Reset();

	void Commit();

	Stream GetStream();

	PdfObject GetHost();

	string ReadLine(out bool endOfStream);

	long GetOffset();

	void SetOffset(long offset);

    IDocumentInfo GetEncoder();

    void SetEncoder(IDocumentInfo encoder);
}
