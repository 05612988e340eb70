/*
 * Wraps a stream so that bytes pass through a cipher in one direction. In IN mode, Read takes
 * bytes from the base stream and returns them decrypted. In OUT mode, Write encrypts bytes and
 * forwards them. The mode sets CanRead and CanWrite, and calling the other direction throws.
 * Seeking, Length and Position all throw, and Flush does nothing, so the base stream is never
 * flushed through this wrapper.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class TransformingStream : Stream
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private StreamCipher2 cipher;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Stream baseStream;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private StreamMode mode;

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (mode == StreamMode.OUT)
        {
            throw new NotImplementedException();
        }

        // Each call fills a new buffer of count bytes. Only the num bytes actually read are
        // decrypted and copied, so a short read returns fewer bytes and the end of the stream
        // returns 0.
        byte[] array = new byte[count];
        int num = baseStream.Read(array, 0, count);
        byte[] array2 = cipher.Decrypt(array, num);
        for (int j = 0; j < num; j++)
        {
            buffer[offset + j] = array2[j];
        }

        return num;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (mode == StreamMode.IN)
        {
            throw new NotImplementedException();
        }

        // Zero-length writes return before the cipher or the base stream is touched.
        if (count == 0)
        {
            return;
        }

        byte[] array;
        // With offset 0 the caller's array is used directly and may be longer than count, so count
        // tells Encrypt how many bytes to process. Every byte Encrypt returns is then written.
        if (offset != 0)
        {
            array = new byte[count];
            for (int j = 0; j < count; j++)
            {
                array[j] = buffer[offset + j];
            }
        }
        else
        {
            array = buffer;
        }

        byte[] array2 = cipher.Encrypt(array, count);
        baseStream.Write(array2, 0, array2.Length);
    }

    public override bool CanRead => mode == StreamMode.IN;

    public override bool CanSeek => false;

    public override bool CanWrite => mode == StreamMode.OUT;

    public override void Flush()
    {
    }

    public override long Length => throw new NotImplementedException();

    public override long Position
    {
        get
        {
            throw new NotImplementedException();
        }

        set
        {
            throw new NotImplementedException();
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotImplementedException();
    }

    public override void SetLength(long value)
    {
        throw new NotImplementedException();
    }

    public TransformingStream(Stream stream, StreamCipher2 cipher, StreamMode mode)
    {
        this.cipher = cipher;
        baseStream = stream;
        this.mode = mode;
    }
}
