#pragma warning disable 1591

/// <summary>
/// SHA-1 digest that takes input one big-endian 32-bit word at a time: four bytes make a word,
/// sixteen words make a 64-byte block.
/// </summary>
internal sealed class Sha1Digest
{
    private byte[] _buffer;
    private int _bufferOffset;
    private long _byteCount;

    private const int BlockSize = 16 * 4;

    // Magic initialization constants.
    private const uint m_h0 = 0x67452301;
    private const uint m_h1 = 0xEFCDAB89;
    private const uint m_h2 = 0x98BADCFE;
    private const uint m_h3 = 0x10325476;
    private const uint m_h4 = 0xC3D2E1F0;

    // Maintains the state of the message digest operation, including
    // the value of each word.
    private uint A, B, C, D, E;

    // Temporary buffer of intermediate results.
    private readonly uint[] X = new uint[80];
    private int xOff;

    /// <summary>
    /// Constructs a new instance of the SHA1 message digest object.
    /// </summary>
    public Sha1Digest()
    {
        // Holds one partial word. Update and UpdateRange flush it whenever all 4 bytes are filled.
        _buffer = new byte[4];
        Reset();
    }

    /// <summary>
    /// Copy constructor.  This will copy the state of the provided message
    /// digest.
    /// </summary>
    public Sha1Digest(Sha1Digest t)
    {
        CopyFrom(t);
    }

    /// <summary>
    /// Adds the given byte to the message digest.
    /// </summary>
    /// <param name="bValue">
    /// The value to add to the message digest.
    /// </param>
    public void Update(
        byte bValue)
    {
        _buffer[_bufferOffset++] = bValue;
        if (_bufferOffset == _buffer.Length)
        {
            ProcessWord(_buffer, 0);
            _bufferOffset = 0;
        }
        _byteCount++;
    }

    /// <summary>
    /// Adds the given bytes to the message digest.
    /// </summary>
    public void UpdateRange(
        byte[] bValue,
        int offset, int len)
    {
        // A negative length counts as zero, so nothing is added.
        len = System.Math.Max(0, len);

        int i = 0;
        // First tops up a partial word left by an earlier call, so later words line up with 4-byte
        // boundaries.
        if (_bufferOffset != 0)
        {
            for (; i < len; )
            {
                _buffer[_bufferOffset++] = bValue[offset + i++];

                if (_bufferOffset == 4)
                {
                    ProcessWord(_buffer, 0);
                    _bufferOffset = 0;
                    break;
                }
            }
        }

        // Rounds the remaining count down to whole words. Example: i = 1, len = 11 gives limit =
        // (10 & ~3) + 1 = 9, so words start at 1 and 5, and bytes 9 and 10 go to the buffer.
        int limit = ((len - i) & ~3) + i;
        for (; i < limit; i += 4)
        {
            ProcessWord(bValue, offset + i);
        }

        while (i < len)
        {
            _buffer[_bufferOffset++] = bValue[offset + i++];
        }

        // Counts the caller's bytes only, so padding added in Finish does not change the encoded
        // length.
        _byteCount += len;
    }

    /// <summary>
    /// Closes the message digest.  This should be called when there is no
    /// more data to be added to the message digest.
    /// </summary>
    public void Finish()
    {
        // The message length in bits is captured before padding, which itself calls Update and
        // raises _byteCount.
        long bitLength = (_byteCount << 3);

        //
        // add the padding - less then 64 bytes to do
        //
        Update((byte)128);
        // Zero bytes go in until the 0x80 byte's word is complete. Any further padding is whole
        // zero words already held in X.
        while (_bufferOffset != 0)
            Update((byte)0);


        //
        // do the final block
        //

        AddLength(bitLength);

        ProcessBlock();
    }

    /// <summary>
    /// Returns the message digest block size, in bytes.
    /// </summary>
    public int GetBlockSize()
    {
        return BlockSize;
    }

    /// <summary>
    /// Copies the state of the supplied message digest object to this one
    /// overwriting the state of the latter.
    /// </summary>
    private void CopyFrom(Sha1Digest t)
    {
        _buffer = new byte[t._buffer.Length];
        System.Buffer.BlockCopy(
            t._buffer, 0,
            _buffer, 0,
            t._buffer.Length
        );

        _bufferOffset = t._bufferOffset;
        _byteCount = t._byteCount;
        A = t.A;
        B = t.B;
        C = t.C;
        D = t.D;
        E = t.E;

        System.Array.Copy(t.X, 0, X, 0, t.X.Length);
        xOff = t.xOff;
    }

