/*
 * Disposable reader over a stream that reads chars, bytes, blocks, chunks and lines, and can peek,
 * skip and move to a position. It also offers text replacement helpers and a swappable chunk
 * source.
 */
using System;
using System.IO;

internal interface IStreamReader : System.IDisposable, IStreamAccess
{
    char ReadChar();
    int ReadBlock(char[] buffer, int index, int count);
    int ReadBlock(byte[] buffer, int index, int count);
    byte ReadByte();
    string ReplaceText(string oldValue, string newValue, bool flag);
    string ReplaceText(string[] oldValues, string[] newValues, bool flag);
    string ReplaceText(char oldChar, char newChar, bool flag);
    string ReplaceText();
    string ReadChunk(int length);
    byte[] ReadBytes(int count);
    char ReadChunk();
    byte PeekByte();
    bool IsMatch(string text, bool flag);
    void Skip();
    void Reset();
    void Discard();
    void Flush2();
    System.IO.Stream GetStream2();
    PdfObject GetSource();
    /// <summary>
    /// Reports the end of the stream through the out flag alongside the returned line.
    /// </summary>
    string ReadLine(out bool endOfStream);
    long GetPosition2();
    void SetPosition(long position);
    IChunkSource GetReader();
    void SetReader(IChunkSource reader);
}
