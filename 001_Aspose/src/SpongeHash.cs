/*
 * Hashes bytes with a state of five 64-bit words. Input is absorbed 8 bytes at a time by XOR into
 * state0, each block followed by a 12-round permutation, and output is squeezed from state0 8
 * bytes per permutation. The first WriteBlock pads and switches to squeezing, and absorbing then
 * throws until Flush resets the state. ReadBlock and DoFinal reset after squeezing, so one
 * instance can hash many messages in turn.
 */
using System;

internal sealed class SpongeHash : IBlockStream, IByteStream
{
    /// <summary>
    /// While absorbing, this holds a partial input block; while squeezing, it holds the last output
    /// block. bufferPosition counts used bytes in both modes, and 8 means no output is left.
    /// </summary>
    private readonly byte[] buffer = new byte[8];

    private ulong state0;

    private ulong state1;

    private ulong state2;

    private ulong state3;

    private ulong state4;

    private int bufferPosition;

    private bool squeezing;

    public SpongeHash()
    {
        Flush();
    }

    public string AlgorithmName
    {
        get { return "Keccak-256"; }
    }

    /// <summary>
    /// Returns 32, the number of bytes DoFinal squeezes.
    /// </summary>
    public int Position()
    {
        return 32;
    }

    /// <summary>
    /// Returns 8, the number of bytes absorbed or squeezed per permutation.
    /// </summary>
    public int Length()
    {
        return 8;
    }

    public void ProcessByte(byte c)
    {
        if (this.squeezing)
        {
            throw new InvalidOperationException("Keccak1024Digest.update() method finalizes digest");
        }
        this.buffer[this.bufferPosition] = c;
        ++this.bufferPosition;
        if (this.bufferPosition == 8)
        {
            this.state0 = this.state0 ^ ByteConverter2.bujt(this.buffer, 0);
            this.bufferPosition = 0;
            this.Permute();
        }
    }

    public void ProcessBytes(byte[] c, int e, int g)
    {
        ArgumentChecks.bmux(c, e, g, "src");
        if (this.squeezing)
        {
            throw new InvalidOperationException("Keccak1024Digest.update() method finalizes digest");
        }
        if (g < 1)
        {
            return;
        }
        // Example: with 5 bytes buffered and 20 given, 3 bytes complete the buffer, two 8-byte
        // blocks are absorbed straight from c, and 1 byte is left buffered.
        int i = 8 - this.bufferPosition;
        if (g < i)
        {
            Array.Copy(c, e, this.buffer, this.bufferPosition, g);
            this.bufferPosition += g;
            return;
        }
        int j = 0;
        if (this.bufferPosition > 0)
        {
            Array.Copy(c, e, this.buffer, this.bufferPosition, i);
            this.state0 = this.state0 ^ ByteConverter2.bujt(this.buffer, 0);
            j = i;
            this.Permute();
        }
        while ((g - j) >= 8)
        {
            this.state0 = this.state0 ^ ByteConverter2.bujt(c, e + j);
            j += 8;
            this.Permute();
        }
        Array.Copy(c, e + j, this.buffer, 0, g - j);
        this.bufferPosition = g - j;
    }

    public int DoFinal(byte[] c, int e)
    {
        return this.ReadBlock(c, e, this.Position());
    }

    /// <summary>
    /// Sets fixed starting words and clears the buffer, so no bytes carry over to the next message.
    /// </summary>
    public void Flush()
    {
        this.state0 = 15745374255817443307UL;
        this.state1 = 14734905824818166121UL;
        this.state2 = 16667980376626976305UL;
        this.state3 = 1072114354614917324UL;
        this.state4 = 16164673763700313054UL;
        Array.Clear(this.buffer, 0, this.buffer.Length);

        this.bufferPosition = 0;
        this.squeezing = false;
    }

    public int ReadBlock(byte[] c, int e, int g)
    {
        ArgumentChecks.bmuy(c, e, g, "output");
        int i = this.WriteBlock(c, e, g);
        this.Flush();
        return i;
    }

