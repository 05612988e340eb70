/*
 * Holds the shared state of one compression or decompression pass and hands it to a DeflateEngine
 * or InflateEngine. That state is the input and output buffers with their positions and remaining
 * counts, running totals, a checksum and a message. A caller first runs an InitDeflate or
 * InitInflate overload, which creates the engine, then calls Flush or InflateSome, then EndDeflate
 * or EndInflate, which drops the engine. Every engine call other than init returns -2 when the
 * matching engine is absent. DrainOutput and ReadInput move bytes between these buffers and the
 * inflater's pending buffer or a supplied array.
 */
using System;

internal sealed class CompressionStream
{
    /// <summary>
    /// The Index fields mark the current position in each array, and the avail fields count the
    /// bytes left to read or the space left to write. Each transfer advances an index and lowers
    /// its matching count by the same amount.
    /// </summary>
    public byte[] nextIn, nextOut;
    public int nextInIndex, availIn, nextOutIndex, availOut;

    /// <summary>
    /// totalIn and totalOut accumulate across all calls, and adler carries the running checksum of
    /// consumed input.
    /// </summary>
    public long totalIn, totalOut, adler;

    public string message;
    internal InflateEngine inflater;

    internal DeflateEngine deflater;

    internal int dataType;

    internal Adler32Checksum checksum = new Adler32Checksum();

    public int InitDeflate()
    {
        int result = this.InitDeflate(15);
        return result;
    }

    public int InitDeflate(bool noHeader)
    {
        int result = this.InitDeflate(15, noHeader);
        return result;
    }

    public int InitDeflate(int windowBits)
    {
        int result = this.InitDeflate(windowBits, false);
        return result;
    }

    /// <summary>
    /// The window size is passed negated when noHeader is true, so the default of 15 reaches Init
    /// as -15; the sign is the only way the header choice is passed on.
    /// </summary>
    public int InitDeflate(int windowBits, bool noHeader)
    {
        this.deflater = new DeflateEngine();
        int status = this.deflater.Init(this, noHeader ? (-windowBits) : windowBits);
        int result;
        result = status;
        return result;
    }

    public int Flush(int mode)
    {
        bool flag = this.deflater == null;
        int result;
        if (flag)
        {
            // Without an initialized deflater, including after EndDeflate, -2 is returned and no
            // buffer is touched.
            result = -2;
        }
        else
        {
            int status = this.deflater.Process(this, mode);
            result = status;
        }
        return result;
    }

    public int EndDeflate()
    {
        bool flag = this.deflater == null;
        int result;
        if (flag)
        {
            result = -2;
        }
        else
        {
            int status = this.deflater.End(this);
            // Clearing the engine makes later deflate calls return -2 until an init runs again.
            this.deflater = null;
            result = status;
        }
        return result;
    }

    public int SyncDeflate()
    {
        bool flag = this.deflater == null;
        int result;
        if (flag)
        {
            result = -2;
        }
        else
        {
            int status = this.deflater.Sync(this);
            result = status;
        }
        return result;
    }

    public int SetDictionary(byte[] dictionary, int length)
    {
        bool flag = this.deflater == null;
        int result;
        if (flag)
        {
            result = -2;
        }
        else
        {
            int status = this.deflater.SetDictionary(this, dictionary, length);
            result = status;
        }
        return result;
    }

    public int InitInflate(int level)
    {
        int result = this.InitInflate(level, 15);
        return result;
    }

    public int InitInflate(int level, bool noHeader)
    {
        int result = this.InitInflate(level, 15, noHeader);
        return result;
    }

    public int InitInflate(int level, int windowBits)
    {
        int result = this.InitInflate(level, windowBits, false);
        return result;
    }

    public int InitInflate(int level, int windowBits, bool noHeader)
    {
        this.inflater = new InflateEngine();
        // As with deflate, noHeader reaches the engine only as a negated window size.
        int status = this.inflater.Init(this, level, noHeader ? (-windowBits) : windowBits);
        int result;
        result = status;
        return result;
    }

    public int InflateSome(int mode)
    {
        bool flag = this.inflater == null;
        int result;
        if (flag)
        {
            result = -2;
        }
        else
        {
            int status = this.inflater.Process(this, mode);
            result = status;
        }
        return result;
    }

    public int EndInflate()
    {
        bool flag = this.inflater == null;
        int result;
        if (flag)
        {
            result = -2;
        }
        else
        {
            int status = this.inflater.End();
            // Dropping the inflater also makes DrainOutput and ReadInput unusable, because both
            // read fields from it.
            this.inflater = null;
            result = status;
        }
        return result;
    }

    public int SyncInflate(int level, int strategy)
    {
        bool flag = this.inflater == null;
        int result;
        if (flag)
        {
            result = -2;
        }
        else
        {
            int status = this.inflater.Sync(this, level, strategy);
            result = status;
        }
        return result;
    }

    public int SetInflateDictionary(byte[] dictionary, int length)
    {
        bool flag = this.inflater == null;
        int result;
        if (flag)
        {
            result = -2;
        }
        else
        {
            int status = this.inflater.SetDictionary(this, dictionary, length);
            result = status;
        }
        return result;
    }

    internal void DrainOutput()
    {
        // Copies as much pending output as fits in availOut. Example: 100 pending bytes and
        // availOut 40 copy 40 bytes, leaving 60 pending at an offset advanced by 40 for the next
        // call.
        int num = this.inflater.pendingCount;
        bool flag = num > this.availOut;
        if (flag)
        {
            num = this.availOut;
        }
        bool flag2 = num == 0;
        if (!flag2)
        {
            Buffer.BlockCopy(this.inflater.pendingBuffer, this.inflater.pendingOffset, this.nextOut, this.nextOutIndex, num);
            this.nextOutIndex += num;
            this.inflater.pendingOffset += num;
            this.totalOut += (long)num;
            this.availOut -= num;
            this.inflater.pendingCount -= num;
            bool flag4 = this.inflater.pendingCount == 0;
            if (flag4)
            {
                // Once everything pending has been drained, the offset restarts at 0 so new
                // pending data fills the buffer from its start.
                this.inflater.pendingOffset = 0;
            }
        }
    }

    internal int ReadInput(byte[] buffer, int offset, int size)
    {
        int num = (int)this.availIn;
        bool flag = num > size;
        if (flag)
        {
            num = size;
        }
        bool flag2 = num == 0;
        int result;
        if (flag2)
        {
            // No state changes when no input is left or size is 0.
            result = 0;
        }
        else
        {
            this.availIn -= num;
            // The checksum is updated only when the inflater's noHeader field is 0. It runs before
            // the copy, over the same range of nextIn that is about to be consumed.
            bool flag3 = this.inflater.noHeader == 0;
            if (flag3)
            {
                this.adler = this.checksum.UpdateAdler(this.adler, this.nextIn, this.nextInIndex, num);
            }
            Buffer.BlockCopy(this.nextIn, this.nextInIndex, buffer, offset, num);
            this.nextInIndex += num;
            this.totalIn += (long)num;
            result = num;
        }
        return result;
    }

    /// <summary>
    /// Only buffer, message and checksum references are dropped here; the engines are not cleared.
    /// </summary>
    public void Release()
    {
        this.nextIn = null;
        this.nextOut = null;
        this.message = null;
        this.checksum = null;
    }
}
