/*
 * A disposable byte reader with position and length, byte read and peek, skip, integer reads, and
 * string slices by offset and length.
 */
using System;

internal interface IStreamReader2 : IDisposable, IStreamSource
{
    int GetPosition();
    int GetLength();
    int ReadByte();
    int PeekByte();
    void Skip();
    int ReadInt();
    int ReadInt(int length);
    string ReadString(int offset, int length);
}
