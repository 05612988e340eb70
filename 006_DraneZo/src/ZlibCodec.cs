/*
 * Holds the shared stream fields (buffers, offsets, available counts, totals, checksum and
 * message) used by two engines, DeflateState and RawDeflateState. Each engine is created by its
 * Compress or DeflateRaw overload and driven by the matching flush, parameter and buffer methods.
 * Its End method releases it, and those methods return -2 whenever their engine has not been
 * created. CopyPendingOutput and CopyInput move bytes between the caller's buffers and the raw
 * engine, keeping offsets, counts and totals in step.
 */
using System;

internal sealed class ZlibCodec
{
    public byte[] inputBuffer;

    public int inputOffset;

    public int availableIn;

    public long totalIn;

    public byte[] outputBuffer;

    public int outputOffset;

    public int availableOut;

    public long totalOut;

    public string message;

    internal RawDeflateState rawState;

    internal DeflateState deflateState;

    internal int lastStatus;

    public long checksum;

    internal ChecksumCalculator checksumCalculator = new ChecksumCalculator();

    public int Compress()
    {
        // Overloads without bits use 15.
        return Compress(15);
    }

    public int Compress(bool raw)
    {
        return Compress(15, raw);
    }

    public int Compress(int bits)
    {
        return Compress(bits, false);
    }

    public int Compress(int bits, bool raw)
    {
        // Each call replaces any existing engine with a fresh one.
        deflateState = new DeflateState();
        // Raw mode is signalled by negating bits, so 15 is passed as -15.
        return deflateState.ezdm(this, raw ? -bits : bits);
    }

    public int FlushCompress(int flush)
    {
        if (deflateState == null)
        {
            return -2;
        }

        return deflateState.ezdn(this, flush);
    }

    public int EndCompress()
    {
        if (deflateState == null)
        {
            return -2;
        }

        int result = deflateState.ezdl(this);
        // Clearing the engine makes later calls return -2 until Compress runs again.
        deflateState = null;
        return result;
    }

    public int ResetCompress()
    {
        if (deflateState == null)
        {
            return -2;
        }

        return deflateState.ezdp(this);
    }

    public int CompressInto(byte[] buffer, int length)
    {
        if (deflateState == null)
        {
            return -2;
        }

        return deflateState.ezdo(this, buffer, length);
    }

    public int DeflateRaw(int level)
    {
        return DeflateRaw(level, 15);
    }

    public int DeflateRaw(int level, bool raw)
    {
        return DeflateRaw(level, 15, raw);
    }

    public int DeflateRaw(int level, int bits)
    {
        return DeflateRaw(level, bits, false);
    }

    public int DeflateRaw(int level, int bits, bool raw)
    {
        // Replaces any existing raw engine. The raw flag negates bits the same way as Compress.
        rawState = new RawDeflateState();
        return rawState.dhrl(this, level, raw ? -bits : bits);
    }

    public int FlushRaw(int flush)
    {
        if (rawState == null)
        {
            return -2;
        }

        return rawState.dhrr(this, flush);
    }

    public int EndRaw()
    {
        if (rawState == null)
        {
            return -2;
        }

        int result = rawState.dhro();
        // Clearing the engine makes later calls return -2 until DeflateRaw runs again.
        rawState = null;
        return result;
    }

    public int SetRawParams(int level, int strategy)
    {
        if (rawState == null)
        {
            return -2;
        }

        return rawState.dhrp(this, level, strategy);
    }

    public int ReadRawInto(byte[] buffer, int length)
    {
        if (rawState == null)
        {
            return -2;
        }

        return rawState.dhrq(this, buffer, length);
    }

    internal void CopyPendingOutput()
    {
        // Copies at most what the output can take. With 300 pending and 100 available, 100 bytes
        // move, 200 stay pending, and the read position advances by 100.
        int count = rawState.dhoh;
        if (count > availableOut)
        {
            count = availableOut;
        }

        if (count == 0)
        {
            return;
        }

        Buffer.BlockCopy(rawState.dhoe, rawState.dhog, outputBuffer, outputOffset, count);
        outputOffset += count;
        rawState.dhog += count;
        totalOut += count;
        availableOut -= count;
        rawState.dhoh -= count;
        // Once everything pending has been copied, the read position goes back to 0 so the next
        // pending data starts at the front.
        if (rawState.dhoh == 0)
        {
            rawState.dhog = 0;
        }
    }

    internal int CopyInput(byte[] buffer, int start, int size)
    {
        // Takes the smaller of the available input and size. The checksum covers exactly the bytes
        // copied below.
        int count = availableIn;
        if (count > size)
        {
            count = size;
        }

        if (count == 0)
        {
            return 0;
        }

        availableIn -= count;
        // The checksum is updated only while rawState.dhoi is 0.
        if (rawState.dhoi == 0)
        {
            checksum = checksumCalculator.fabz(checksum, inputBuffer, inputOffset, count);
        }

        Buffer.BlockCopy(inputBuffer, inputOffset, buffer, start, count);
        inputOffset += count;
        totalIn += count;
        return count;
    }

    /// <summary>
    /// Drops the references to the buffers, the message and the checksum calculator. The engines
    /// are left as they are.
    /// </summary>
    public void ReleaseBuffers()
    {
        inputBuffer = null;
        outputBuffer = null;
        message = null;
        checksumCalculator = null;
    }
}
