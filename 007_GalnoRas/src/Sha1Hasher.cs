/// <summary>
/// Computes a SHA-1 digest of a byte array in one call. ComputeHash feeds the data to Update, which
/// runs ProcessBlock on each full 64-byte block and keeps the tail in a buffer. Finish pads that
/// tail with ProcessFinalBlock and serializes the five state words to 20 big-endian bytes.
/// Initialize then resets the chaining state and counters so the same instance can hash again. The
/// state, buffer and word schedule are reused instance fields, so each call overwrites the previous
/// call's working data.
/// </summary>
internal sealed class Sha1Hasher
{
    /// <summary>
    /// The five 32-bit chaining words. Each processed block adds its result into them, and Finish
    /// reads them as the digest.
    /// </summary>
    private uint[] state;
    /// <summary>
    /// Bytes already compressed, counted in whole 64-byte blocks by ProcessBlock. The buffered tail
    /// is added only when padding.
    /// </summary>
    private long processedLength;
    /// <summary>
    /// Holds a partial block of fewer than 64 bytes between Update and Finish; bufferLength says
    /// how many of its bytes are valid.
    /// </summary>
    private byte[] buffer;
    private int bufferLength;
    /// <summary>
    /// The 80-word message schedule, rebuilt for every block.
    /// </summary>
    private uint[] words;
    /// <summary>
    /// The last digest returned. Finish allocates a new array each time, so later calls replace
    /// this field but not arrays already handed out.
    /// </summary>
    private byte[] hash;

    /// <summary>
    /// Allocates the fixed-size working arrays once and sets the starting chaining values.
    /// </summary>
    public Sha1Hasher()
    {
        this.state = new uint[5];
        this.buffer = new byte[64];
        this.words = new uint[80];
        this.Initialize();
    }

    /// <summary>
    /// Null input throws. An empty array is valid and yields the digest of zero bytes: Update does
    /// nothing, and Finish pads the empty tail into one block.
    /// </summary>
    public byte[] ComputeHash(byte[] data)
    {
        if (data == null)
        {
            throw new System.ArgumentNullException("input");
        }
        // Only one Update runs per hash, so the buffer is empty when it starts.
        this.Update(data, 0, data.Length);
        this.hash = this.Finish();
        // Resets after finishing so the next ComputeHash starts from the initial state instead of
        // continuing this message.
        this.Initialize();
        return this.hash;
    }

    /// <summary>
    /// Works in three phases: top up a partly filled buffer, compress every whole block directly
    /// from data, then keep the remainder. For example, with an empty buffer and 150 bytes, the
    /// blocks at 0 and 64 are compressed and 22 bytes go to the buffer.
    /// </summary>
    private void Update(byte[] data, int offset, int length)
    {
        int k;
        if (this.bufferLength != 0)
        {
            // Too little input to complete a block, so append it and wait for more.
            if (length < 64 - this.bufferLength)
            {
                System.Array.Copy(data, offset, this.buffer, this.bufferLength, length);
                this.bufferLength += length;
                return;
            }
            // Fill the buffer to exactly 64 bytes, compress it, then continue with what is left of
            // data.
            k = 64 - this.bufferLength;
            System.Array.Copy(data, offset, this.buffer, this.bufferLength, k);
            this.ProcessBlock(this.buffer, 0);
            this.bufferLength = 0;
            offset += k;
            length -= k;
        }
        k = 0;
        // The limit rounds length down to a multiple of 64, so only full blocks are read from
        // data.
        while (k < length - length%64)
        {
            this.ProcessBlock(data, offset + k);
            k += 64;
        }
        if (length%64 != 0)
        {
            // The source index is offset plus the whole-block part, which is the first byte after
            // the last full block.
            System.Array.Copy(data, length - length%64 + offset,
                this.buffer, 0, length%64);
            this.bufferLength = length%64;
        }
    }

    /// <summary>
    /// Compresses the padded tail, then writes each state word most significant byte first. A word
    /// 0x11223344 becomes bytes 0x11, 0x22, 0x33 and 0x44 at positions 4i to 4i+3.
    /// </summary>
    private byte[] Finish()
    {
        var
        array = new
         byte[20];
        // Must run before state is read, since it compresses the last one or two blocks.
        this.ProcessFinalBlock(this.buffer, 0, this.bufferLength);
        for (var
            i = 0; i < 5; i++)
        {
            for (var
                j = 0; j < 4; j++)
            {
                array[i*4 + j] =
                    (byte)
                        ((int) (this.state[i] >> 8*(3 - j))&255);
            }
        }
        return array;
    }

