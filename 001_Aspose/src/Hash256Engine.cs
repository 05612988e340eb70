/*
 * Computes a 32-byte digest over a byte stream by repeatedly encrypting with a CipherEngine6
 * instance. Input is gathered into a 32-byte buffer. Each full buffer is added into a running
 * 256-bit checksum and folded into the 32-byte state by CompressBlock. DoFinal pads the last
 * partial block with zeros, compresses a block carrying the bit length and then the checksum,
 * copies the state out and calls Flush, so the same instance can hash again. Clone and
 * CopyStateFrom duplicate the running state, so a partial hash can be forked.
 */
using System;
using System.Collections.Generic;

internal sealed class Hash256Engine : IByteStream, CounterModeCipher
{
    private int bufferOffset;
    private ulong byteCount = 0L;
    private byte[] key;

    public Hash256Engine()
    {
        key = CipherEngine6.bnlx(StringTable.xjd(-301819355));
        cipher.Init(true, new BufferedSegment(null, key));
        Flush();
    }
    public Hash256Engine(byte[] passwordBytes)
    {
        key = ArrayCopier.acrp(passwordBytes);
        cipher.Init(true, new BufferedSegment(null, key));
        Flush();
    }
    /// <summary>
    /// Copy constructor used by Clone; all running state comes from CopyStateFrom.
    /// </summary>
    public Hash256Engine(Hash256Engine source)
    {
        CopyStateFrom(source);
    }

    #region CounterModeCipher Members

    [System.Runtime.CompilerServices.SpecialName]
    public string AlgorithmName() { return StringTable.xjd(-301819373); }

    public int Position() { return 32; }

    /*
     * Update the message digest by adding a single byte.
     *
     * @param in the input byte to be entered.
     */
    public void ProcessByte(byte inp)
    {
        // Reaching 32 bytes triggers a compress and a reset, so bufferOffset stays below 32
        // between calls.
        this.buffer[this.bufferOffset++] = inp;

        if (bufferOffset == this.buffer.Length)
        {
            this.AddToChecksum(this.buffer);
            this.CompressBlock(buffer, 0);
            bufferOffset = 0;
        }

        this.byteCount++;
    }

    /*
     * Update the message digest with a block of bytes.
     *
     * @param in the byte array containing the data.
     * @param inOff the offset into the byte array where the data starts.
     * @param len the length of the data.
     */
    public void ProcessBytes(byte[] bytes, int off, int len)
    {
        //
        // fill the current word
        //
        while ((this.bufferOffset != 0) && (len > 0))
        {
            // Drains byte by byte only while a partial block is pending, so the next loop starts
            // on a block boundary.
            this.ProcessByte(bytes[off]);

            off++;
            len--;
        }

        //
        // process whole words.
        //
        while (len >= this.buffer.Length)
        {
            // Whole blocks bypass ProcessByte, so byteCount is advanced here by 32 per block.
            // Example: with an empty buffer and len 70, two blocks are compressed here and the
            // last 6 bytes go to the remainder loop.
            Array.Copy(bytes, off, buffer, 0, buffer.Length);

            this.AddToChecksum(this.buffer);
            this.CompressBlock(this.buffer, 0);

            off += this.buffer.Length;
            len -= this.buffer.Length;
            this.byteCount += (uint)this.buffer.Length;
        }

        //
        // load in the remainder.
        //
        while (len > 0)
        {
            this.ProcessByte(bytes[off]);

            off++;
            len--;
        }
    }

    private byte[] transposed = new byte[32];
    /// <summary>
    /// Output byte 4j+r is input byte 8r+j, which interleaves the four 8-byte quarters column-wise;
    /// the result lives in a shared field that the next call overwrites.
    /// </summary>
    private byte[] Transpose(byte[] b32)
    {

        int k = 0;
        for (int j = 0; j < 8; j++)
        {
            transposed[k++] = b32[j];
            transposed[k++] = b32[8 + j];
            transposed[k++] = b32[16 + j];
            transposed[k++] = b32[24 + j];
        }
        return transposed;
    }

    private byte[] shifted = new byte[8];
    /// <summary>
    /// Treats b32 as four 8-byte words w0..w3 and rewrites it in place as w1, w2, w3, w0^w1; it
    /// returns the same array, not a copy.
    /// </summary>
    private byte[] Shift(byte[] b32)
    {
        for (int j = 0; j < 8; j++)
        {
            shifted[j] = (byte)(b32[j] ^ b32[j + 8]);
        }

        Array.Copy(b32, 8, b32, 0, 24);
        Array.Copy(shifted, 0, b32, 24, 8);

        return b32;
    }

