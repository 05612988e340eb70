using System;

/// <summary>
/// Stream with a push-back buffer that fills from its end toward index 0. When bufferPosition
/// equals buffer.Length the buffer is empty and reads go to the base stream.
/// </summary>
internal class BufferedSource2 : StreamBase
{
    protected internal byte[] buffer;
    protected internal int bufferPosition;
    protected int endPosition;

    public BufferedSource2(StreamBase source, int size) : base(source)
    {
        bool flag = size <= 0;
        if (flag)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581234200));
        }
        buffer = new byte[size];
        // Starts empty, with nothing pushed back.
        bufferPosition = size;
    }

    /// <summary>
    /// Limited form: a one-byte push-back buffer. ReadBufferedByte returns -1 once the base
    /// Position is past end.
    /// </summary>
    public BufferedSource2(StreamBase source, int end, bool limited) : this(source, 1)
    {
        endPosition = end;
    }

    public virtual int ReadBufferedByte()
    {
        // end is inclusive. Reading stops only when Position is strictly greater.
        bool flag = base.Position > endPosition;
        int result;
        if (flag)
        {
            result = -1;
        }
        else
        {
            EnsureOpen();
            bool flag2 = bufferPosition < buffer.Length;
            if (flag2)
            {
                result = (int)buffer[bufferPosition++] & 255;
            }
            else
            {
                result = base.ReadByte();
            }
        }
        return result;
    }

    public override int ReadByte()
    {
        return ReadBufferedByte();
    }

    public override int Read(byte[] target, int offset, int count)
    {
        EnsureOpen();
        bool flag = target == null;
        if (flag)
        {
            throw new NullReferenceException();
        }
        bool flag2 = offset < 0 || count < 0 || count > target.Length - offset;
        if (flag2)
        {
            throw new IndexOutOfRangeException();
        }
        bool flag3 = count == 0;
        int result;
        if (flag3)
        {
            result = 0;
        }
        else
        {
            int num = buffer.Length - bufferPosition;
            bool flag4 = num > 0;
            if (flag4)
            {
                bool flag5 = count < num;
                if (flag5)
                {
                    num = count;
                }
                Array.Copy(buffer, bufferPosition, target, offset, num);
                bufferPosition += num;
                offset += num;
                count -= num;
            }
            bool flag6 = count > 0;
            if (flag6)
            {
                int num2 = base.Read(target, offset, count);
                bool flag7 = num2 == -1;
                if (flag7)
                {
                    // If the base stream returns -1, the result is -1 only when no buffered bytes
                    // were copied. Otherwise it is the buffered count.
                    result = ((num == 0) ? -1 : num);
                }
                else
                {
                    result = num + num2;
                }
            }
            else
            {
                result = num;
            }
        }
        return result;
    }

    public virtual void PushByte(int value)
    {
        EnsureOpen();
        // No room is left in front of the buffer. Example: size 1 allows a single PushByte until
        // that byte is read again.
        bool flag = bufferPosition == 0;
        if (flag)
        {
            throw new System.IO.IOException(StringDecoder2.GetString(1581234216));
        }
        buffer[--bufferPosition] = (byte)value;
    }

    public virtual void PushBackRange(byte[] source, int offset, int count)
    {
        EnsureOpen();
        bool flag = count > bufferPosition;
        if (flag)
        {
            throw new System.IO.IOException(StringDecoder2.GetString(1581234216));
        }
        // The range keeps its order: source[offset] becomes the next byte read.
        bufferPosition -= count;
        Array.Copy(source, offset, buffer, bufferPosition, count);
    }

    public virtual void PushBackArray(byte[] source)
    {
        this.PushBackRange(source, 0, source.Length);
    }

    public override int Skip(int count)
    {
        EnsureOpen();
        bool flag = count <= 0;
        int result;
        if (flag)
        {
            result = 0;
        }
        else
        {
            // Pushed-back bytes are skipped first, then the base stream is asked to skip the rest.
            int num = buffer.Length - bufferPosition;
            bool flag2 = num > 0;
            if (flag2)
            {
                bool flag3 = count < num;
                if (flag3)
                {
                    num = count;
                }
                bufferPosition += num;
                count -= num;
            }
            bool flag4 = count > 0;
            if (flag4)
            {
                num += base.Skip(count);
            }
            result = num;
        }
        return result;
    }
}
