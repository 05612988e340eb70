/*
 * Computes HMAC over DigestEngine: SetKey must run before the first Update because it prepares the
 * inner and outer states, Update feeds message bytes, and Finish writes the tag and readies the
 * engine for the next message under the same key.
 */
using System;
#pragma warning disable 1591

internal sealed class HmacComputer
{
    private readonly int digestSize;

    private readonly int blockLength;

    private DigestEngine innerState;

    private DigestEngine outerState;

    private readonly byte[] inputPad;

    private readonly byte[] outputBuffer;

    private readonly DigestEngine digest = new DigestEngine();

    public HmacComputer()
    {
        digestSize = digest.GetDigestSize();
        blockLength = digest.GetByteLength();
        inputPad = new byte[blockLength];
        outputBuffer = new byte[blockLength + digestSize];
    }
    //
    // Parameters:
    //   key:
    //     The key.
    public void SetKey(byte[] key)
    {
        digest.Reset();
        int keyLength = key.Length;
        // A key longer than one block is replaced by its digest, so the effective key is
        // digestSize bytes; shorter keys, empty ones included, are zero-padded to blockLength.
        if (keyLength > blockLength)
        {
            digest.BlockUpdate(key, 0, keyLength);
            digest.DoFinal(inputPad, 0);
            keyLength = digestSize;
        }
        else
        {
            Array.Copy(key, 0, inputPad, 0, keyLength);
        }
        Array.Clear(inputPad, keyLength, blockLength - keyLength);

        Array.Copy(inputPad, 0, outputBuffer, 0, blockLength);
        // 54 and 92 are the HMAC inner and outer pad bytes 0x36 and 0x5C; outputBuffer's first
        // blockLength bytes hold the outer pad, and its tail later holds the inner hash.
        XorPad(inputPad, blockLength, 54);
        XorPad(outputBuffer, blockLength, 92);

        // outerState comes from the reset digest before the inner pad is fed, so it carries only
        // the outer pad.
        outerState = digest.Copy();
        outerState.BlockUpdate(outputBuffer, 0, blockLength);
        digest.BlockUpdate(inputPad, 0, inputPad.Length);
        innerState = digest.Copy();
    }
    //
    // Returns:
    //     Returns the length of the digest.
    public int GetHashLength()
    {
        return digestSize;
    }
    //
    // Parameters:
    //   input:
    //     The input.
    //
    //   offset:
    //     The offset.
    //
    //   length:
    //     The length.
    public void Update(byte[] input, int offset, int length)
    {
        digest.BlockUpdate(input, offset, length);
    }
    //
    // Parameters:
    //   output:
    //     The output.
    //
    //   outOffset:
    //     The out offset
    //
    // Returns:
    //     Returns The length of the digest.
    public int Finish(byte[] output, int outOffset)
    {
        // The inner hash goes into outputBuffer's tail, is hashed after the outer pad and then
        // cleared; restoring innerState lets the next message start without another SetKey.
        digest.DoFinal(outputBuffer, blockLength);

        digest.Restore(outerState);

        digest.BlockUpdate(outputBuffer, blockLength, digest.GetDigestSize());
        int result = digest.DoFinal(output, outOffset);
        Array.Clear(outputBuffer, blockLength, digestSize);

        digest.Restore(innerState);

        return result;
    }

    private static void XorPad(byte[] pad, int length, byte mask)
    {
        for (int i = 0; i < length; i++)
        {
            pad[i] ^= mask;
        }
    }
}
#pragma warning restore 1591
