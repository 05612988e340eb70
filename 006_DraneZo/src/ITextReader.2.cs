/*
 * Random-access reader that peeks and reads characters, bytes, lines, fixed-length strings and
 * tokens. It can skip whitespace, lines or up to a marker, and exposes its position, base stream
 * and document state.
 */
using System.IO;

internal interface ITextReader : System.IDisposable, IRandomAccessStream
{
    char PeekChar();
    int ReadChars(char[] buffer, int index, int count);
    int ReadBytes(byte[] buffer, int offset, int count);
    byte ReadByte();
    /// <summary>
    /// The three ReadUntil overloads differ only in how line ends and separators are given: as one
    /// string each, as arrays of strings, or as single chars.
    /// </summary>
    string ReadUntil(string newLineString, string seperator, bool withSeperator);
    string ReadUntil(string[] newLineStrings, string[] seperators, bool withSeperator);
    string ReadUntil(char newLineChar, char seperator, bool withSeperator);
    string ReadLine();
    string ReadString(int count);
    byte[] ReadBytesPadded(int count);
    char ReadCharOrEnd();
    byte ReadByteOrEnd();
    bool SkipUntil(string stopFlag, bool searchBackward);
    void SkipWhitespace();
    void SkipLine();
    void Rewind();
    void Close();
    Stream BaseStream();
    PdfObject GetBaseReader();
    string ReadToken(out bool isManyLine);
    long GetPosition2();
    void SetPosition(long position);
    IDocumentState2 GetState();
    void SetState(IDocumentState2 state);
}
