/// <summary>
/// Computes an HMAC over HashDigest. SetKey saves the digest states after the inner and outer
/// padded keys, and Update feeds message bytes. Finish completes the inner hash, passes it through
/// the outer state, then restores the inner state so the same key can process the next message.
/// SetKey must run before Update or Finish.
/// </summary>
internal sealed class HmacComputer
{
    public HmacComputer()
    {
        this.digestSize = this.digest.GetDigestSize();
        this.blockSize = this.digest.GetBlockSize();
        this.inputPad = new byte[this.blockSize];
        // The outer pad has room for one digest after the block, so Finish can hash the padded key
        // and the inner result from a single buffer.
        this.outputPad = new byte[this.blockSize + this.digestSize];
    }

    public void SetKey(byte[] key)
    {
        this.digest.Reset();
        int num = key.Length;
        // A key longer than the block, even by one byte, is replaced by its digest. Shorter keys
        // are zero-padded up to the block size.
        bool flag = num > this.blockSize;
        if (flag)
        {
            this.digest.Update(key, 0, num);
            this.digest.DoFinal(this.inputPad, 0);
            num = this.digestSize;
        }
        else
        {
            global::System.Array.Copy(key, 0, this.inputPad, 0, num);
        }
        global::System.Array.Clear(this.inputPad, num, this.blockSize - num);
        global::System.Array.Copy(this.inputPad, 0, this.outputPad, 0, this.blockSize);
        // 54 and 92 are the HMAC inner and outer pad bytes, 0x36 and 0x5C.
        HmacComputer.XorPad(this.inputPad, this.blockSize, 54);
        HmacComputer.XorPad(this.outputPad, this.blockSize, 92);
        this.outerState = this.digest.Copy();
        this.outerState.Update(this.outputPad, 0, this.blockSize);
        this.digest.Update(this.inputPad, 0, this.inputPad.Length);
        this.innerState = this.digest.Copy();
    }

    public int GetHashSize()
    {
        return this.digestSize;
    }

    public void Update(byte[] input, int offset, int count)
    {
        this.digest.Update(input, offset, count);
    }

    public int Finish(byte[] output, int offset)
    {
        this.digest.DoFinal(this.outputPad, this.blockSize);
        this.digest.RestoreFrom(this.outerState);
        this.digest.Update(this.outputPad, this.blockSize, this.digest.GetDigestSize());
        int result = this.digest.DoFinal(output, offset);
        // Clearing the inner result leaves the buffer holding only the outer padded key again
        // before the next message.
        global::System.Array.Clear(this.outputPad, this.blockSize, this.digestSize);
        this.digest.RestoreFrom(this.innerState);
        return result;
    }

    private static void XorPad(byte[] pad, int length, byte value)
    {
        for (int num = 0; num < length; num++)
        {
            pad[num] = (byte)((int)pad[num] ^ (int)value);
        }
    }

    private readonly HashDigest digest = new HashDigest();

    private readonly int digestSize;

    private readonly int blockSize;

    private HashDigest innerState;

    private HashDigest outerState;

    private readonly byte[] inputPad;

    private readonly byte[] outputPad;
}
