/*
 * Computes an HMAC over a Sha1Digest. SetKey derives the inner and outer padded key blocks and
 * snapshots the digest after each, Update streams message bytes, and Finish hashes the inner
 * result under the outer state. SetKey must run before Update or Finish. After Finish the digest
 * is rewound to the inner snapshot, so a new message can be hashed with the same key.
 */
using System;

sealed class HmacComputer
{
    private const byte InnerPad = 0x36;
    private const byte OuterPad = 0x5C;

    private readonly int digestSize;
    private readonly int blockSize;
    private Sha1Digest innerState;
    private Sha1Digest outerState;
    private readonly byte[] innerBuffer;
    private readonly byte[] outerBuffer;
    private readonly Sha1Digest digest = new Sha1Digest();

    public HmacComputer()
    {
        digestSize = digest.GetDigestLength();
        blockSize = digest.GetBlockSize();
        innerBuffer = new byte[blockSize];
        // outerBuffer holds the padded key block followed by room for the inner hash, so Finish
        // can hash both from one array.
        outerBuffer = new byte[blockSize + digestSize];
    }

    public void SetKey(byte[] key)
    {
        digest.Reset();

        int keyLength = key.Length;
        // Keys longer than a block are replaced by their hash. With a 64-byte block and a 20-byte
        // digest, a 100-byte key becomes 20 bytes, which are then zero-padded to 64.
        if (keyLength > blockSize)
        {
            digest.UpdateRange(key, 0, keyLength);
            digest.DoFinal(innerBuffer, 0);
            keyLength = digestSize;
        }
        else
        {
            Array.Copy(key, 0, innerBuffer, 0, keyLength);
        }

        Array.Clear(innerBuffer, keyLength, blockSize - keyLength);
        Array.Copy(innerBuffer, 0, outerBuffer, 0, blockSize);

        XorPad(innerBuffer, blockSize, InnerPad);
        XorPad(outerBuffer, blockSize, OuterPad);

        outerState = digest.Clone();
        outerState.UpdateRange(outerBuffer, 0, blockSize);

        digest.UpdateRange(innerBuffer, 0, innerBuffer.Length);
        innerState = digest.Clone();
    }

    public int GetHashSize()
    {
        return digestSize;
    }

    public void Update(byte[] input, int offset, int length)
    {
        digest.UpdateRange(input, offset, length);
    }

    public int Finish(byte[] output, int offset)
    {
        digest.DoFinal(outerBuffer, blockSize);
        digest.Assign(outerState);
        digest.UpdateRange(outerBuffer, blockSize, digest.GetDigestLength());

        int written = digest.DoFinal(output, offset);

        // Clearing the tail removes the inner hash from the buffer between messages, leaving only
        // the padded key block in place.
        Array.Clear(outerBuffer, blockSize, digestSize);
        digest.Assign(innerState);

        return written;
    }

    private static void XorPad(byte[] buffer, int length, byte pad)
    {
        for (int i = 0; i < length; i++)
        {
            buffer[i] ^= pad;
        }
    }
}
