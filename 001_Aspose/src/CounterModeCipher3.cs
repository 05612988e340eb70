/*
 * Generates pseudorandom bytes with a keyed MAC (the AlgorithmSpec) and an entropy source, keeping
 * a key and a chaining state that Update always refreshes together. The constructor seeds them
 * from entropy followed by o and i. Encrypt fills the output by repeatedly MACing the state, and
 * Decrypt mixes in fresh entropy and resets the request counter.
 */
using System;

sealed class CounterModeCipher3 : ICipher
{
    private readonly byte[] key;
    private readonly byte[] state;
    private readonly IBlobReader entropySource;
    private readonly AlgorithmSpec mac;
    private readonly int securityStrength;
    /// <summary>
    /// Counts requests since seeding; once it passes 2^47, Encrypt returns -1 until Decrypt resets
    /// it to 1.
    /// </summary>
    private long reseedCounter;
    private static readonly long ReseedInterval = 140737488355328L;

    /// <summary>
    /// 2^18 bits is 32768 bytes per request, so asking for 32769 bytes throws.
    /// </summary>
    private static readonly int MaxBitsPerRequest = 262144;

    public CounterModeCipher3(AlgorithmSpec c, int e, IBlobReader g, byte[] i, byte[] o)
    {
        if (e > CipherKeyDerivation.GetKeySizeFromName(c))
        {
            throw new ArgumentException(StringTable.xjd(-301846056));
        }
        if (g.Length() < e)
        {
            throw new ArgumentException(StringTable.xjd(-301844806));
        }
        this.mac = c;
        this.securityStrength = e;
        this.entropySource = g;
        byte[] v = this.GetEntropy();
        byte[] x = ArrayCopier.acro(new byte[][] { v, o, i });
        // Both buffers take c.Length() bytes because DoFinal writes the MAC result straight into
        // them, and the key starts as zeros.
        this.key = new byte[c.Length()];
        this.state = new byte[this.key.Length];
        ArrayCopier.acrp(this.state, (byte)1);
        this.Update(x);
        this.reseedCounter = 1L;
    }

    /// <summary>
    /// A null input runs only the round tagged 0, while any other input also runs the round tagged
    /// 1.
    /// </summary>
    private void Update(byte[] c)
    {
        this.UpdateRound(c, (byte)0);
        if (c != null)
        {
            this.UpdateRound(c, (byte)1);
        }
    }

    /// <summary>
    /// First derives a new key from the state, the tag and the input under the old key, then
    /// derives a new state from the old state under the new key.
    /// </summary>
    private void UpdateRound(byte[] c, byte e)
    {
        this.mac.Attach(new ByteBuffer9(this.key));
        this.mac.ProcessBytes(this.state, 0, this.state.Length);
        this.mac.ProcessByte(e);
        if (c != null)
        {
            this.mac.ProcessBytes(c, 0, c.Length);
        }
        this.mac.DoFinal(this.key, 0);
        this.mac.Attach(new ByteBuffer9(this.key));
        this.mac.ProcessBytes(this.state, 0, this.state.Length);
        this.mac.DoFinal(this.state, 0);
    }

    public int BlockSize()
    {
        return this.state.Length * 8;
    }

    public int Encrypt(byte[] c, int e, int g, byte[] i, bool o)
    {
        int @as = g * 8;
        if (@as > MaxBitsPerRequest)
        {
            throw new ArgumentException(StringTable.xjd(-301844979) + MaxBitsPerRequest.ToString(), StringTable.xjd(-301844589));
        }
        if (this.reseedCounter > ReseedInterval)
        {
            return -1;
        }
        // When o is set, entropy and i are absorbed through Decrypt, and i is then cleared so it
        // is not mixed in a second time.
        if (o)
        {
            this.Decrypt(i);
            i = null;
        }
        if (i != null)
        {
            this.Update(i);
        }

        // With a 32-byte state and g = 40, y is 1: one block fills bytes 0–31, a second block
        // supplies bytes 32–39, and 320 bits are returned.
        byte[] v = new byte[g];
        int y = g / this.state.Length;
        this.mac.Attach(new ByteBuffer9(this.key));
        for (int z = 0; z < y; z++)
        {
            this.mac.ProcessBytes(this.state, 0, this.state.Length);
            this.mac.DoFinal(this.state, 0);
            Array.Copy(this.state, 0, v, z * this.state.Length, this.state.Length);
        }
        if (y * this.state.Length < v.Length)
        {
            this.mac.ProcessBytes(this.state, 0, this.state.Length);
            this.mac.DoFinal(this.state, 0);
            Array.Copy(this.state, 0, v, y * this.state.Length, v.Length - y * this.state.Length);
        }
        this.Update(i);
        this.reseedCounter++;
        Array.Copy(v, 0, c, e, g);
        return @as;
    }

    public void Decrypt(byte[] c)
    {
        byte[] e = ArrayCopier.acrt(this.GetEntropy(), c);
        this.Update(e);
        this.reseedCounter = 1L;
    }

    private byte[] GetEntropy()
    {
        byte[] c = this.entropySource.Read();
        // Requires securityStrength/8 bytes rounded up, so both 256 and 255 bits need 32 bytes.
        if (c.Length < (this.securityStrength + 7) / 8)
        {
            throw new InvalidOperationException(StringTable.xjd(-301844933));
        }
        return c;
    }
}
