/*
 * Computes a block-cipher MAC over a stream of bytes, for block ciphers of 8 or 16 bytes. Attach
 * derives two subkeys by encrypting a zero block and doubling the result twice. ProcessByte and
 * ProcessBytes then run full blocks through the cipher wrapper, but always keep the final block
 * buffered. DoFinal masks that last block with one of the subkeys, writes the leading macSize
 * bytes of the result and resets. Attach with key parameters must come before any processing,
 * because the subkeys are set only there.
 */
using System;

internal sealed class CipherMac : AlgorithmSpec
{
    private byte[] zeroBlock;

    private byte[] macBlock;

    private byte[] buffer;

    private int bufferOffset;

    private ICipherState cipher;

    private int macSize;

    private byte[] subkey;

    private byte[] subkey1;

    private byte[] subkey2;

    public CipherMac(BlockCipher2 blockCipher) : this(blockCipher, blockCipher.Count() << 3)
    {
    }

    public CipherMac(BlockCipher2 blockCipher, int macSizeInBits)
    {
        if (macSizeInBits % 8 != 0)
        {
            throw new ArgumentException(StringTable.GetString(-301805827));
        }
        if (macSizeInBits > blockCipher.Count() << 3)
        {
            throw new ArgumentException(StringTable.GetString(-301805872) + (blockCipher.Count() * 8).ToString());
        }
        if (blockCipher.Count() != 8 && blockCipher.Count() != 16)
        {
            throw new ArgumentException(StringTable.GetString(-301806033));
        }
        cipher = new BlockCipher5(blockCipher);
        macSize = macSizeInBits >> 3;
        macBlock = new byte[blockCipher.Count()];
        buffer = new byte[blockCipher.Count()];
        zeroBlock = new byte[blockCipher.Count()];
        bufferOffset = 0;
    }

    public string AlgorithmName
    {
        get
        {
            return cipher.AlgorithmName;
        }
    }

    /// <summary>
    /// Shifts the whole block left by one bit, moving each byte's top bit into the neighbouring
    /// byte toward index 0. It returns the bit pushed out of byte 0: {0x80, 0x01} becomes {0x00,
    /// 0x02} and returns 1.
    /// </summary>
    private static int ShiftLeft(byte[] block, byte[] output)
    {
        int index = block.Length;
        uint bit = 0u;
        while (--index >= 0)
        {
            uint current = block[index];
            output[index] = (byte)((current << 1) | bit);
            bit = (current >> 7) & 1u;
        }
        return (int)bit;
    }

    private static byte[] DoubleBlock(byte[] block)
    {
        byte[] result = new byte[block.Length];
        int carry = ShiftLeft(block, result);
        // (1 - carry) << 3 is 0 when a bit was shifted out and 8 otherwise. The constant is
        // therefore XORed in only on a carry, because shifting it right by 8 leaves 0.
        int polynomial = (block.Length != 16) ? 27 : 135;
        result[block.Length - 1] ^= (byte)(polynomial >> (1 - carry << 3));
        return result;
    }

    public void Attach(CipherParameters parameters)
    {
        if (parameters is ByteBuffer9)
        {
            cipher.Init(true, parameters);
            subkey = new byte[zeroBlock.Length];
            cipher.ProcessBlock(zeroBlock, 0, subkey, 0);
            subkey1 = DoubleBlock(subkey);
            subkey2 = DoubleBlock(subkey1);
        }
        else if (parameters != null)
        {
            throw new ArgumentException(StringTable.GetString(-301805960), StringTable.GetString(-301805996));
        }
        Flush();
    }

    public int Length()
    {
        return macSize;
    }

    public void ProcessByte(byte input)
    {
        // A full buffer is processed only when another byte arrives, so the last block always
        // waits for DoFinal.
        if (bufferOffset == buffer.Length)
        {
            cipher.ProcessBlock(buffer, 0, macBlock, 0);
            bufferOffset = 0;
        }
        buffer[bufferOffset++] = input;
    }

    public void ProcessBytes(byte[] input, int offset, int length)
    {
        if (length < 0)
        {
            throw new ArgumentException(StringTable.GetString(-301825212));
        }
        int blockSize = cipher.Count();
        int gap = blockSize - bufferOffset;
        // The strict comparisons keep a block that ends exactly at the end of the input in the
        // buffer. For example, with block size 16, bufferOffset 10 and length 22, 6 bytes fill the
        // buffer, which is processed, and the remaining 16 bytes are stored unprocessed.
        if (length > gap)
        {
            Array.Copy(input, offset, buffer, bufferOffset, gap);
            cipher.ProcessBlock(buffer, 0, macBlock, 0);
            bufferOffset = 0;
            length -= gap;
            offset += gap;
            while (length > blockSize)
            {
                cipher.ProcessBlock(input, offset, macBlock, 0);
                length -= blockSize;
                offset += blockSize;
            }
        }
        Array.Copy(input, offset, buffer, bufferOffset, length);
        bufferOffset += length;
    }

    public int DoFinal(byte[] output, int offset)
    {
        int blockSize = cipher.Count();
        byte[] lastKey;
        // A complete last block takes subkey1; a partial one is padded from bufferOffset and takes
        // subkey2.
        if (bufferOffset == blockSize)
        {
            lastKey = subkey1;
        }
        else
        {
            new BitPaddingScheme().Decode(buffer, bufferOffset);
            lastKey = subkey2;
        }
        for (int k = 0; k < macBlock.Length; k++)
        {
            buffer[k] ^= lastKey[k];
        }
        cipher.ProcessBlock(buffer, 0, macBlock, 0);
        Array.Copy(macBlock, 0, output, offset, macSize);
        // Clears the buffer and the cipher state but keeps the subkeys, so the same key can MAC
        // the next message.
        Flush();
        return macSize;
    }

    public void Flush()
    {
        Array.Clear(buffer, 0, buffer.Length);
        bufferOffset = 0;
        cipher.Flush();
    }
}
