/*
 * A forward-only stream that runs bytes through a StreamCipher2 between the caller and an inner
 * stream. Read decrypts what the inner stream yields, and Write encrypts before writing. The mode
 * fixed at construction picks the working direction, and the other direction throws
 * NotSupportedException, as do seeking, Length and Position.
 */
using System;
using System.IO;

internal sealed class TransformStream2 : Stream
{
    private StreamCipher2 cipher;

    private Stream inner;

    private StreamMode mode;

    public override bool CanRead => mode == StreamMode.Read;

    public override bool CanSeek => false;

    public override bool CanWrite => mode == StreamMode.Write;

    public override long Length => throw new NotSupportedException();

    public override long Position
    {
        get
        {
            throw new NotSupportedException();
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    public TransformStream2(Stream inner, StreamCipher2 cipher, StreamMode mode)
    {
        this.cipher = cipher;
        this.inner = inner;
        this.mode = mode;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (mode == StreamMode.Write)
        {
            throw new NotSupportedException();
        }
        // Reads up to count bytes into scratch, decrypts only the num actually read, and copies
        // them to buffer at offset. A return of 0 means the inner stream ended.
        byte[] array = new byte[count];
        int num = inner.Read(array, 0, count);
        byte[] array2 = cipher.Decrypt(array, num);
        for (int i = 0; i < num; i++)
        {
            buffer[offset + i] = array2[i];
        }
        return num;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (mode == StreamMode.Read)
        {
            throw new NotSupportedException();
        }
        // A zero-length write skips the cipher and the inner stream entirely.
        if (count == 0)
        {
            return;
        }
        byte[] array2;
        // A non-zero offset is copied out so the cipher sees data from index 0. At offset 0 the
        // caller's buffer is passed directly, with count bounding the data.
        if (offset != 0)
        {
            byte[] array = new byte[count];
            for (int i = 0; i < count; i++)
            {
                array[i] = buffer[offset + i];
            }
            array2 = array;
        }
        else
        {
            array2 = buffer;
        }
        byte[] array3 = cipher.Encrypt(array2, count);
        // Writes the whole encrypted array, whose length may differ from count.
        inner.Write(array3, 0, array3.Length);
    }

    public override void Flush()
    {
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }
}