    /// <summary>
    /// Returns the message digest size in bytes.
    /// </summary>
    public int GetDigestLength()
    {
        return 20;
    }

    /// <summary>
    /// As bytes are given, we process them into the buffer until it is
    /// full - at which point we process the entire buffer.
    /// </summary>
    public void ProcessWord(byte[] m, int mOff)
    {
        // Words are read big-endian, as SHA-1 requires.
        X[xOff] = ReadUInt32BigEndian(m, mOff);

        if (++xOff == 16)
        {
            ProcessBlock();
        }
    }

    /// <summary>
    /// Adds the available length to the buffer.
    /// </summary>
    public void AddLength(long e)
    {
        // Words 14 and 15 hold the 64-bit bit length. If a word already sits in slot 15, that
        // block is processed first, and the length goes into a fresh zero block.
        if (xOff > 14)
        {
            ProcessBlock();
        }

        X[14] = (uint)(e >> 32);
        X[15] = (uint)(e >> 0);
    }

    /// <summary>
    /// Close the hash.  We return the digest and re-initialise ourselves.
    /// </summary>
    public int DoFinal(byte[] output, int outOffset)
    {
        // Pads and processes the last block. The output needs 20 bytes from outOffset; the digest
        // resets afterwards so it can be reused.
        Finish();

        WriteUInt32BigEndian(A, output, outOffset + 0);
        WriteUInt32BigEndian(B, output, outOffset + 4);
        WriteUInt32BigEndian(C, output, outOffset + 8);
        WriteUInt32BigEndian(D, output, outOffset + 12);
        WriteUInt32BigEndian(E, output, outOffset + 16);

        Reset();

        return 20;
    }

    /// <summary>
    /// initialise the the digest
    /// </summary>
    public void Reset()
    {
        _byteCount = 0;
        _bufferOffset = 0;
        System.Array.Clear(_buffer, 0, _buffer.Length);

        //
        // initialize the SHA1 magic
        //
        A = m_h0;
        B = m_h1;
        C = m_h2;
        D = m_h3;
        E = m_h4;

        xOff = 0;
        System.Array.Clear(X, 0, X.Length);
    }

    private static uint Choose(uint x, uint y, uint z)
    {
        return (x & y) | (~x & z);
    }

    private static uint Parity(uint x, uint y, uint z)
    {
        return x ^ y ^ z;
    }

    private static uint Majority(uint x, uint y, uint z)
    {
        return (x & y) | (x & z) | (y & z);
    }

