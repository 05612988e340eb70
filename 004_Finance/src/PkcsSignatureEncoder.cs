/*
 * Holds a modulus and exponent. Sign runs the data through a chain of helper objects: it builds a
 * padded block from the data's hash and feeds it, together with buffers derived from the signature
 * array and the key pair, into a CryptoBlock and a ByteStreamTracker. EncodeDigestInfo builds the
 * padded block.
 */
using System;
using System.IO;

internal sealed class PkcsSignatureEncoder
{
    private byte[] modulus;
    private byte[] exponent;

    internal PkcsSignatureEncoder(byte[] modulus, byte[] exponent)
    {
        this.modulus = modulus;
        this.exponent = exponent;
    }

    internal void Sign(byte[] data, byte[] signature)
    {
        SignCore(this.modulus, this.exponent, data, signature);
    }

    private static void SignCore(byte[] modulus, byte[] exponent, byte[] data, byte[] signature)
    {
        // A signature buffer whose length differs from the modulus sets ChecksumWriter.StatusCode
        // to 1, and execution carries on.
        if (signature.Length != modulus.Length)
        {
            ChecksumWriter.StatusCode = 1;
        }
        byte[] b = ByteEncoder.efj(signature);
        CipherPair pair = new CipherPair(modulus, exponent);
        byte[] buffer2 = ByteEncoder.efj(pair, b);
        // The value from the pair's first key, shifted right by 3 (divided by 8, rounding down),
        // goes to efj with buffer2. The resulting block's length sets the size of the padded
        // digest.
        byte[] block = ByteEncoder.efj(buffer2, (pair.FirstKey().eqs() >> 3));
        byte[] buffer4 = EncodeDigestInfo(data, block.Length);
        CryptoBlock crypto = new CryptoBlock(buffer2);
        crypto.PatchHeader(b.Length, buffer4.Length, false);
        MemoryStream stream = new MemoryStream();
        stream.Write(buffer2, 0, buffer2.Length);
        crypto.WriteBlock(stream, buffer4, b.Length);
        if (crypto.GetFlag())
        {
            b[0] = 0;
            b[1] = 0x11;
        }
        ByteStreamTracker tracker = new ByteStreamTracker(crypto, block, true, crypto.GetFlag());
        int[] m = new int[buffer2.Length];
        // Array.Copy widens each byte into an int element.
        Array.Copy(buffer2, 0, m, 0, buffer2.Length);
        tracker.SetSecondaryContext(m, crypto);
        tracker.ComputeTable(null, true);
        tracker.UpdateState(true);
        crypto.SetFlag(true);
        tracker.ComputeTable(StringTable2.fmp(1901456726), false);
        tracker.AppendEncodedText(buffer2, StringTable2.fmp(1901456719));
    }

    internal static byte[] EncodeDigestInfo(byte[] data, int length)
    {
        Sha1Hasher hasher = new Sha1Hasher();
        byte[] buffer = hasher.ComputeHash(data);
        MemoryStream stream = new MemoryStream();
        // The fixed 15-byte prefix is written first, followed by the digest.
        byte[] buffer2 = new byte[] { 0x30, 0x21, 0x30, 9, 6, 5, 0x2b, 14, 3, 2, 0x1a, 5, 0, 4, 20 };
        stream.Write(buffer2, 0, buffer2.Length);
        stream.Write(buffer, 0, buffer.Length);
        // When length is below prefix plus digest plus 11 bytes, StatusCode 11 is recorded.
        if (((long)length) < (stream.Length + 11L))
        {
            ChecksumWriter.StatusCode = 11;
        }
        MemoryStream stream2 = new MemoryStream();
        stream2.WriteByte(0);
        stream2.WriteByte(1);
        // Layout: 0x00, 0x01, then 0xFF bytes, then 0x00, then prefix and digest, totalling
        // exactly length bytes. If the digest is 20 bytes and length is 128, there are 128 - 35 -
        // 3 = 90 bytes of 0xFF. A negative count writes none, and the block comes out longer than
        // length.
        int num = length - ((int)stream.Length) - 3;
        for (int i = 0; i < num; i++)
        {
            stream2.WriteByte(0xff);
        }
        stream2.WriteByte(0);
        stream.WriteTo(stream2);
        return stream2.ToArray();
    }
}
