/*
 * Wraps another stream and XORs every byte read or written with a mask built from a seeded key and
 * the byte's absolute position. Because XOR undoes itself, the same transform both encodes and
 * decodes. Seeking, flushing, the length and the capability flags forward to the wrapped stream.
 */
using System;
using System.Diagnostics;
using System.IO;
using Aspose.Diagram;

internal sealed class XorEncryptedStream : StreamBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int key;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly Stream baseStream;

    public XorEncryptedStream(Stream stream, int seed)
    {
        baseStream = stream;
        // The seed is mixed with a fixed constant once, and the key never changes afterwards.
        key = seed ^ (-559030707);
    }

    public Stream GetBaseStream()
    {
        return baseStream;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanRead()
    {
        return GetBaseStream().CanRead;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanSeek()
    {
        return GetBaseStream().CanSeek;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanWrite()
    {
        return GetBaseStream().CanWrite;
    }

    public override void Flush2()
    {
        GetBaseStream().Flush();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override long Length()
    {
        return GetBaseStream().Length;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override long Position()
    {
        return GetBaseStream().Position;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetLength2(long value)
    {
        GetBaseStream().Position = value;
    }

    /// <summary>
    /// Only the low byte of key ^ position survives the cast, so the mask repeats every 256
    /// positions; for a key whose low byte is 0x0F, the byte at position 3 is XORed with 0x0C.
    /// </summary>
    private byte XorByte(byte value, uint position)
    {
        byte mask = (byte) (key ^ (int) position);
        return (byte) (value ^ mask);
    }

    public override void Write2(byte[] buffer, int offset, int count)
    {
        // The mask is keyed to the base stream's position before writing, so Read2 decodes these
        // bytes correctly when the same range is read back later.
        uint position = (uint) (Position());
        // Encodes into a new array, so the caller's buffer is left untouched.
        byte[] encoded = new byte[count];
        for (uint index = 0; index < count; index++)
        {
            encoded[(int) (index)] = XorByte(buffer[index + offset], position + index);
        }

        GetBaseStream().Write(encoded, 0, count);
    }

    public override int Read2(byte[] buffer, int offset, int count)
    {
        uint position = (uint) (Position());
        // Position is captured before reading; only the bytes actually read, from offset up to
        // offset + read, are decoded in place.
        int read = GetBaseStream().Read(buffer, offset, count);
        for (int end = offset + read, index = offset; index < end; index++)
        {
            buffer[index] = XorByte(buffer[index], position++);
        }

        return read;
    }

    public override long Seek2(long offset, int origin)
    {
        SeekOrigin seekOrigin;
        // Maps 0, 1 and 2 to Begin, Current and End; any other origin throws ArgumentException.
        switch (origin)
        {
            case 0:
            {
                seekOrigin = SeekOrigin.Begin;
                break;
            }

            case 1:
            {
                seekOrigin = SeekOrigin.Current;
                break;
            }

            case 2:
            {
                seekOrigin = SeekOrigin.End;
                break;
            }

            default:
            {
                throw new ArgumentException();
            }
        }

        return GetBaseStream().Seek(offset, seekOrigin);
    }

    public override void SetPosition(long value)
    {
        GetBaseStream().SetLength(value);
    }
}
