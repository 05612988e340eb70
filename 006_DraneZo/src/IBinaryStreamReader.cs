/*
 * Extends the positioned stream contract with character- and byte-level reading. It can peek, take
 * single items or fixed-length runs, skip whitespace, spaces, lines and comments, pull delimited
 * blocks by string, string-array or char markers, and read whole objects. Because it is also
 * disposable, holders can release it through Dispose as well as through Close.
 */
using System;
using System.Text;
using System.IO;

internal interface IBinaryStreamReader : IDisposable, IBinaryStream {
    char PeekChar();
    int ReadChars(char[] buffer, int offset, int count);
    int Read(byte[] buffer, int offset, int count);
    byte PeekByte();
    string ReadBlock(string startMarker, string endMarker, bool discard);
    string ReadBlock(string[] startMarkers, string[] endMarkers, bool discard);
    string ReadBlock(char startMarker, char endMarker, bool discard);
    string ReadBlock();
    StringBuilder GetBuffer();
    string Take(int length);
    byte[] ReadBytes(int length);
    char Take();
    byte ReadByte();
    bool StartsWith(string text);
    void SkipWhitespace();
    void SkipLine();
    void SkipSpaces();
    void SkipComment();
    Stream GetStream();
    IPdfObject ReadObject();
    string ReadLine(out bool isEOF);
    long GetOffset();
    void SetOffset(long value);
}
