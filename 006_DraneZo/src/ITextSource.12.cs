/*
 * Disposable, stream-backed text source that reads and peeks characters or bytes and reads
 * strings, blocks and lines. It performs string or character replacement controlled by an all
 * flag, and exposes string builders, lock and unlock, and an owner table. ReadLine reports the end
 * of the stream through its out flag. The position is a long, so offsets beyond the int range can
 * be expressed.
 */
using System;
using System.IO;
using System.Text;

internal interface ITextSource : IDisposable, IStreamAccessor
{
    char ReadChar();
    int ReadChars(char[] buffer, int offset, int count);
    int ReadBytes(byte[] buffer, int offset, int count);
    byte ReadByte();
    string Replace(string oldValue, string newValue, bool all);
    string Replace(string[] oldValues, string[] newValues, bool all);
    string Replace(char oldChar, char newChar, bool all);
    StringBuilder GetBuilder();
    StringBuilder CreateBuilder();
    string ReadString(int length);
    byte[] ReadBlock(int length);
    char PeekChar();
    byte PeekByte();
    bool StartsWith(string value);
    void Flush();
    void Rewind();
    void Lock();
    void Unlock();
    Stream GetStream();
    PdfObject GetEntry();
    string ReadLine(out bool endOfStream);
    long GetPosition();
    void SetPosition(long position);
    ILongTable GetOwner();
    void SetOwner(ILongTable owner);
}
