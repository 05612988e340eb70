/*
 * Computes a SHA-1 digest of a whole byte array in one call. Transform passes the data to
 * HashCore, which runs each full 64-byte block through ProcessBlock and keeps any tail in buffer.
 * HashFinal then pads that tail, appends the message length in bits and returns the five state
 * words as 20 big-endian bytes. ProcessBlock reads and updates state, adds to totalLength and
 * reuses words as its message schedule. Initialize runs again after every Transform, so each call
 * starts from fresh state. The working arrays are instance fields, so one instance can run only
 * one Transform at a time.
 */
using System;
using System.Security;

internal sealed class Sha1Hasher : BuilderBase, IByteTransform
{
    /// <summary>
    /// The arrays are sized for SHA-1: five 32-bit chaining words, one 64-byte input block and an
    /// 80-word expanded schedule. Initialize then loads the starting state and zeroes both
    /// counters.
    /// </summary>
    internal Sha1Hasher()
    {
        this.state = new uint[5];
        this.buffer = new byte[64];
        this.words = new uint[80];
        this.totalLength = (ulong)DocumentMonitor.GetInstance().GetDefaultSize();
        this.Initialize();
    }

    public byte[] Transform(byte[] data)
    {
        if (data == null)
        {
            // The throw happens before any state is touched, so the instance stays ready for the
            // next call.
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579552093));
        }
        // The order matters. All input is absorbed first, then the padded tail is finalized, and
        // only after that is state reset. The digest is stored in hashValue, and the same array is
        // returned to the caller.
        this.HashCore(data, 0, data.Length);
        this.hashValue = this.HashFinal();
        this.Initialize();
        return this.hashValue;
    }

    /// <summary>
    /// Because Initialize clears bufferedCount, a Transform call starts with an empty buffer.
    /// Example with count = 100: the loop bound is 100 - 36 = 64, so one block at offset 0 is
    /// processed, and bytes 64..99 are copied into buffer with bufferedCount = 36.
    /// </summary>
    private void HashCore(byte[] data, int offset, int count)
    {
        if (this.bufferedCount != 0)
        {
            // Input that cannot complete the partly filled buffer is appended, and the method
            // returns without processing anything.
            if (count < 64 - this.bufferedCount)
            {
                System.Buffer.BlockCopy(data, offset, this.buffer, this.bufferedCount, count);
                this.bufferedCount += count;
                return;
            }
            // Tops the buffer up to exactly 64 bytes and processes it. The method then advances
            // offset and count, so the rest of the input is handled as if the buffer had been
            // empty.
            int fill = 64 - this.bufferedCount;
            System.Buffer.BlockCopy(data, offset, this.buffer, this.bufferedCount, fill);
            this.ProcessBlock(this.buffer, 0);
            this.bufferedCount = 0;
            offset += fill;
            count -= fill;
        }
        int i = 0;
        // count - count % 64 rounds count down to a multiple of 64, so only complete blocks are
        // compressed directly from the caller's array.
        while (i < count - count % 64)
        {
            this.ProcessBlock(data, offset + i);
            i += 64;
        }
        if (count % 64 != 0)
        {
            // The remainder starts at offset plus the last whole-block boundary; offset has
            // already been advanced past any bytes used to top up the buffer.
            System.Buffer.BlockCopy(data, count - count % 64 + offset, this.buffer, 0, count % 64);
            this.bufferedCount = count % 64;
        }
    }

    /// <summary>
    /// Pads and processes the buffered tail, then writes each state word most significant byte
    /// first. A state word of 0x11223344 becomes bytes 11 22 33 44.
    /// </summary>
    private byte[] HashFinal()
    {
        byte[] result = new byte[20];
        this.ProcessFinalBlock(this.buffer, 0, this.bufferedCount);
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                result[i * 4 + j] = (byte)(this.state[i] >> 8 * (3 - j));
            }
        }
        return result;
    }

    /// <summary>
    /// These five values are the SHA-1 initial hash values from the standard. Zeroing totalLength
    /// and bufferedCount discards any earlier input, so stale data never leaks into the next
    /// digest.
    /// </summary>
    private void Initialize()
    {
        this.totalLength = 0U;
        this.bufferedCount = 0;
        this.state[0] = 1732584193U;
        this.state[1] = 4023233417U;
        this.state[2] = 2562383102U;
        this.state[3] = 271733878U;
        this.state[4] = 3285377520U;
    }

    /// <summary>
    /// The SHA-1 compression function. It mixes one 64-byte block starting at offset into the five
    /// state words.
    /// </summary>
    private void ProcessBlock(byte[] block, int offset)
    {
        // totalLength counts bytes in whole blocks only. ProcessFinalBlock adds the buffered tail
        // to it when computing the message length.
        this.totalLength += 64U;
        for (int i = 0; i < 16; i++)
        {
            // Each schedule word is read big-endian, as SHA-1 requires: the first of four bytes
            // becomes the high byte.
            this.words[i] = ((uint)block[offset + 4 * i] << 24 | (uint)block[offset + 4 * i + 1] << 16 | (uint)block[offset + 4 * i + 2] << 8 | (uint)block[offset + 4 * i + 3]);
        }
        for (int i = 16; i < 80; i++)
        {
            // The schedule is expanded from 16 to 80 words. Each word is the XOR of four earlier
            // words, rotated left by one bit.
            this.words[i] = ((this.words[i - 3] ^ this.words[i - 8] ^ this.words[i - 14] ^ this.words[i - 16]) << 1 | (this.words[i - 3] ^ this.words[i - 8] ^ this.words[i - 14] ^ this.words[i - 16]) >> 31);
        }
        uint regA = this.state[0];
        uint regB = this.state[1];
        uint regC = this.state[2];
        uint regD = this.state[3];
        uint regE = this.state[4];
        // The 80 steps are unrolled. Instead of shifting values through five variables, the
        // register roles rotate each step: one register absorbs rotl5 of another, plus the round
        // function, the constant and a schedule word, and a second register is rotated left 30.
        // Steps 0–19 use the choice function, written as ((c ^ d) & b) ^ d, which equals (b & c) |
        // (~b & d), with the first SHA-1 round constant.
        regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) + 1518500249U + this.words[0]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) + 1518500249U + this.words[1]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) + 1518500249U + this.words[2]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) + 1518500249U + this.words[3]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) + 1518500249U + this.words[4]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) + 1518500249U + this.words[5]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) + 1518500249U + this.words[6]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) + 1518500249U + this.words[7]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) + 1518500249U + this.words[8]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) + 1518500249U + this.words[9]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) + 1518500249U + this.words[10]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) + 1518500249U + this.words[11]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) + 1518500249U + this.words[12]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) + 1518500249U + this.words[13]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) + 1518500249U + this.words[14]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) + 1518500249U + this.words[15]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) + 1518500249U + this.words[16]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) + 1518500249U + this.words[17]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) + 1518500249U + this.words[18]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) + 1518500249U + this.words[19]);
        regC = (regC << 30 | regC >> 2);
        // Steps 20–39 switch to the parity function b ^ c ^ d with the second round constant.
        regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 1859775393U + this.words[20]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 1859775393U + this.words[21]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 1859775393U + this.words[22]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 1859775393U + this.words[23]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 1859775393U + this.words[24]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 1859775393U + this.words[25]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 1859775393U + this.words[26]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 1859775393U + this.words[27]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 1859775393U + this.words[28]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 1859775393U + this.words[29]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 1859775393U + this.words[30]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 1859775393U + this.words[31]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 1859775393U + this.words[32]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 1859775393U + this.words[33]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 1859775393U + this.words[34]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 1859775393U + this.words[35]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 1859775393U + this.words[36]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 1859775393U + this.words[37]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 1859775393U + this.words[38]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 1859775393U + this.words[39]);
        regC = (regC << 30 | regC >> 2);
        // Steps 40–59 use the majority function, which sets each bit that is set in at least two
        // of the three inputs, with the third round constant.
        regE += ((regA << 5 | regA >> 27) + ((regB & regC) | (regB & regD) | (regC & regD)) + 2400959708U + this.words[40]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regA & regB) | (regA & regC) | (regB & regC)) + 2400959708U + this.words[41]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regE & regA) | (regE & regB) | (regA & regB)) + 2400959708U + this.words[42]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regD & regE) | (regD & regA) | (regE & regA)) + 2400959708U + this.words[43]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regC & regD) | (regC & regE) | (regD & regE)) + 2400959708U + this.words[44]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + ((regB & regC) | (regB & regD) | (regC & regD)) + 2400959708U + this.words[45]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regA & regB) | (regA & regC) | (regB & regC)) + 2400959708U + this.words[46]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regE & regA) | (regE & regB) | (regA & regB)) + 2400959708U + this.words[47]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regD & regE) | (regD & regA) | (regE & regA)) + 2400959708U + this.words[48]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regC & regD) | (regC & regE) | (regD & regE)) + 2400959708U + this.words[49]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + ((regB & regC) | (regB & regD) | (regC & regD)) + 2400959708U + this.words[50]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regA & regB) | (regA & regC) | (regB & regC)) + 2400959708U + this.words[51]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regE & regA) | (regE & regB) | (regA & regB)) + 2400959708U + this.words[52]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regD & regE) | (regD & regA) | (regE & regA)) + 2400959708U + this.words[53]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regC & regD) | (regC & regE) | (regD & regE)) + 2400959708U + this.words[54]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + ((regB & regC) | (regB & regD) | (regC & regD)) + 2400959708U + this.words[55]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + ((regA & regB) | (regA & regC) | (regB & regC)) + 2400959708U + this.words[56]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + ((regE & regA) | (regE & regB) | (regA & regB)) + 2400959708U + this.words[57]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + ((regD & regE) | (regD & regA) | (regE & regA)) + 2400959708U + this.words[58]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + ((regC & regD) | (regC & regE) | (regD & regE)) + 2400959708U + this.words[59]);
        regC = (regC << 30 | regC >> 2);
        // Steps 60–79 return to the parity function with the fourth round constant.
        regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 3395469782U + this.words[60]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 3395469782U + this.words[61]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 3395469782U + this.words[62]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 3395469782U + this.words[63]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 3395469782U + this.words[64]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 3395469782U + this.words[65]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 3395469782U + this.words[66]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 3395469782U + this.words[67]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 3395469782U + this.words[68]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 3395469782U + this.words[69]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 3395469782U + this.words[70]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 3395469782U + this.words[71]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 3395469782U + this.words[72]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 3395469782U + this.words[73]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 3395469782U + this.words[74]);
        regC = (regC << 30 | regC >> 2);
        regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 3395469782U + this.words[75]);
        regB = (regB << 30 | regB >> 2);
        regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 3395469782U + this.words[76]);
        regA = (regA << 30 | regA >> 2);
        regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 3395469782U + this.words[77]);
        regE = (regE << 30 | regE >> 2);
        regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 3395469782U + this.words[78]);
        regD = (regD << 30 | regD >> 2);
        regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 3395469782U + this.words[79]);
        regC = (regC << 30 | regC >> 2);
        // Eighty steps are a multiple of five, so the rotating roles have returned to their
        // starting positions. regA pairs with state[0] again, and each sum wraps modulo 2^32.
        this.state[0] += regA;
        this.state[1] += regB;
        this.state[2] += regC;
        this.state[3] += regD;
        this.state[4] += regE;
    }

    /// <summary>
    /// Applies SHA-1 padding: a 0x80 byte, zeros, then the 64-bit message length, so the padded
    /// tail fills one or two whole blocks. Example: a 36-byte tail after one full block gives
    /// totalBytes = 100, padLength = 56 - 36 = 20 and an array of 64 bytes, so one block is
    /// processed.
    /// </summary>
    private void ProcessFinalBlock(byte[] data, int offset, int count)
    {
        ulong totalBytes = this.totalLength + (ulong)((long)count);
        int padLength = (int)(56UL - (totalBytes & 63UL));
        // A tail of 56 to 63 bytes leaves no room for the marker byte plus 8 length bytes.
        // Example: for 60 bytes, 56 - 60 = -4, which becomes 60, so the array holds 60 + 60 + 8 =
        // 128 bytes. For 55 bytes, padLength is 1 and everything fits in 64.
        if (padLength < 1)
        {
            padLength += 64;
        }
        byte[] padded = new byte[count + padLength + 8];
        for (int j = 0; j < count; j++)
        {
            padded[j] = data[j + offset];
        }
        // 128 is the single 1 bit that marks the end of the message, placed immediately after the
        // data.
        padded[count] = 128;
        for (int j = count + 1; j < count + padLength; j++)
        {
            padded[j] = 0;
        }
        // The length is stored in bits, so the byte total is multiplied by 8; 100 bytes becomes
        // 800 bits.
        ulong bitLength = totalBytes << 3;
        this.WriteLength(bitLength, padded, count + padLength);
        this.ProcessBlock(padded, 0);
        // The padded array is always exactly 64 or 128 bytes, so a second block is processed only
        // in the 128-byte case.
        if (count + padLength + 8 == 128)
        {
            this.ProcessBlock(padded, 64);
        }
    }

    /// <summary>
    /// Writes value as 8 bytes, most significant first, at target[index..index+7]. The caller must
    /// leave 8 bytes of room. For 800 bits, this writes six zero bytes followed by 0x03 and 0x20.
    /// </summary>
    internal void WriteLength(ulong value, byte[] target, int index)
    {
        target[index++] = (byte)(value >> 56);
        target[index++] = (byte)(value >> 48);
        target[index++] = (byte)(value >> 40);
        target[index++] = (byte)(value >> 32);
        target[index++] = (byte)(value >> 24);
        target[index++] = (byte)(value >> 16);
        target[index++] = (byte)(value >> 8);
        target[index] = (byte)value;
    }

    private uint[] state;

    /// <summary>
    /// Counts bytes in whole processed blocks. It does not include the partial tail still held in
    /// buffer.
    /// </summary>
    private ulong totalLength;

    private byte[] buffer;

    /// <summary>
    /// The number of pending bytes in buffer. It stays in 0..63 between calls, because a full
    /// buffer is processed at once.
    /// </summary>
    private int bufferedCount;

    /// <summary>
    /// Overwritten in full on every ProcessBlock, so it carries nothing from one block to the next.
    /// </summary>
    private uint[] words;

    private byte[] hashValue;
}
