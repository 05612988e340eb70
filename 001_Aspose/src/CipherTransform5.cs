/*
 * Adapts a block cipher whose Count() returns 1 so it can process data a byte at a time. Each byte
 * goes through ProcessBlock as its own block, and Init, AlgorithmName and Flush pass straight to
 * the wrapped cipher.
 */
using System;

internal sealed class CipherTransform5 : CipherBase3
{
    private readonly ICipherState cipher;

    private readonly byte[] singleByte = new byte[1];

    public CipherTransform5(ICipherState cipher)
    {
        // The constructor rejects null and any cipher whose Count() is not 1, because ProcessBytes
        // advances exactly one byte per ProcessBlock call.
        if (cipher == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301858496));
        }
        if (cipher.Count() != 1)
        {
            throw new ArgumentException(StringTable.xjd(-301857091), StringTable.xjd(-301857135));
        }
        this.cipher = cipher;
    }

    public void Init(bool forEncryption, CipherParameters parameters)
    {
        ((BlockCipher2)this.cipher).Init(forEncryption, parameters);
    }

    public string AlgorithmName()
    {
        return ((BlockCipher2)this.cipher).AlgorithmName();
    }

    /// <summary>
    /// The one-byte field serves as both the input and the output of ProcessBlock, so the result is
    /// read back from the same slot that received the input.
    /// </summary>
    public byte ProcessByte(byte input)
    {
        this.singleByte[0] = input;
        ((BlockCipher2)this.cipher).ProcessBlock(this.singleByte, 0, this.singleByte, 0);
        return this.singleByte[0];
    }

    /// <summary>
    /// Both ranges are checked before anything is written, and then ProcessBlock runs once per byte
    /// position. A length of 0 writes nothing.
    /// </summary>
    public void ProcessBytes(byte[] input, int inputOffset, int length, byte[] output, int outputOffset)
    {
        ArgumentChecks.ThrowIfOutOfRange(input, inputOffset, length, StringTable.xjd(-301825750));
        ArgumentChecks.ThrowIfInvalidRange(output, outputOffset, length, StringTable.xjd(-301823028));
        for (int index = 0; index != length; index++)
        {
            ((BlockCipher2)this.cipher).ProcessBlock(input, inputOffset + index, output, outputOffset + index);
        }
    }

    public void Flush()
    {
        this.cipher.Flush();
    }
}
