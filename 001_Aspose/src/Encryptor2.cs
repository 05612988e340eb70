/*
 * Produces a fixed-size digest from an input whose length must equal the parent context's bprq().
 * It combines the input with the key bytes through CurveOperations and a BufferWriter, then keeps
 * a prefix of the result. The key parameter is fixed at construction and re-read on every call.
 */
#pragma warning disable CS1591

using System;

internal sealed class Encryptor2 : IDigestProvider
{
    private readonly KeyBytesParameter keyParameter;

    public Encryptor2(KeyBytesParameter parameter)
    {
        keyParameter = parameter ?? throw new System.ArgumentNullException(StringTable.xjd(-301614065));
    }

    public byte[] Digest(byte[] input)
    {
        BitPackerContext spinCount = keyParameter.GetParentContext().bkqd();
        if (input == null)
        {
            throw new System.ArgumentNullException(StringTable.xjd(-301614076));
        }

        // Inputs of any other length are rejected, matching the value reported by Size.
        if (input.Length != spinCount.bprq())
        {
            throw new System.ArgumentException(StringTable.xjd(-301613967));
        }

        byte[] ogValue = keyParameter.ToBytes();
        CurveOperations keyRelated = new CurveOperations(spinCount);
        // StartIndex of the result is reused as a flag that decides below whether blockKey is
        // replaced by derived.
        BufferSegment keySizePair = keyRelated.ComputeWithFlags(input, ogValue);
        byte[] derived = keySizePair.Bytes;
        int flag = keySizePair.StartIndex;
        BufferWriter writerLen = new BufferWriter(256);
        byte[] blockKey = new byte[writerLen.lrm()];
        writerLen.lrl(derived, 0, derived.Length);
        writerLen.lrl(blockKey, 0);
        writerLen.lrl(ogValue, spinCount.bprm(), spinCount.bprd());
        writerLen.lrl(input, 0, input.Length);
        writerLen.lrl(derived, 0);
        // With flag 1, blockKey takes the bytes of derived; with flag 0, it keeps what the writer
        // left in it.
        ConditionalCopy(blockKey, derived, (byte)flag);
        byte[] hashValue = ArrayCopier.acrq(blockKey, 0, spinCount.bpre());
        // The working buffer is zeroed before returning, so only the copied prefix leaves the
        // method.
        Array.Clear(blockKey, 0, blockKey.Length);
        return hashValue;
    }

    /// <summary>
    /// Selects without branching. Two's-complement negation turns 1 into mask 0xFF and 0 into 0x00,
    /// so each byte either becomes the source byte or stays as it was. Other flag values mix bits
    /// (2 gives mask 0xFE). The source must be at least as long as the target.
    /// </summary>
    private static void ConditionalCopy(byte[] target, byte[] source, byte flag)
    {
        flag = (byte)(~flag + 1);
        for (int i = 0; i < target.Length; i++)
        {
            target[i] = (byte)(target[i] ^ (byte)(flag & (source[i] ^ target[i])));
        }
    }

    public int Size
    {
        get { return keyParameter.GetParentContext().bkqd().bprq(); }
    }
}
