/*
 * Computes a nested keyed digest over an IByteStream: the inner pass hashes the secret, an inner
 * pad and the message, and the outer pass hashes the secret, an outer pad and the inner result.
 * Pads are appended after the secret, 40 bytes long when digest.Position() returns 20 and 48
 * otherwise. Write stores the secret and primes the inner pass, so it must come before Read or
 * Flush, which reads the secret's length.
 */
using System;

internal sealed class HmacHasher : IExtendedChannel, IBufferedChannel
{
    private readonly static byte[] innerPad = CreatePad(54, 48);

    private readonly static byte[] outerPad = CreatePad(92, 48);

    private readonly IByteStream digest;

    private readonly int padLength;

    private byte[] secret;

    internal HmacHasher(IByteStream digestStream)
    {
        digest = digestStream;
        if (digestStream.Position() == 20)
        {
            padLength = 40;
        }
        else
        {
            padLength = 48;
        }
    }

    public void Write(byte[] key, int offset, int length)
    {
        secret = BinaryHelper3.bhlu(key, offset, offset + length);
        Flush();
    }

    public void Read(byte[] input, int offset, int length)
    {
        digest.WriteBytes(input, offset, length);
    }

    public byte[] Buffer()
    {
        byte[] array = new byte[digest.Position()];
        Finish(array, 0);
        return array;
    }

    public void Fill(byte[] output, int offset)
    {
        Finish(output, offset);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Capacity()
    {
        return digest.Length();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Position()
    {
        return digest.Position();
    }

    public void Flush()
    {
        digest.Flush();
        digest.WriteBytes(secret, 0, secret.Length);
        digest.WriteBytes(innerPad, 0, padLength);
    }

    private void Finish(byte[] output, int offset)
    {
        // Takes the inner result, feeds secret, outer pad and that result to the digest, writes
        // the final value at offset, then Flush re-primes with the same secret for the next
        // message.
        byte[] array = new byte[digest.Position()];
        digest.ReadBytes(array, 0);
        digest.WriteBytes(secret, 0, secret.Length);
        digest.WriteBytes(outerPad, 0, padLength);
        digest.WriteBytes(array, 0, array.Length);
        digest.ReadBytes(output, offset);
        Flush();
    }

    private static byte[] CreatePad(byte value, int length)
    {
        byte[] array = new byte[length];
        ArrayCopier.acrp(array, value);
        return array;
    }
}
