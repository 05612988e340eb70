/*
 * Computes an HMAC over Hasher. SetKey saves an outer state keyed with the padded key XOR 0x5C and
 * an inner state keyed with the key XOR 0x36, and leaves the working digest in the inner state.
 * Update feeds message bytes into the inner hash. ComputeHash finishes the inner hash, hashes it
 * under the outer state, then rewinds to the inner state so the next message can start at once.
 * SetKey must run before the other calls, because only it assigns the two saved states.
 */
using System;

internal sealed class HmacComputer
{
    private readonly int macSizeBytes;
    private readonly int blockLengthBytes;
    private Hasher inDigest;
    private Hasher outDigest;
    private readonly byte[] inputPad;
    private readonly byte[] outputPad;
    private readonly Hasher digest = new Hasher();

    public HmacComputer()
    {
        macSizeBytes = digest.GetDigestSize();
        blockLengthBytes = digest.GetBlockLength();
        inputPad = new byte[blockLengthBytes];
        // The first block holds the outer-padded key; the trailing macSizeBytes take the inner
        // hash during ComputeHash. For example, 64-byte blocks and 32-byte output give a 96-byte
        // buffer.
        outputPad = new byte[blockLengthBytes + macSizeBytes];
    }

    public void SetKey(byte[] key)
    {
        digest.Reset();
        int size = key.Length;
        // A key longer than one block is replaced by its hash, so size becomes the digest length.
        // For example, a 100-byte key with 64-byte blocks leaves 32 hashed bytes followed by 32
        // zero bytes.
        if (size > blockLengthBytes)
        {
            digest.Update(key, 0, size);
            digest.DoFinal(inputPad, 0);
            size = macSizeBytes;
        }
        else
        {
            Array.Copy(key, 0, inputPad, 0, size);
        }

        Array.Clear(inputPad, size, blockLengthBytes - size);

        // Store the padded key in outputPad
        Array.Copy(inputPad, 0, outputPad, 0, blockLengthBytes);

        // XOR the inputPad with the magic pad value of 0x36
        XorPad(inputPad, blockLengthBytes, 0x36);

        // XOR the outputPad with the magic pad value of 0x5C
        XorPad(outputPad, blockLengthBytes, 0x5C);

        // Initialize the outer and inner digests
        outDigest = digest.Clone();
        outDigest.Update(outputPad, 0, blockLengthBytes);

        digest.Update(inputPad, 0, inputPad.Length);
        inDigest = digest.Clone();
    }

    public int GetHashSize()
    {
        return macSizeBytes;
    }

    public void Update(byte[] input, int offset, int length)
    {
        digest.Update(input, offset, length);
    }

    public int ComputeHash(byte[] output, int offset)
    {
        // The inner hash is written right after the outer pad, which lets the same buffer feed the
        // outer hash.
        digest.DoFinal(outputPad, blockLengthBytes);
        digest.Reset(outDigest);
        digest.Update(outputPad, blockLengthBytes, digest.GetDigestSize());

        int result = digest.DoFinal(output, offset);

        // Zeroes the inner hash so it does not remain in the buffer between calls.
        Array.Clear(outputPad, blockLengthBytes, macSizeBytes);

        // Return to the keyed inner state
        digest.Reset(inDigest);

        return result;
    }

    private static void XorPad(byte[] pad, int len, byte padByte)
    {
        for (int i = 0; i < len; i++)
        {
            pad[i] ^= padByte;
        }
    }
}
