/*
 * Computes a Keccak sponge hash over 25 lanes of 64 bits; the output size is fixed at construction
 * and the rate is 1600 minus twice that size. Bytes pass through AbsorbByte or AbsorbBytes into
 * queue, and each full block is XORed into state and permuted by PermuteState. DoFinal and
 * FinishBits pad, squeeze the digest into the caller's buffer and reset through Flush, so one
 * instance can hash several messages in turn. After padding, queue and queueBits hold squeezed
 * output not yet returned, and absorbing throws until the reset.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Permissions;

// ─────────────────────────────────────────────────────────────────────────────
// SHA3 / Keccak-p[1600,24] managed implementation
// ─────────────────────────────────────────────────────────────────────────────

internal class Sha3Digest : IByteStream, CounterModeCipher {

    /// <summary>
    /// Always a multiple of 64 below 1600, as InitSponge checks; e.g. 1088 for 256-bit output.
    /// </summary>
    protected int rateBits;                 // rate in bits
    /// <summary>
    /// While absorbing, input bits waiting in queue; while squeezing, output bits of the current
    /// block not yet returned.
    /// </summary>
    protected int queueBits;                // bits held in the queue
    /// <summary>
    /// Equals the bitLength the instance was created or reset with.
    /// </summary>
    protected internal int defaultOutputBits;   // digest size in bits
    /// <summary>
    /// Set by padding; every absorb method throws while it is set, and only InitSponge clears it.
    /// </summary>
    protected bool squeezing;
    private readonly ulong[] state = new ulong[25];   // 25-lane Keccak state
    /// <summary>
    /// 192 bytes is more than the largest rate: 128-bit output gives 1600-256 = 1344 bits, or 168
    /// bytes.
    /// </summary>
    protected byte[] queue = new byte[192];           // block accumulator

    // ── Constructors ──────────────────────────────────────────────────────────

    public Sha3Digest()              : this(288) {}

    /// <summary>
    /// E.g. the default 288 gives a 1024-bit rate, 128-byte blocks and a 36-byte digest.
    /// </summary>
    public Sha3Digest(int bitLength) { this.Initialize(bitLength); }
    /// <summary>
    /// Field initializers allocate new arrays before CopyFrom fills them, so a copy shares no
    /// arrays with its source.
    /// </summary>
    public Sha3Digest(Sha3Digest source)       { this.CopyFrom(source); }

    // ── Keccak round constants ─────────────────────────────────────────────────

    private static readonly ulong[] RoundConstants = new ulong[]
    {
        0x0000000000000001UL, 0x0000000000008082UL, 0x800000000000808aUL, 0x8000000080008000UL,
        0x000000000000808bUL, 0x0000000080000001UL, 0x8000000080008081UL, 0x8000000000008009UL,
        0x000000000000008aUL, 0x0000000000000088UL, 0x0000000080008009UL, 0x000000008000000aUL,
        0x000000008000808bUL, 0x800000000000008bUL, 0x8000000000008089UL, 0x8000000000008003UL,
        0x8000000000008002UL, 0x8000000000000080UL, 0x000000000000800aUL, 0x800000008000000aUL,
        0x8000000080008081UL, 0x8000000000008080UL, 0x0000000080000001UL, 0x8000000080008008UL
    };

    // ── Constructor helpers ────────────────────────────────────────────────────

    private void CopyFrom(Sha3Digest source)
    {
        // Element copies into this instance's own arrays mean later hashing on either object does
        // not affect the other.
        System.Array.Copy(source.state, 0, state, 0, source.state.Length);
        System.Array.Copy(source.queue, 0, queue, 0, source.queue.Length);
        rateBits = source.rateBits;
        queueBits = source.queueBits;
        defaultOutputBits = source.defaultOutputBits;
        squeezing  = source.squeezing;
    }

    // ── Public interface overrides ────────────────────────────────────────────

    [System.Runtime.CompilerServices.SpecialName]
    public virtual string AlgorithmName()
    {
        // E.g. "SHA3-256" for a 256-bit instance.
        return "SHA3-" + defaultOutputBits.ToString();
    }

    public virtual int Position()
    {
        // Digest length in bytes; DoFinal returns it as the count of bytes written.
        return defaultOutputBits >> 3;   // bytes
    }

    public virtual void ProcessByte(byte input)
    {
        this.AbsorbByte(input);
    }

    public virtual void ProcessBytes(byte[] input, int offset, int length)
    {
        this.AbsorbBytes(input, offset, length);
    }

    /// <summary>
    /// Writes Position() bytes starting at output[offset], then resets for the next message.
    /// </summary>
    public virtual int DoFinal(byte[] output, int offset)
    {
        this.SqueezeBlocks(output, offset, (long)defaultOutputBits);
        Flush();
        return Position();
    }

    /// <summary>
    /// The low partialBits bits of partialByte are absorbed before padding; 0 skips them, and
    /// values above 7 make AbsorbBits throw.
    /// </summary>
    protected virtual int FinishBits(byte[] output, int offset, byte partialByte, int partialBits)
    {
        if (partialBits > 0) this.AbsorbBits((int)partialByte, partialBits);
        this.SqueezeBlocks(output, offset, (long)defaultOutputBits);
        Flush();
        return Position();
    }

    /// <summary>
    /// Restarts with the same output size, dropping all absorbed data.
    /// </summary>
    public virtual void Flush()
    {
        this.Initialize(defaultOutputBits);
    }

    public virtual int Length()
    {
        // Block size in bytes, e.g. 136 for a 256-bit instance.
        return rateBits >> 3;   // bytes
    }

    // ── Block initialisation ──────────────────────────────────────────────────

    private void Initialize(int bitLength)
    {
        // Only the listed sizes are accepted; e.g. 256 becomes InitSponge(1600 - 512 = 1088).
        switch (bitLength)
        {
            case 128:
            case 224:
            case 256:
            case 288:
            case 384:
            case 512:
                InitSponge(1600 - (bitLength << 1));
                return;
            default:
                throw new System.ArgumentException("must be 128, 224, 256, 288, 384 or 512", "bitLength");
        }
    }

    private void InitSponge(int rate)
    {
        // Whole lanes per block are required because AbsorbBlock and ExtractBlock work in steps of
        // 64 bits.
        if (rate <= 0 || rate >= 1600 || (rate & 63) != 0)
            throw new System.InvalidOperationException("invalid rate value");
        rateBits = rate;
        System.Array.Clear(state, 0, state.Length);
        ArrayCopier.acrp(queue, (byte)0);
        queueBits = 0;
        squeezing  = false;
        // Precedence makes this (1600 - rate) >> 1, e.g. (1600-1088)/2 = 256.
        defaultOutputBits = 1600 - rate >> 1;   // capacity / 2
    }

    // ── Absorbing ─────────────────────────────────────────────────────────────

    protected void AbsorbByte(byte data)
    {
        // Byte input needs a whole number of bytes queued; once AbsorbBits has left a partial
        // byte, only padding can follow.
        if ((queueBits & 7) != 0)
            throw new System.InvalidOperationException("attempt to absorb with odd length queue");
        if (squeezing)
            throw new System.InvalidOperationException("attempt to absorb while squeezing");

        queue[queueBits >> 3] = data;
        // A full block is absorbed at once and the queue starts over.
        if ((queueBits += 8) == rateBits)
        {
            AbsorbBlock(queue, 0);
            queueBits = 0;
        }
    }

    protected void AbsorbBytes(byte[] data, int offset, int length)
    {
        if ((queueBits & 7) != 0)
            throw new System.InvalidOperationException("attempt to absorb with odd length queue");
        if (squeezing)
            throw new System.InvalidOperationException("attempt to absorb while squeezing");

        // Example with 136-byte blocks, 100 queued and 300 new: 36 fill the queue, one block goes
        // straight from data, and 128 stay queued.
        int queueBytes = queueBits >> 3;
        int rateBytes = rateBits >> 3;
        int available = rateBytes - queueBytes;

        if (length < available)
        {
            System.Array.Copy(data, offset, queue, queueBytes, length);
            queueBits += length << 3;
        }
        else
        {
            int done = 0;
            // Queued bytes must be completed and absorbed first to keep the input order; when the
            // queue is empty, full blocks are taken from data without copying.
            if (queueBytes > 0)
            {
                System.Array.Copy(data, offset, queue, queueBytes, available);
                done += available;
                AbsorbBlock(queue, 0);
            }

            int remaining;
            while ((remaining = length - done) >= rateBytes)
            {
                AbsorbBlock(data, offset + done);
                done += rateBytes;
            }

            // The tail shorter than a block is kept; setting queueBits here also discards the
            // queue content absorbed above.
            System.Array.Copy(data, offset + done, queue, 0, remaining);
            queueBits = remaining << 3;
        }
    }

    protected void AbsorbBits(int data, int bits)
    {
        if (bits < 1 || bits > 7)
            throw new System.ArgumentException("must be in the range 1 to 7", "bitLength");
        if ((queueBits & 7) != 0)
            throw new System.InvalidOperationException("attempt to absorb with odd length queue");
        if (squeezing)
            throw new System.InvalidOperationException("attempt to absorb while squeezing");

        // Bits above the requested count are masked off, and the queue byte is overwritten rather
        // than merged.
        int mask = (1 << bits) - 1;
        queue[queueBits >> 3] = (byte)(data & mask);
        queueBits += bits;
    }

    // ── Padding ───────────────────────────────────────────────────────────────

    private void PadAndSwitchToSqueezing()
    {
        // Appends a single 1 bit right after the data, low-order bit first within the current
        // byte.
        queue[queueBits >> 3] |= (byte)(1 << (queueBits & 7));

        // If that bit completes the block, the block is absorbed and the closing bit below lands
        // in a fresh block.
        if (++queueBits == rateBits)
        {
            AbsorbBlock(queue, 0);
        }
        else
        {
            int fullLanes = queueBits >> 6;
            // The partial lane is masked to the bits up to the padding bit, which drops stale
            // bytes left in queue from earlier blocks.
            int partialBits = queueBits & 63;

            int offset = 0;
            for (int lane = 0; lane < fullLanes; lane++)
            {
                state[lane] ^= ByteConverter2.bujt(queue, offset);
                offset += 8;
            }
            if (partialBits > 0)
            {
                ulong mask = (1UL << partialBits) - 1UL;
                state[fullLanes] ^= ByteConverter2.bujt(queue, offset) & mask;
            }
        }

        // Closing bit: the top bit of the last rate lane, lane (rateBits-1)>>6, e.g. 16 for 1088;
        // the permutation that follows happens in SqueezeBlocks.
        state[rateBits - 1 >> 6] ^= 0x8000000000000000UL;

        queueBits = 0;
        squeezing  = true;
    }

    // ── Squeeze ───────────────────────────────────────────────────────────────

    protected void SqueezeBlocks(byte[] output, int offset, long outputLength)
    {
        // Length is in bits but must be whole bytes.
        if ((outputLength & 7L) != 0L)
            throw new System.InvalidOperationException("outputLength not a multiple of 8");

        // Padding runs once, on the first squeeze after absorbing.
        if (!squeezing)
            this.PadAndSwitchToSqueezing();

        // Output left over from the last permuted block is served before permuting again.
        if (queueBits > 0)
        {
            int available = queueBits;
            // Precedence gives (rateBits - queueBits) >> 3, the byte where unreturned output
            // starts.
            int queueOffset = rateBits - queueBits >> 3;
            if (outputLength <= available)
            {
                ExtractQueued(queueOffset, (int)outputLength >> 3, output, offset);
                queueBits -= (int)outputLength;
                return;
            }
            ExtractQueued(queueOffset, available >> 3, output, offset);
            offset += available >> 3;
            outputLength -= available;
            queueBits = 0;
        }

        // Each full block is preceded by a permutation and written straight into output.
        while (outputLength >= rateBits)
        {
            PermuteState(state);
            ExtractBlock(output, offset);
            offset += rateBits >> 3;
            outputLength -= rateBits;
        }

        // For a final partial block the state is permuted, only the needed bytes are copied, and
        // the rest stay available. E.g. rate 1024 and a 288-bit request copy 36 bytes and leave
        // queueBits = 736.
        if (outputLength > 0L)
        {
            PermuteState(state);
            ExtractQueued(0, (int)outputLength >> 3, output, offset);
            queueBits = rateBits - (int)outputLength;
        }
    }

    private void ExtractLanes(int byteOffset, int byteCount)
    {
        // Lanes are rounded outward, and the start rounds up because a lane holding earlier bytes
        // was already written to queue. E.g. after 36 bytes, an 8-byte request gives first 5 and
        // end 6, so only lane 5 (bytes 40-47) is refreshed.
        int first = (byteOffset + 7) / 8;
        int end = (byteOffset + byteCount + 7) / 8;
        ByteConverter2.bujl(state, first, end - first, queue, first * 8);
    }

    private void ExtractBlock(byte[] output, int offset)
    {
        // Writes the rateBits>>6 rate lanes directly into the caller's buffer.
        ByteConverter2.bujl(state, 0, rateBits >> 6, output, offset);
    }

    private void ExtractQueued(int queueOffset, int count, byte[] output, int offset)
    {
        ExtractLanes(queueOffset, count);
        System.Array.Copy(queue, queueOffset, output, offset, count);
    }

    // ── Block absorption ──────────────────────────────────────────────────────

    private void AbsorbBlock(byte[] data, int offset)
    {
        // data must hold rateBits>>3 bytes from offset; each 8 bytes are XORed into one lane
        // before the permutation.
        int lanes = rateBits >> 6;
        for (int i = 0; i < lanes; i++)
        {
            state[i] ^= ByteConverter2.bujt(data, offset);
            offset += 8;
        }
        PermuteState(state);
    }

    // ── Keccak-p[1600,24] state permutation ───────────────────────────────────

    internal static void PermuteState(ulong[] lanes)
    {
        // Load state into locals for performance
        ulong a00 = lanes[0], a01 = lanes[1], a02 = lanes[2], a03 = lanes[3], a04 = lanes[4];
        // Locals avoid indexing the array inside the rounds; lanes needs at least 25 elements, and
        // static access lets any state array be permuted.
        ulong a05 = lanes[5], a06 = lanes[6], a07 = lanes[7], a08 = lanes[8], a09 = lanes[9];
        ulong a10 = lanes[10], a11 = lanes[11], a12 = lanes[12], a13 = lanes[13], a14 = lanes[14];
        ulong a15 = lanes[15], a16 = lanes[16], a17 = lanes[17], a18 = lanes[18], a19 = lanes[19];
        ulong a20 = lanes[20], a21 = lanes[21], a22 = lanes[22], a23 = lanes[23], a24 = lanes[24];

        // Each of the 24 rounds applies theta, rho with pi, chi and iota, in that order.
        for (int round = 0; round < 24; round++)
        {
            ulong t0, t1;

            // -- Theta step --
            ulong c0 = a00 ^ a05 ^ a10 ^ a15 ^ a20;
            // Column parities: c[x] is the XOR of the five lanes in column x.
            ulong c1 = a01 ^ a06 ^ a11 ^ a16 ^ a21;
            ulong c2 = a02 ^ a07 ^ a12 ^ a17 ^ a22;
            ulong c3 = a03 ^ a08 ^ a13 ^ a18 ^ a23;
            ulong c4 = a04 ^ a09 ^ a14 ^ a19 ^ a24;

            // d[x] = rot(c[x+1], 1) ^ c[x-1], indices modulo 5, XORed below into every lane of
            // column x.
            ulong d0 = BitRotator.RotateLeft(c1, 1) ^ c4;
            ulong d1 = BitRotator.RotateLeft(c2, 1) ^ c0;
            ulong d2 = BitRotator.RotateLeft(c3, 1) ^ c1;
            ulong d3 = BitRotator.RotateLeft(c4, 1) ^ c2;
            ulong d4 = BitRotator.RotateLeft(c0, 1) ^ c3;

            a00 ^= d0; a05 ^= d0; a10 ^= d0; a15 ^= d0; a20 ^= d0;
            a01 ^= d1; a06 ^= d1; a11 ^= d1; a16 ^= d1; a21 ^= d1;
            a02 ^= d2; a07 ^= d2; a12 ^= d2; a17 ^= d2; a22 ^= d2;
            a03 ^= d3; a08 ^= d3; a13 ^= d3; a18 ^= d3; a23 ^= d3;
            a04 ^= d4; a09 ^= d4; a14 ^= d4; a19 ^= d4; a24 ^= d4;

            // -- Rho + Pi combined step --
            t0 = BitRotator.RotateLeft(a01, 1);
            // Each line moves one lane to its new position with its rotation. The chain starts
            // from a01, held rotated in t0 until it lands in a10, so every source is read before
            // it is overwritten.
            a01 = BitRotator.RotateLeft(a06, 44);
            a06 = BitRotator.RotateLeft(a09, 20);
            a09 = BitRotator.RotateLeft(a22, 61);
            a22 = BitRotator.RotateLeft(a14, 39);
            a14 = BitRotator.RotateLeft(a20, 18);
            a20 = BitRotator.RotateLeft(a02, 62);
            a02 = BitRotator.RotateLeft(a12, 43);
            a12 = BitRotator.RotateLeft(a13, 25);
            a13 = BitRotator.RotateLeft(a19, 8);
            a19 = BitRotator.RotateLeft(a23, 56);
            a23 = BitRotator.RotateLeft(a15, 41);
            a15 = BitRotator.RotateLeft(a04, 27);
            a04 = BitRotator.RotateLeft(a24, 14);
            a24 = BitRotator.RotateLeft(a21, 2);
            a21 = BitRotator.RotateLeft(a08, 55);
            a08 = BitRotator.RotateLeft(a16, 45);
            a16 = BitRotator.RotateLeft(a05, 36);
            a05 = BitRotator.RotateLeft(a03, 28);
            a03 = BitRotator.RotateLeft(a18, 21);
            a18 = BitRotator.RotateLeft(a17, 15);
            a17 = BitRotator.RotateLeft(a11, 10);
            a11 = BitRotator.RotateLeft(a07, 6);
            a07 = BitRotator.RotateLeft(a10, 3);
            a10 = t0;

            // -- Chi step --
            t0 = a00 ^ (~a01 & a02); t1 = a01 ^ (~a02 & a03);
            // t0 and t1 hold the new a00 and a01 because a03 and a04 still need the old values;
            // a02, a03 and a04 are updated in that order so each reads unchanged later lanes.
            a02 ^= ~a03 & a04; a03 ^= ~a04 & a00; a04 ^= ~a00 & a01;
            a00 = t0; a01 = t1;

            t0 = a05 ^ (~a06 & a07); t1 = a06 ^ (~a07 & a08);
            a07 ^= ~a08 & a09; a08 ^= ~a09 & a05; a09 ^= ~a05 & a06;
            a05 = t0; a06 = t1;

            t0 = a10 ^ (~a11 & a12); t1 = a11 ^ (~a12 & a13);
            a12 ^= ~a13 & a14; a13 ^= ~a14 & a10; a14 ^= ~a10 & a11;
            a10 = t0; a11 = t1;

            t0 = a15 ^ (~a16 & a17); t1 = a16 ^ (~a17 & a18);
            a17 ^= ~a18 & a19; a18 ^= ~a19 & a15; a19 ^= ~a15 & a16;
            a15 = t0; a16 = t1;

            t0 = a20 ^ (~a21 & a22); t1 = a21 ^ (~a22 & a23);
            a22 ^= ~a23 & a24; a23 ^= ~a24 & a20; a24 ^= ~a20 & a21;
            a20 = t0; a21 = t1;

            // Iota: XOR round constant into lane 0
            a00 ^= RoundConstants[round];
        }

        // Write state back
        lanes[0]  = a00;  lanes[1]  = a01;  lanes[2]  = a02;  lanes[3]  = a03;  lanes[4]  = a04;
        // Writing back makes the caller's array hold the permuted state.
        lanes[5]  = a05;  lanes[6]  = a06;  lanes[7]  = a07;  lanes[8]  = a08;  lanes[9]  = a09;
        lanes[10] = a10;  lanes[11] = a11;  lanes[12] = a12;  lanes[13] = a13;  lanes[14] = a14;
        lanes[15] = a15;  lanes[16] = a16;  lanes[17] = a17;  lanes[18] = a18;  lanes[19] = a19;
        lanes[20] = a20;  lanes[21] = a21;  lanes[22] = a22;  lanes[23] = a23;  lanes[24] = a24;
    }

    // ── Copy and restore ──────────────────────────────────────────────────────

    public virtual CounterModeCipher Copy() { return new Sha3Digest(this); }

    /// <summary>
    /// other must be a Sha3Digest or the cast throws InvalidCastException; all state, queue and
    /// counters are overwritten.
    /// </summary>
    public virtual void RestoreFrom(CounterModeCipher other) { this.CopyFrom((Sha3Digest)other); }
}
