/*
 * Buffers input into blocks of the cipher's block size and passes each full block to the
 * IBufferTransform, keeping the last block back until TransformFinalBlock. Initialize sets the
 * direction first; TransformBlock may then run many times, and TransformFinalBlock hands the tail
 * block to the IChecksumCalculator (before enciphering when encrypting, after deciphering
 * otherwise) and resets.
 */
using System;
#pragma warning disable 1591

internal sealed class BufferedTransform : BufferedTransformBase
{
    private readonly IChecksumCalculator padding;
    //
    // Parameters:
    //   cipher:
    //     The cipher.
    //
    //   padding:
    //     The padding.
    public BufferedTransform(IBufferTransform cipher, IChecksumCalculator padding)
    {
        this.cipher = cipher;
        this.padding = padding;
        buffer = new byte[cipher.GetBlockSize()];
        bufferOffset = 0;
    }

    public BufferedTransform(IBufferTransform cipher) : this(cipher, new DefaultChecksumCalculator())
    {
    }
    //
    // Parameters:
    //   forEncryption:
    //     The encryption flag.
    public override void Initialize(bool forEncryption, ByteSequence parameters)
    {
        this.forEncryption = forEncryption;
        Reset();
        padding.Initialize();

        cipher.Apply(forEncryption, parameters);
    }
    //
    // Parameters:
    //   length:
    //     The length.
    public override int GetUpdateOutputSize(int length)
    {
        // Rounds pending plus new bytes up to a whole block, adding one more block when already
        // aligned and encrypting: with 16-byte blocks, 5 pending and 20 new give 25, rounded to
        // 32; an aligned 32 gives 48 when encrypting and 32 when decrypting.
        int val = length + bufferOffset;
        int num = val % buffer.Length;
        if (num == 0)
        {
            if (forEncryption)
            {
                return val + buffer.Length;
            }

            return val;
        }

        return val - num + buffer.Length;
    }
    //
    // Parameters:
    //   length:
    //     The length.
    public override int GetFinalOutputSize(int length)
    {
        // Bytes TransformBlock will write: the total rounded down to a block, less one block when
        // aligned, because a full last block stays buffered; 25 gives 16, and 32 also gives 16.
        int val = length + bufferOffset;
        int num = val % buffer.Length;
        if (num == 0)
        {
            return val - buffer.Length;
        }

        return val - num;
    }
    //
    // Parameters:
    //   input:
    //     The input.
    //
    //   inOff:
    //     The in off.
    //
    //   length:
    //     The length.
    //
    //   output:
    //     The output.
    //
    //   outOff:
    //     The out off.
    //
    // Returns:
    //     Returns The number of bytes written to out.
    public override int TransformBlock(byte[] input, int inOff, int length, byte[] output, int outOff)
    {
        if (length < 0)
        {
            throw new ArgumentException(ResourceStrings.GetString(-1934657514));
        }

        int blockSize = GetBlockSize();

        int outLength2 = GetFinalOutputSize(length);
        if (outLength2 > 0 && (outOff + outLength2) > output.Length)
        {
            throw new MergerException(ResourceStrings.GetString(-1934657444));
        }

        int resultLen = 0;

        int gapLen = buffer.Length - bufferOffset;

        // Input that only fills the gap, even exactly, is just buffered; a block is enciphered
        // only once more input follows it.
        if (length > gapLen)
        {
            Array.Copy(input, inOff, buffer, bufferOffset, gapLen);

            resultLen += cipher.Apply(buffer, 0, output, outOff);

            bufferOffset = 0;
            length -= gapLen;
            inOff += gapLen;

            // Whole blocks go straight from input, but the strict comparison always leaves between
            // 1 byte and a full block for the buffer.
            while (length > buffer.Length)
            {
                resultLen += cipher.Apply(input, inOff, output, outOff + resultLen);

                length -= blockSize;
                inOff += blockSize;
            }
        }

        Array.Copy(input, inOff, buffer, bufferOffset, length);
        bufferOffset += length;

        return resultLen;
    }
    //
    // Parameters:
    //   output:
    //     The output.
    //
    //   outOff:
    //     The out off.
    //
    // Returns:
    //     Returns The number of bytes written to out.
    public override int TransformFinalBlock(byte[] output, int outOff)
    {
        int outLength = cipher.GetBlockSize();
        int resultLen = 0;

        // Encrypting writes one block more than is fully pending: 5 pending bytes give 16 out, a
        // full 16-byte buffer gives 32, hence the two-block room check.
        if (forEncryption)
        {
            if (bufferOffset == outLength)
            {
                if ((outOff + 2 * outLength) > output.Length)
                {
                    Reset();
                    throw new MergerException(ResourceStrings.GetString(-1934657444));
                }

                resultLen = cipher.Apply(buffer, 0, output, outOff);
                bufferOffset = 0;
            }

            // Padding gets the buffer and the pending count before the whole block is enciphered.
            padding.ComputeChecksum(buffer, bufferOffset);
            resultLen += cipher.Apply(buffer, 0, output, outOff + resultLen);
            Reset();
        }
        else
        {
            // Decryption needs exactly one full block pending; it is deciphered in place.
            if (bufferOffset == outLength)
            {
                resultLen = cipher.Apply(buffer, 0, buffer, 0);
                bufferOffset = 0;
            }
            else
            {
                Reset();
                throw new MergerException(ResourceStrings.GetString(-1934655773));
            }

            try
            {
                // The count padding returns is dropped from the block's end before copying out;
                // the finally resets state even if that step throws.
                resultLen -= padding.ComputeChecksum(buffer);

                Array.Copy(buffer, 0, output, outOff, resultLen);
            }
            finally
            {
                Reset();
            }
        }

        return resultLen;
    }
}
#pragma warning restore 1591
