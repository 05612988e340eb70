/*
 * Wraps a stream and optionally passes bytes through one ICompressionEngine on reads and another
 * on writes. A missing engine lets that direction go straight to the inner stream. Reads pull
 * blocks from the inner stream through the read engine into a buffer that Read and ReadByte drain.
 * Writes transform each call's bytes at once. Disposing writes the engine's final output and then
 * disposes the inner stream, so this stream owns it. Seeking, Length and Position are not
 * supported.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal sealed class TransformStream : Stream
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    readonly Stream inner;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    readonly ICompressionEngine readTransform;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    readonly ICompressionEngine writeTransform;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    byte[] buffer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int bufferPos;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    bool endOfInput;

    public TransformStream(Stream c, ICompressionEngine e, ICompressionEngine g)
    {
        inner = c;
        if (e != null)
        {
            readTransform = e;
            buffer = null;
        }
        if (g != null)
        {
            writeTransform = g;
        }
    }
    public Stream GetInnerStream()
    {
        return inner;
    }
    public ICompressionEngine GetReadTransform()
    {
        return readTransform;
    }
    public ICompressionEngine GetWriteTransform()
    {
        return writeTransform;
    }
    public override bool CanRead
    {
        get { return inner.CanRead; }
    }
    public override bool CanSeek
    {
        get { return false; }
    }
    public override bool CanWrite
    {
        get { return inner.CanWrite; }
    }
    /// <summary>
    /// The copy reads from this stream when a read engine is set, so it sees transformed bytes.
    /// </summary>
    public override Task CopyToAsync(Stream destination, int bufferSize, CancellationToken cancellationToken)
    { return StreamUtil.axgd(GetReadSource(), destination, bufferSize, cancellationToken); }
    public override void Flush()
    {
        inner.Flush();
    }
    public override long Length
    {
        get { throw new NotSupportedException(); }
    }
    public override long Position
    {
        get { throw new NotSupportedException(); }
        set { throw new NotSupportedException(); }
    }
    public override int Read(byte[] c, int e, int g)
    {
        if (readTransform == null)
        {
            return inner.Read(c, e, g);
        }

        StreamUtil.axgd(c, e, g);

        int h = 0;
        // Copying continues until g bytes are delivered or no block comes, so a short count means
        // input ended. Asking for 300 bytes with 256-byte blocks copies 256, refills, then copies
        // 44.
        while (h < g)
        {
            if ((buffer == null || bufferPos >= buffer.Length) && !FillBuffer())
            {
                break;
            }

            int chunk = Math.Min(g - h, buffer.Length - bufferPos);

            Array.Copy(buffer, bufferPos, c, e + h, chunk);

            bufferPos += chunk;
            h += chunk;
        }

        return h;
    }
    public override int ReadByte()
    {
        if (readTransform == null)
        {
            return inner.ReadByte();
        }
        if (buffer == null || bufferPos >= buffer.Length)
        {
            if (!FillBuffer())
            {
                return -1;
            }
        }
        return buffer[bufferPos++];
    }
    public override long Seek(long c, SeekOrigin e)
    {
        throw new NotSupportedException();
    }
    public override void SetLength(long c)
    {
        throw new NotSupportedException();
    }
    public override void Write(byte[] c, int e, int g)
    {
        if (writeTransform == null)
        {
            inner.Write(c, e, g);
            return;
        }

        StreamUtil.axgd(c, e, g);
        if (g > 0)
        {
            // Skip(g) gives the output size for g input bytes, and Apply returns how many bytes
            // were produced; 0 writes nothing.
            byte[] output = new byte[writeTransform.Skip(g)];

            int h = writeTransform.Apply(c, e, g, output, 0);

            if (h > 0)
            {
                try
                {
                    inner.Write(output, 0, h);
                }
                finally
                {
                    // The output buffer is cleared even if the inner write throws.
                    Array.Clear(output, 0, output.Length);
                }
            }
        }
    }
    public override Task WriteAsync(byte[] c, int e, int g, CancellationToken i)
    {
        if (writeTransform == null)
        {
            return inner.WriteAsync(c, e, g, i);
        }

        StreamUtil.axgd(c, e, g);
        if (g > 0)
        {
            // Cancellation is checked only when there are bytes to transform.
            if (i.IsCancellationRequested)
            {
                return Task.FromCanceled(i);
            }
            byte[] output = new byte[writeTransform.Skip(g)];
            int h = writeTransform.Apply(c, e, g, output, 0);
            if (h > 0)
            {
                return StreamUtil.axgd(inner.WriteAsync(output, 0, h, i), output);
            }
        }
        return Task.CompletedTask;
    }
    public override void WriteByte(byte c)
    {
        if (writeTransform == null)
        {
            inner.WriteByte(c);
            return;
        }
        byte[] output = writeTransform.Apply(c);
        if (output != null)
        {
            try
            {
                inner.Write(output, 0, output.Length);
            }
            finally
            {
                Array.Clear(output, 0, output.Length);
            }
        }
    }
    protected override void Dispose(bool c)
    {
        if (c)
        {
            if (writeTransform != null)
            {
                // Apply(0) sizes the remaining output, and Apply(tail, 0) fills it. That output
                // must reach the inner stream before it is disposed.
                byte[] tail = new byte[writeTransform.Apply(0)];
                int e = writeTransform.Apply(tail, 0);
                inner.Write(tail, 0, e);
                Array.Clear(tail, 0, tail.Length);
            }
            inner.Dispose();
        }
        base.Dispose(c);
    }
    bool FillBuffer()
    {
        // endOfInput stays set, so every later call returns false without touching the inner
        // stream.
        if (endOfInput)
        {
            return false;
        }
        bufferPos = 0;
        // Blocks whose transform yields nothing are skipped until data arrives or input ends.
        do
        {
            buffer = ReadBlock();
        }
        while (!endOfInput && buffer == null);
        return buffer != null;
    }
    byte[] ReadBlock()
    {
        byte[] result;
        int blockSize = readTransform.Position();
        // Position() gives the block size, with 0 meaning 256. The loop below fills the whole
        // block unless a read returns less than 1.
        byte[] array = new byte[(blockSize == 0) ? 256 : blockSize];
        int num = 0;
        do
        {
            int num2 = inner.Read(array, num, array.Length - num);
            if (num2 < 1)
            {
                endOfInput = true;
                break;
            }
            num += num2;
        }
        while (num < array.Length);
        // Full blocks go through Apply, and the last block, which may be partial, goes through
        // Step with its real length. An empty result becomes null, so FillBuffer treats it as no
        // data.
        byte[] array2 = endOfInput ? readTransform.Step(array, 0, num) : readTransform.Apply(array);
        if (array2 != null && array2.Length == 0)
        {
            array2 = null;
        }
        result = array2;
        return result;
    }
    Stream GetReadSource()
    {
        if (readTransform != null)
        {
            return this;
        }
        return inner;
    }
}