    /// <summary>
    /// Returns g after filling exactly g bytes. Bytes left over from a squeezed block are served
    /// first on the next call.
    /// </summary>
    public int WriteBlock(byte[] c, int e, int g)
    {
        ArgumentChecks.bmuy(c, e, g, "output");
        int i = g;
        if (!this.squeezing)
        {
            this.Pad();
            this.squeezing = true;
            this.bufferPosition = 8;
        }
        else if (this.bufferPosition < 8)
        {
            int j = 8 - this.bufferPosition;
            if (g <= j)
            {
                Array.Copy(this.buffer, this.bufferPosition, c, e, g);
                this.bufferPosition += g;
                return i;
            }
            Array.Copy(this.buffer, this.bufferPosition, c, e, j);
            e += j;
            g -= j;
            this.bufferPosition = 8;
        }
        // Every output block is preceded by a permutation, including the first block after
        // padding.
        while (g >= 8)
        {
            this.Permute();
            ByteConverter2.bujl(this.state0, c, e);
            e += 8;
            g -= 8;
        }
        if (g > 0)
        {
            this.Permute();
            ByteConverter2.bujl(this.state0, this.buffer);
            Array.Copy(this.buffer, 0, c, e, g);
            this.bufferPosition = g;
        }
        return i;
    }

    string IByteStream.ReadText
    {
        get { return this.AlgorithmName; }
    }

    void IByteStream.WriteByte(byte c)
    {
        this.ProcessByte(c);
    }

    int IByteStream.ReadBytes(byte[] c, int e)
    {
        return this.DoFinal(c, e);
    }

    void IByteStream.WriteBytes(byte[] c, int e, int g)
    {
        this.ProcessBytes(c, e, g);
    }

    /// <summary>
    /// Example: 3 bytes buffered give i = 24 and mask 0x00FFFFFF, so only those bytes are XORed in,
    /// not stale buffer bytes, and bit 24 marks the end. With nothing buffered the mask is 0 and
    /// bit 0 is set. bufferPosition is never 8 here, because a full buffer is absorbed at once.
    /// </summary>
    private void Pad()
    {
        int i = this.bufferPosition << 3;

        this.state0 ^= ByteConverter2.bujt(this.buffer, 0) & (0x00FFFFFFFFFFFFFFUL >> (56 - i));
        this.state0 ^= 1UL << i;
    }

    /// <summary>
    /// Twelve rounds whose constants fall from 240 to 75 in steps of 15.
    /// </summary>
    private void Permute()
    {
        this.Round(240);
        this.Round(225);
        this.Round(210);
        this.Round(195);
        this.Round(180);
        this.Round(165);
        this.Round(150);
        this.Round(135);
        this.Round(120);
        this.Round(105);
        this.Round(90);
        this.Round(75);
    }

    /// <summary>
    /// The constant enters through state2. All five temporaries are built from the old words before
    /// any is overwritten, then each new word is spread with two right rotations, and state2 is
    /// also inverted.
    /// </summary>
    private void Round(ulong c)
    {
        ulong tmpB = this.state2 ^ c;
        ulong tmpD = this.state0 ^ this.state1 ^ tmpB ^ this.state3 ^ this.state1 & (this.state0 ^ tmpB ^ this.state4);
        ulong tmpH = this.state0 ^ tmpB ^ this.state3 ^ this.state4 ^ (this.state1 ^ tmpB) & (this.state1 ^ this.state3);
        ulong tmpM = this.state1 ^ tmpB ^ this.state4 ^ this.state3 & this.state4;
        ulong tmpR = this.state0 ^ this.state1 ^ tmpB ^ ~this.state0 & (this.state3 ^ this.state4);
        ulong tmpW = this.state1 ^ this.state3 ^ this.state4 ^ (this.state0 ^ this.state4) & this.state1;
        this.state0 = tmpD ^ BitRotator.RotateRight(tmpD, 19) ^ BitRotator.RotateRight(tmpD, 28);
        this.state1 = tmpH ^ BitRotator.RotateRight(tmpH, 39) ^ BitRotator.RotateRight(tmpH, 61);
        this.state2 = ~(tmpM ^ BitRotator.RotateRight(tmpM, 1) ^ BitRotator.RotateRight(tmpM, 6));
        this.state3 = tmpR ^ BitRotator.RotateRight(tmpR, 10) ^ BitRotator.RotateRight(tmpR, 17);
        this.state4 = tmpW ^ BitRotator.RotateRight(tmpW, 7) ^ BitRotator.RotateRight(tmpW, 41);
    }
}
