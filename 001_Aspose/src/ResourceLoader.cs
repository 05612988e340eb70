/*
 * Fills a fixed-size buffer in pieces while tracking the offset; ReadFrom and Append return true
 * once it is exactly full. ReadFrom may take fewer bytes than asked, and an Append past capacity
 * makes Array.Copy throw.
 */
using System;
using System.IO;

internal sealed class ResourceLoader
{
    private readonly byte[] buffer;

    private int offset;

    public ResourceLoader(int length)
    {
        buffer = new byte[length];
        offset = 0;
    }

    public byte[] GetBuffer()
    {
        return buffer;
    }

    public bool IsFull()
    {
        return offset == buffer.Length;
    }

    public bool ReadFrom(int length, BinaryReader br)
    {
        int read = br.Read(buffer, offset, length);
        offset += read;
        return offset == buffer.Length;
    }

    public bool Append(byte[] data)
    {
        int num = data.Length;
        Array.Copy(data, 0, buffer, offset, data.Length);
        offset += num;
        return offset == buffer.Length;
    }
}