    /// <summary>
    /// Rekeys the cipher with b64 and encrypts pIn at pInOff into b32 at b32Off.
    /// </summary>
    private void EncryptBlock(byte[] b64, byte[] b32, int b32Off, byte[] pIn, int pInOff)
    {
        cipher.Init(true, new ByteBuffer9(b64));
        cipher.ProcessBlock(pIn, pInOff, b32, b32Off);
    }

    internal short[] wordsIn = new short[16];
    internal short[] wordsOut = new short[16];
    /// <summary>
    /// Reads sixteen little-endian 16-bit words, shifts words 1..15 down one slot, puts the XOR of
    /// words 0, 1, 2, 3, 12 and 15 into slot 15, and writes the result back in place.
    /// </summary>
    private void MixWords(byte[] blockB)
    {
        ToWords(blockB, this.wordsIn);
        this.wordsOut[15] = (short)(this.wordsIn[0] ^ this.wordsIn[1] ^ this.wordsIn[2] ^ this.wordsIn[3] ^ this.wordsIn[12] ^ this.wordsIn[15]);
        Array.Copy(this.wordsIn, 1, this.wordsOut, 0, 15);
        FromWords(wordsOut, blockB);
    }

    internal byte[] output = new byte[32];
    private byte[] block = new byte[32];
    byte[] state = new byte[32];
    internal byte[] leftHalf = new byte[32];
    internal byte[] rightHalf = new byte[32];
    internal byte[] mixed = new byte[32];
    /// <summary>
    /// Keys come from the old state (leftHalf) and the block (rightHalf): the first from their XOR,
    /// the next three after further shifts. Key iter encrypts state bytes iter*8 onward into output
    /// at the same offset. Output is then mixed with the block and the old state over 12, 1 and 61
    /// MixWords rounds before it becomes the new state.
    /// </summary>
    private void CompressBlock(byte[] seed, int seedOff)
    {
        Array.Copy(seed, seedOff, this.block, 0, 32);
        this.state.CopyTo(this.leftHalf, 0);
        this.block.CopyTo(this.rightHalf, 0);

        for (int i = 0; i < 32; i++)
            mixed[i] = (byte)(leftHalf[i] ^ rightHalf[i]);

        EncryptBlock(Transpose(this.mixed), this.output, 0, this.state, 0);

        for (int iter = 1; iter < 4; iter++)
        {
            // tmp is leftHalf itself, so the XOR updates leftHalf in place; constants[1] and [3]
            // stay zero after Flush, so only iter 2 changes it.
            var tmp = Shift(this.leftHalf);
            for (int j = 0; j < 32; j++)
                this.leftHalf[j] = (byte)(tmp[j] ^ this.constants[iter][j]);

            // rightHalf is shifted twice per round, leftHalf once.
            this.rightHalf = Shift(Shift(rightHalf));

            for (int j = 0; j < 32; j++)
                this.mixed[j] = (byte)(leftHalf[j] ^ this.rightHalf[j]);

            EncryptBlock(Transpose(this.mixed), this.output, iter * 8, this.state, (iter * 8));
        }

        for (int i = 0; i < 12; i++)
            this.MixWords(this.output);

        for (int j = 0; j < 32; j++)
            this.output[j] = (byte)(this.output[j] ^ this.block[j]);

        this.MixWords(this.output);      

        for (int j = 0; j < 32; j++)
            this.output[j] = (byte)(this.state[j] ^ this.output[j]);

        for (int i = 0; i < 61; i++)
            this.MixWords(this.output);

        // The state is replaced only now, because the steps above still read the old state.
        Array.Copy(this.output, 0, this.state, 0, this.state.Length);
    }

    byte[] lengthBlock = new byte[32];
    /// <summary>
    /// The bit count is taken before padding, so the zeros added below are not counted: 40 input
    /// bytes give 320 bits although 24 padding bytes follow. Padding runs through ProcessByte, so
    /// it also enters the checksum; an empty buffer adds no padding block.
    /// </summary>
    private void Finish()
    {
        ByteConverter2.bujl(this.byteCount * 8, this.lengthBlock);
        while (this.bufferOffset != 0)
        {
            this.ProcessByte((byte)0);
        }

        this.CompressBlock(this.lengthBlock, 0);
        this.CompressBlock(this.checksum, 0);
    }

    /*
     * Close the digest, producing the final digest value. The doFinal
     * call leaves the digest reset.
     *
     * @param out the array the digest is to be copied into.
     * @param outOff the offset into the out array the digest is to start at.
     */
    public int DoFinal(byte[] bytes, int off)
    {
        // Writes 32 bytes at off, so bytes needs at least off+32 elements.
        this.Finish();
        this.state.CopyTo(bytes, off);
        this.Flush();

        return 32;
    }

