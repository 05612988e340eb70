/*
 * Adds character and byte reading to IPositionalStream. It can peek and read single values, read
 * in bulk into buffers, read fixed-length segments, read until a found flag is set, and test
 * whether text lies ahead. Skip methods pass over whitespace, a line or a comment. The character
 * index and encoding can both be read and set. The Replace methods return strings with characters
 * or substrings swapped, optionally ignoring case.
 */
using System;
using System.IO;

internal interface ITextStreamReader : IDisposable, IPositionalStream
{
    char PeekChar();
    int ReadChars(char[] buffer, int index, int count);
    int ReadBytes(byte[] buffer, int offset, int count);
    byte ReadByte();
    string Replace(string oldValue, string newValue, bool ignoreCase);
    string ReplaceAll(string[] oldValues, string[] newValues, bool ignoreCase);
    string ReplaceChar(char oldChar, char newChar, bool ignoreCase);
    string ReplaceDefault();
    string ReadSegment(int length);
    byte[] ReadByteSegment(int length);
    char ReadCharacter();
    byte PeekByte();
    bool MatchesAhead(string text);
    void SkipWhitespace();
    void SkipLine();
    void SkipComment();
    void Rewind();
    Stream GetBaseStream();
    IDocumentNode3 GetCursor();
    string ReadUntil(out bool found);
    long GetCharIndex();
    void SetCharIndex(long index);
    IRecordWithList GetEncoding();
    void SetEncoding(IRecordWithList encoding);
}