    private void ProcessBlock()
    {
        uint aa, bb, cc, dd, ee;
        int cnt;
        // Expands the 16 message words into 80 schedule words, each rotated left by one bit.
        for (cnt = 16; cnt < 80; cnt++)
        {
            uint t = X[cnt - 3] ^ X[cnt - 8] ^ X[cnt - 14] ^ X[cnt - 16];
            X[cnt] = (t << 1) | (t >> 31);
        }

        aa = A;
        bb = B;
        cc = C;
        dd = D;
        ee = E;

        cnt = 0;
        // Four groups of 80 rounds, 20 each, all using the same constant. Each pass does five
        // rounds and rotates the roles of the working variables, so no values need to be swapped.
        for (int i = 0; i < 4; i++)
        {
            ee +=
                ((aa << 5) | (aa >> 27)) + Choose(bb, cc, dd) + X[cnt++] + K1;
            bb = (bb << 30) | (bb >> 2);
            dd +=
                ((ee << 5) | (ee >> 27)) + Choose(aa, bb, cc) + X[cnt++] + K1;
            aa = (aa << 30) | (aa >> 2);
            cc +=
                ((dd << 5) | (dd >> 27)) + Choose(ee, aa, bb) + X[cnt++] + K1;
            ee = (ee << 30) | (ee >> 2);
            bb +=
                ((cc << 5) | (cc >> 27)) + Choose(dd, ee, aa) + X[cnt++] + K1;
            dd = (dd << 30) | (dd >> 2);
            aa +=
                ((bb << 5) | (bb >> 27)) + Choose(cc, dd, ee) + X[cnt++] + K1;
            cc = (cc << 30) | (cc >> 2);
        }

        for (int i = 0; i < 4; i++)
        {
            ee +=
                ((aa << 5) | (aa >> 27)) + Parity(bb, cc, dd) + X[cnt++] + K2;
            bb = (bb << 30) | (bb >> 2);
            dd +=
                ((ee << 5) | (ee >> 27)) + Parity(aa, bb, cc) + X[cnt++] + K2;
            aa = (aa << 30) | (aa >> 2);
            cc +=
                ((dd << 5) | (dd >> 27)) + Parity(ee, aa, bb) + X[cnt++] + K2;
            ee = (ee << 30) | (ee >> 2);
            bb +=
                ((cc << 5) | (cc >> 27)) + Parity(dd, ee, aa) + X[cnt++] + K2;
            dd = (dd << 30) | (dd >> 2);
            aa +=
                ((bb << 5) | (bb >> 27)) + Parity(cc, dd, ee) + X[cnt++] + K2;
            cc = (cc << 30) | (cc >> 2);
        }

        for (int i = 0; i < 4; i++)
        {
            ee +=
                ((aa << 5) | (aa >> 27)) + Majority(bb, cc, dd) + X[cnt++] + K3;
            bb = (bb << 30) | (bb >> 2);
            dd +=
                ((ee << 5) | (ee >> 27)) + Majority(aa, bb, cc) + X[cnt++] + K3;
            aa = (aa << 30) | (aa >> 2);
            cc +=
                ((dd << 5) | (dd >> 27)) + Majority(ee, aa, bb) + X[cnt++] + K3;
            ee = (ee << 30) | (ee >> 2);
            bb +=
                ((cc << 5) | (cc >> 27)) + Majority(dd, ee, aa) + X[cnt++] + K3;
            dd = (dd << 30) | (dd >> 2);
            aa +=
                ((bb << 5) | (bb >> 27)) + Majority(cc, dd, ee) + X[cnt++] + K3;
            cc = (cc << 30) | (cc >> 2);
        }

        for (int i = 0; i < 4; i++)
        {
            ee +=
                ((aa << 5) | (aa >> 27)) + Parity(bb, cc, dd) + X[cnt++] + K4;
            bb = (bb << 30) | (bb >> 2);
            dd +=
                ((ee << 5) | (ee >> 27)) + Parity(aa, bb, cc) + X[cnt++] + K4;
            aa = (aa << 30) | (aa >> 2);
            cc +=
                ((dd << 5) | (dd >> 27)) + Parity(ee, aa, bb) + X[cnt++] + K4;
            ee = (ee << 30) | (ee >> 2);
            bb +=
                ((cc << 5) | (cc >> 27)) + Parity(dd, ee, aa) + X[cnt++] + K4;
            dd = (dd << 30) | (dd >> 2);
            aa +=
                ((bb << 5) | (bb >> 27)) + Parity(cc, dd, ee) + X[cnt++] + K4;
            cc = (cc << 30) | (cc >> 2);
        }

        A += aa;
        B += bb;
        C += cc;
        D += dd;
        E += ee;

        // Clearing only the first 16 words is enough, because words 16 to 79 are rebuilt from them
        // for every block.
        xOff = 0;
        System.Array.Clear(X, 0, 16);
    }

    private const uint K1 = 0x5a827999;
    private const uint K2 = 0x6ed9eba1;
    private const uint K3 = 0x8f1bbcdc;
    private const uint K4 = 0xca62c1d6;

    private static void WriteUInt32BigEndian(uint word, byte[] outBytes, int outOff)
    {
        outBytes[outOff] = (byte)(word >> 24);
        outBytes[outOff + 1] = (byte)(word >> 16);
        outBytes[outOff + 2] = (byte)(word >> 8);
        outBytes[outOff + 3] = (byte)word;
    }

    private static uint ReadUInt32BigEndian(byte[] inBytes, int inOff)
    {
        return
            (((uint)inBytes[inOff]) << 24)
            | ((uint)inBytes[inOff + 1] << 16)
            | ((uint)inBytes[inOff + 2] << 8)
            | ((uint)inBytes[inOff + 3]);
    }

    public Sha1Digest Clone()
    {
        return new Sha1Digest(this);
    }

    public void Assign(Sha1Digest quad)
    {
        CopyFrom(quad);
    }
}