    /// <summary>
    /// Resets the running state; the key and the cipher object are kept, constants[2] is reloaded
    /// from InitialConstant, and constants[1] and [3] return to zero.
    /// </summary>
    public void Flush()
    {
        this.byteCount = 0;
        this.bufferOffset = 0;

        System.Array.Clear(this.state, 0, this.state.Length);
        System.Array.Clear(this.lengthBlock, 0, this.lengthBlock.Length);
        System.Array.Clear(this.block, 0, this.block.Length);
        System.Array.Clear(this.constants[1], 0, this.constants[1].Length);
        System.Array.Clear(this.constants[3], 0, this.constants[3].Length);
        System.Array.Clear(this.checksum, 0, this.checksum.Length);
        System.Array.Clear(this.buffer, 0, this.buffer.Length);
        InitialConstant.CopyTo(this.constants[2], 0);
    }

    private byte[] checksum = new byte[32];

    private byte[][] constants = CreateConstants();

    private byte[] buffer = new byte[32];

    private static readonly byte[] InitialConstant = new byte[]{
        (byte)0x00, (byte)0xff, (byte)0x00, (byte)0xff, (byte)0x00, (byte)0xff, (byte)0x00, (byte)0xff,
        (byte)0xff, (byte)0x00, (byte)0xff, (byte)0x00, (byte)0xff, (byte)0x00, (byte)0xff, (byte)0x00,
        (byte)0x00, (byte)0xff, (byte)0xff, (byte)0x00, (byte)0xff, (byte)0x00, (byte)0x00, (byte)0xff,
        (byte)0xff, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0xff, (byte)0xff, (byte)0x00, (byte)0xff, };

    private static byte[][] CreateConstants()
    {
        byte[][] result = new byte[4][];
        for (int i = 0; i < 4; i++)
        {
            result[i] = new byte[32];
        }
        return result;
    }

    private readonly BlockCipher2 cipher = new CipherEngine6();

    /// <summary>
    /// A non-Hash256Engine argument makes the cast throw InvalidCastException. The key array is
    /// shared with the source, while the state, checksum, buffer and constants are copied into this
    /// instance's own arrays.
    /// </summary>
    public void CopyStateFrom(CounterModeCipher srco)
    {
        Hash256Engine src = (Hash256Engine)srco;

        key = src.key;
        cipher.Init(true, new BufferedSegment(null, key));
        Flush();

        Array.Copy(src.state, 0, this.state, 0, src.state.Length);
        Array.Copy(src.lengthBlock, 0, this.lengthBlock, 0, src.lengthBlock.Length);
        Array.Copy(src.block, 0, this.block, 0, src.block.Length);
        Array.Copy(src.checksum, 0, this.checksum, 0, src.checksum.Length);
        Array.Copy(src.constants[1], 0, this.constants[1], 0, src.constants[1].Length);
        Array.Copy(src.constants[2], 0, this.constants[2], 0, src.constants[2].Length);
        Array.Copy(src.constants[3], 0, this.constants[3], 0, src.constants[3].Length);

        Array.Copy(src.buffer, 0, this.buffer, 0, src.buffer.Length);

        this.bufferOffset = src.bufferOffset;
        this.byteCount = src.byteCount;

    }


    /// <summary>
    /// Adds the block as a 256-bit little-endian integer; the carry out of the top byte is dropped,
    /// so the sum wraps. Example: byte 0 of 0xF0 plus 0x20 gives 0x10 and carries 1 into byte 1.
    /// </summary>
    private void AddToChecksum(byte[] longer)
    {
        int c = 0;
        for (int i = 0; i != this.checksum.Length; i++)
        {
            int sum = (this.checksum[i] & 0xff) + (longer[i] & 0xff) + c;

            this.checksum[i] = (byte)sum;
            c = sum >> 8;
        }
    }

    /// <summary>
    /// Byte 2i is the low half and byte 2i+1 the high half of word i.
    /// </summary>
    private static void ToWords(byte[] inp, short[] outp)
    {
        for (int i = 0; i < (inp.Length / 2); i++)
            outp[i] = (short)((inp[i * 2 + 1] << 8) & 0xff00 | inp[i * 2] & 0xff);
    }

    private static void FromWords(short[] inp, byte[] outp)
    {
        for (int i = 0; i < (outp.Length / 2); i++)
        {
            // The sign-extending cast leaves the original high byte in bits 8 to 15, so the byte
            // cast recovers it even for negative words.
            outp[i * 2 + 1] = (byte)((uint)inp[i] >> 8);
            outp[i * 2] = (byte)inp[i];
        }
    }
    #endregion

 	/// <summary>
 	/// Same digest size as Position and the count DoFinal writes.
 	/// </summary>
 	public int Length() { return 32; }

	public CounterModeCipher Clone()
	{
		return new Hash256Engine(this);
	}
}