    /// <summary>
    /// Zeroes both counters and loads the fixed SHA-1 starting values into state. It is called from
    /// the constructor and after every hash.
    /// </summary>
    private void Initialize()
    {
        this.processedLength = 0L;
        this.bufferLength = 0;
        this.state[0] = 1732584193u;
        this.state[1] = 4023233417u;
        this.state[2] = 2562383102u;
        this.state[3] = 271733878u;
        this.state[4] = 3285377520u;
    }

    /// <summary>
    /// Compresses one 64-byte block starting at offset into state. The caller must ensure that 64
    /// bytes are available from offset.
    /// </summary>
    private void ProcessBlock(byte[] source, int offset)
    {
        // Counted before compression. ProcessFinalBlock reads this counter before its own
        // ProcessBlock calls, so the padding blocks never enter the encoded length.
        this.processedLength += 64L;
        for (var
            i = 0; i < 16; i++)
        {
            var
            index = offset + 4*i;
            // Words 0 to 15 are the block's bytes read four at a time, big-endian: bytes 0x01,
            // 0x02, 0x03 and 0x04 give 0x01020304.
            this.words[i] =
                (uint)
                    ((int) source[index] << 24 |
                     (int) source[index + 1] << 16 |
                     (int) source[index + 2] << 8 | (int) source[index + 3]);
        }
        // Words 16 to 79 are the XOR of four earlier words rotated left by one bit, which
        // shiftedLeft | shiftedRight implements on uint.
        for (var
            i = 16; i < 80; i++)
        {
            var
            mixed = this.words[i - 3] ^ this.words[i - 8] ^ this.words[i - 14] ^
                   this.words[i - 16];
            var
            shiftedLeft = mixed << 1;
            var
            shiftedRight = mixed >> 31;
            this.words[i] = shiftedLeft | shiftedRight;
        }
        // Work on copies so that state changes only once, through the additions at the end.
        var
        regA = this.state[0];
        var
        regB = this.state[1];
        var
        regC = this.state[2];
        var
        regD = this.state[3];
        var
        regE = this.state[4];
        // Eighty unrolled steps follow. Instead of shifting five registers at each step, the roles
        // rotate. Each step adds into the fifth register a left rotation by 5 of one register, a
        // mix of three others, a round constant and one schedule word. It then rotates one
        // register left by 30, written as x << 30 | x >> 2.
        regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) +
                 1518500249u + this.words[0]);
        regB = (regB << 30 | regB >> 2);
        // Steps 0 to 19 use (x ^ y) & s ^ y, which takes each bit from x where s is 1 and from y
        // where s is 0. For example, s=1100, x=1010 and y=0110 give 1100 & 1100 = 1100, and 1100 ^
        // 0110 = 1010.
        regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) +
                 1518500249u + this.words[1]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) +
                 1518500249u + this.words[2]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) +
                 1518500249u + this.words[3]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) +
                 1518500249u + this.words[4]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) +
                 1518500249u + this.words[5]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) +
                 1518500249u + this.words[6]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) +
                 1518500249u + this.words[7]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) +
                 1518500249u + this.words[8]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) +
                 1518500249u + this.words[9]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) +
                 1518500249u + this.words[10]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) +
                 1518500249u + this.words[11]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) +
                 1518500249u + this.words[12]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) +
                 1518500249u + this.words[13]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) +
                 1518500249u + this.words[14]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) +
                 1518500249u + this.words[15]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) +
                 1518500249u + this.words[16]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) +
                 1518500249u + this.words[17]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) +
                 1518500249u + this.words[18]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) +
                 1518500249u + this.words[19]);
        regC = (regC << 30 | regC >> 2);
        // Steps 20 to 39 switch to a plain three-way XOR and the second round constant.
        regE += (regA << 5 | regA >> 27) + (regB ^ regC ^ regD) +
                1859775393u + this.words[20];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA ^ regB ^ regC) +
                1859775393u + this.words[21];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE ^ regA ^ regB) +
                1859775393u + this.words[22];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD ^ regE ^ regA) +
                1859775393u + this.words[23];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC ^ regD ^ regE) +
                1859775393u + this.words[24];
        regC = (regC << 30 | regC >> 2);
        regE += (regA << 5 | regA >> 27) + (regB ^ regC ^ regD) +
                1859775393u + this.words[25];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA ^ regB ^ regC) +
                1859775393u + this.words[26];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE ^ regA ^ regB) +
                1859775393u + this.words[27];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD ^ regE ^ regA) +
                1859775393u + this.words[28];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC ^ regD ^ regE) +
                1859775393u + this.words[29];
        regC = (regC << 30 | regC >> 2);
        regE += (regA << 5 | regA >> 27) + (regB ^ regC ^ regD) +
                1859775393u + this.words[30];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA ^ regB ^ regC) +
                1859775393u + this.words[31];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE ^ regA ^ regB) +
                1859775393u + this.words[32];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD ^ regE ^ regA) +
                1859775393u + this.words[33];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC ^ regD ^ regE) +
                1859775393u + this.words[34];
        regC = (regC << 30 | regC >> 2);
        regE += (regA << 5 | regA >> 27) + (regB ^ regC ^ regD) +
                1859775393u + this.words[35];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA ^ regB ^ regC) +
                1859775393u + this.words[36];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE ^ regA ^ regB) +
                1859775393u + this.words[37];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD ^ regE ^ regA) +
                1859775393u + this.words[38];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC ^ regD ^ regE) +
                1859775393u + this.words[39];
        regC = (regC << 30 | regC >> 2);
        // Steps 40 to 59 use the majority function: a result bit is 1 when at least two of the
        // three inputs have it set.
        regE += (regA << 5 | regA >> 27) + (regB & regC | regB & regD |
                                            regC & regD) + 2400959708u +
                this.words[40];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA & regB | regA & regC |
                                            regB & regC) + 2400959708u +
                this.words[41];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE & regA | regE & regB |
                                            regA & regB) + 2400959708u +
                this.words[42];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD & regE | regD & regA |
                                            regE & regA) + 2400959708u +
                this.words[43];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC & regD | regC & regE |
                                            regD & regE) + 2400959708u +
                this.words[44];
        regC = (regC << 30 | regC >> 2);
        regE += (regA << 5 | regA >> 27) + (regB & regC | regB & regD |
                                            regC & regD) + 2400959708u +
                this.words[45];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA & regB | regA & regC |
                                            regB & regC) + 2400959708u +
                this.words[46];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE & regA | regE & regB |
                                            regA & regB) + 2400959708u +
                this.words[47];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD & regE | regD & regA |
                                            regE & regA) + 2400959708u +
                this.words[48];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC & regD | regC & regE |
                                            regD & regE) + 2400959708u +
                this.words[49];
        regC = (regC << 30 | regC >> 2);
        regE += (regA << 5 | regA >> 27) + (regB & regC | regB & regD |
                                            regC & regD) + 2400959708u +
                this.words[50];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA & regB | regA & regC |
                                            regB & regC) + 2400959708u +
                this.words[51];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE & regA | regE & regB |
                                            regA & regB) + 2400959708u +
                this.words[52];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD & regE | regD & regA |
                                            regE & regA) + 2400959708u +
                this.words[53];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC & regD | regC & regE |
                                            regD & regE) + 2400959708u +
                this.words[54];
        regC = (regC << 30 | regC >> 2);
        regE += (regA << 5 | regA >> 27) + (regB & regC | regB & regD |
                                            regC & regD) + 2400959708u +
                this.words[55];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA & regB | regA & regC |
                                            regB & regC) + 2400959708u +
                this.words[56];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE & regA | regE & regB |
                                            regA & regB) + 2400959708u +
                this.words[57];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD & regE | regD & regA |
                                            regE & regA) + 2400959708u +
                this.words[58];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC & regD | regC & regE |
                                            regD & regE) + 2400959708u +
                this.words[59];
        regC = (regC << 30 | regC >> 2);
        // Steps 60 to 79 return to the three-way XOR, with the fourth round constant.
        regE += (regA << 5 | regA >> 27) + (regB ^ regC ^ regD) +
                3395469782u + this.words[60];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA ^ regB ^ regC) +
                3395469782u + this.words[61];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE ^ regA ^ regB) +
                3395469782u + this.words[62];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD ^ regE ^ regA) +
                3395469782u + this.words[63];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC ^ regD ^ regE) +
                3395469782u + this.words[64];
        regC = (regC << 30 | regC >> 2);
        regE += (regA << 5 | regA >> 27) + (regB ^ regC ^ regD) +
                3395469782u + this.words[65];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA ^ regB ^ regC) +
                3395469782u + this.words[66];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE ^ regA ^ regB) +
                3395469782u + this.words[67];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD ^ regE ^ regA) +
                3395469782u + this.words[68];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC ^ regD ^ regE) +
                3395469782u + this.words[69];
        regC = (regC << 30 | regC >> 2);
        regE += (regA << 5 | regA >> 27) + (regB ^ regC ^ regD) +
                3395469782u + this.words[70];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA ^ regB ^ regC) +
                3395469782u + this.words[71];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE ^ regA ^ regB) +
                3395469782u + this.words[72];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD ^ regE ^ regA) +
                3395469782u + this.words[73];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC ^ regD ^ regE) +
                3395469782u + this.words[74];
        regC = (regC << 30 | regC >> 2);
        regE += (regA << 5 | regA >> 27) + (regB ^ regC ^ regD) +
                3395469782u + this.words[75];
        regB = (regB << 30 | regB >> 2);
        regD += (regE << 5 | regE >> 27) + (regA ^ regB ^ regC) +
                3395469782u + this.words[76];
        regA = (regA << 30 | regA >> 2);
        regC += (regD << 5 | regD >> 27) + (regE ^ regA ^ regB) +
                3395469782u + this.words[77];
        regE = (regE << 30 | regE >> 2);
        regB += (regC << 5 | regC >> 27) + (regD ^ regE ^ regA) +
                3395469782u + this.words[78];
        regD = (regD << 30 | regD >> 2);
        regA += (regB << 5 | regB >> 27) + (regC ^ regD ^ regE) +
                3395469782u + this.words[79];
        regC = (regC << 30 | regC >> 2);
        // Adds the working registers back into the chaining state. The uint additions wrap modulo
        // 2^32 in the default unchecked context. Since 80 is a multiple of 5, the register roles
        // line up with the state indices again here.
        this.state[0] += regA;
        this.state[1] += regB;
        this.state[2] += regC;
        this.state[3] += regD;
        this.state[4] += regE;
    }

    /// <summary>
    /// Builds one or two final blocks from the buffered tail. The layout is the tail, a 0x80 byte,
    /// zeros, then the message length in bits as 8 big-endian bytes, so the total is a multiple of
    /// 64.
    /// </summary>
    private void ProcessFinalBlock(byte[] data, int startIndex, int length)
    {
        // processedLength is a whole number of blocks, so totalLength % 64 equals length here.
        var
        totalLength = this.processedLength + (long) length;
        // padding covers the 0x80 byte and the zeros up to byte 56 of the last block. For example,
        // length 3 gives padding 53 and a 64-byte array; length 60 gives -4, raised to 60, and a
        // 128-byte array.
        var
        padding = 56 - (int) (totalLength%64L);
        // A value below 1 means there is no room for the 0x80 byte before the length field, which
        // happens for a tail of 56 to 63 bytes, so the padding spills into a second block.
        if (padding < 1)
        {
            padding += 64;
        }
        var
        array = new
         byte[length + padding + 8];
        for (var
            i = 0; i < length; i++)
        {
            array[i] = data[i + startIndex];
        }
        // Marks the end of the message with a single 1 bit followed by zero bits.
        array[length] = 128;
        for (var
            i = length + 1; i < length + padding; i++)
        {
            array[i] = 0;
        }
        // The length in bits; for example, 3 bytes give 24.
        var
        bitLength =
            totalLength << 3;
        this.WriteLengthBigEndian(bitLength, array, length + padding);
        this.ProcessBlock(array, 0);
        // A 128-byte array means the padding spilled over, so the second block is compressed too.
        if (length + padding + 8 == 128)
        {
            this.ProcessBlock(array, 64);
        }
    }

    /// <summary>
    /// Writes value most significant byte first into target[offset] through target[offset+7]; for
    /// example, 24 yields seven zero bytes and then 0x18. The caller must leave 8 bytes of room.
    /// </summary>
    internal void WriteLengthBigEndian(long value, byte[] target, int offset)
    {
        target[offset++] = (byte) (value >> 56);
        target[offset++] = (byte) (value >> 48);
        target[offset++] = (byte) (value >> 40);
        target[offset++] = (byte) (value >> 32);
        target[offset++] = (byte) (value >> 24);
        target[offset++] = (byte) (value >> 16);
        target[offset++] = (byte) (value >> 8);
        target[offset] = (byte) value;
    }
}
