/*
 * Computes a SHA-1 digest of a byte array in one call. ComputeHash passes the data to Update,
 * which runs ProcessBlock on each full 64-byte block and keeps any remainder in buffer.
 * FinalizeHash pads that remainder through Pad and reads the five state words out as 20 bytes.
 * Reset then restores the starting values, so one instance can hash many inputs, one call at a
 * time, since all working state lives in shared fields.
 */
using System;

internal sealed class Sha1Hasher3
{
    /// <summary>
    /// The five 32-bit chaining words, updated by each ProcessBlock.
    /// </summary>
    private uint[] state;
    /// <summary>
    /// Bytes already processed, counted in bytes, not bits. ProcessBlock adds 64 each time, and Pad
    /// builds the length field from it.
    /// </summary>
    private long count;
    /// <summary>
    /// Holds up to 63 leftover bytes between Update and FinalizeHash; bufferLength says how many of
    /// them are valid.
    /// </summary>
    private byte[] buffer;
    private int bufferLength;
    /// <summary>
    /// The 80-word message schedule, reused by every block.
    /// </summary>
    private uint[] words;
    private byte[] digest;

    /**
		* initialize the SHA state
		*/

    public Sha1Hasher3()
    {
        state = new uint[5];
        buffer = new byte[64];
        words = new uint[80];
        Reset();
    }


    /// <summary>
    /// An empty array makes Update do nothing, so the digest comes from the single padding block
    /// alone. The Reset after hashing leaves the instance ready for the next call.
    /// </summary>
    public byte[] ComputeHash(byte[] clear)
    {
        if (clear == null)
        {
            throw new ArgumentNullException(pt.GetString2(-231418624));
        }
        Update(clear, 0, clear.Length);
        digest = FinalizeHash();
        Reset();
        return digest;
    }

    /**
		* accepts data to be hashed.
		* @param input the data to be hashed
		* @param offset the beginning of the data to be hashed
		* @param length the length of the data to be hashed
		*/

    private void Update(byte[] input, int offset, int length)
    {
        int i;

        // A partly filled buffer is topped up first, and when the input cannot fill it the bytes
        // are just appended. For example, with bufferLength 10 and 100 input bytes, 54 bytes
        // complete the block and 46 are kept below.
        if (bufferLength != 0)
        {
            if (length < 64 - bufferLength)
            {
                Array.Copy(input, offset, buffer, bufferLength, length);
                bufferLength += length;
                return;
            }
            else
            {
                i = 64 - bufferLength;
                Array.Copy(input, offset, buffer, bufferLength, i);
                ProcessBlock(buffer, 0);
                bufferLength = 0;
                offset += i;
                length -= i;
            }
        }
        // Whole blocks are hashed straight from the input, then the last length % 64 bytes are
        // copied to the start of buffer.
        for (i = 0; i < length - (length % 64); i += 64) ProcessBlock(input, offset + i);
        if (length % 64 != 0)
        {
            Array.Copy(input, length - (length % 64) + offset, buffer, 0, length % 64);
            bufferLength = length % 64;
        }
    }

    /**
		* compute the final block
		*/

    private byte[] FinalizeHash()
    {

        byte[] output = new byte[20];

        // Pad runs the last one or two blocks, so state is final before it is read out.
        Pad(buffer, 0, bufferLength);
        int i;

        // Each state word goes out most significant byte first: 0x67452301 becomes 67 45 23 01.
        for (i = 0; i < 5; i++)
            for (int j = 0; j < 4; j++)
                output[i * 4 + j] = (byte)(state[i] >> (8 * (3 - j)));

        return output;
    }

    /**
		* initialize the SHA counter and state
		*/

    private void Reset()
    {
        count = 0;
        bufferLength = 0;
        // These are the standard SHA-1 starting values.
        state[0] = 0x67452301;
        state[1] = 0xefcdab89;
        state[2] = 0x98badcfe;
        state[3] = 0x10325476;
        state[4] = 0xc3d2e1f0;
    }

    /**
		* process the 512-bit block 
		* @param off the number of bytes into the given array to 
		* start reading
		*/

    private void ProcessBlock(byte[] input, int offset)
    {
        // count grows here even during Pad, but Pad has already taken the length it needs.
        count += 64;

        int t;

        // The 16 input words are read big-endian.
        for (t = 0; t < 16; t++)
        {
            int o = offset + (4 * t);
            words[t] = (
                (((uint)input[o + 0]) << 24) |
                (((uint)input[o + 1]) << 16) |
                (((uint)input[o + 2]) << 8) |
                ((uint)input[o + 3])
            );
        }

        // Expands the schedule to 80 words; tmp2 | tmp3 is a left rotation by one bit.
        for (t = 16; t < 80; t++)
        {
            uint tmp = words[t - 3] ^ words[t - 8] ^ words[t - 14] ^ words[t - 16];
            uint tmp2 = tmp << 1;
            uint tmp3 = tmp >> 31;
            words[t] = tmp2 | tmp3;
        }

        uint A, B, C, D, E;
        A = state[0]; B = state[1]; C = state[2]; D = state[3]; E = state[4];

        // Each loop pass unrolls five rounds and shifts the roles of A to E instead of moving
        // values, so the letters are back in place after five. (C ^ D) & B ^ D parses as ((C ^ D)
        // & B) ^ D, because & binds tighter than ^. It picks C's bit where B has a 1 and D's bit
        // elsewhere.
        for (t = 0; t < 20; t += 5)
        {
            E += ((A << 5) | (A >> 27)) + ((C ^ D) & B ^ D) + 0x5a827999 + words[t]; B = (B << 30) | (B >> 2);
            D += ((E << 5) | (E >> 27)) + ((B ^ C) & A ^ C) + 0x5a827999 + words[t + 1]; A = (A << 30) | (A >> 2);
            C += ((D << 5) | (D >> 27)) + ((A ^ B) & E ^ B) + 0x5a827999 + words[t + 2]; E = (E << 30) | (E >> 2);
            B += ((C << 5) | (C >> 27)) + ((E ^ A) & D ^ A) + 0x5a827999 + words[t + 3]; D = (D << 30) | (D >> 2);
            A += ((B << 5) | (B >> 27)) + ((D ^ E) & C ^ E) + 0x5a827999 + words[t + 4]; C = (C << 30) | (C >> 2);
        }

        for (t = 20; t < 40; t += 5)
        {
            E += ((A << 5) | (A >> 27)) + (B ^ C ^ D) + 0x6ed9eba1 + words[t]; B = (B << 30) | (B >> 2);
            D += ((E << 5) | (E >> 27)) + (A ^ B ^ C) + 0x6ed9eba1 + words[t + 1]; A = (A << 30) | (A >> 2);
            C += ((D << 5) | (D >> 27)) + (E ^ A ^ B) + 0x6ed9eba1 + words[t + 2]; E = (E << 30) | (E >> 2);
            B += ((C << 5) | (C >> 27)) + (D ^ E ^ A) + 0x6ed9eba1 + words[t + 3]; D = (D << 30) | (D >> 2);
            A += ((B << 5) | (B >> 27)) + (C ^ D ^ E) + 0x6ed9eba1 + words[t + 4]; C = (C << 30) | (C >> 2);
        }

        // Rounds 40 to 59 use the bitwise majority of the three words.
        for (t = 40; t < 60; t += 5)
        {
            E += ((A << 5) | (A >> 27)) + ((B & C) | (B & D) | (C & D)) + 0x8f1bbcdc + words[t]; B = (B << 30) | (B >> 2);
            D += ((E << 5) | (E >> 27)) + ((A & B) | (A & C) | (B & C)) + 0x8f1bbcdc + words[t + 1]; A = (A << 30) | (A >> 2);
            C += ((D << 5) | (D >> 27)) + ((E & A) | (E & B) | (A & B)) + 0x8f1bbcdc + words[t + 2]; E = (E << 30) | (E >> 2);
            B += ((C << 5) | (C >> 27)) + ((D & E) | (D & A) | (E & A)) + 0x8f1bbcdc + words[t + 3]; D = (D << 30) | (D >> 2);
            A += ((B << 5) | (B >> 27)) + ((C & D) | (C & E) | (D & E)) + 0x8f1bbcdc + words[t + 4]; C = (C << 30) | (C >> 2);
        }

        for (t = 60; t < 80; t += 5)
        {
            E += ((A << 5) | (A >> 27)) + (B ^ C ^ D) + 0xca62c1d6 + words[t]; B = (B << 30) | (B >> 2);
            D += ((E << 5) | (E >> 27)) + (A ^ B ^ C) + 0xca62c1d6 + words[t + 1]; A = (A << 30) | (A >> 2);
            C += ((D << 5) | (D >> 27)) + (E ^ A ^ B) + 0xca62c1d6 + words[t + 2]; E = (E << 30) | (E >> 2);
            B += ((C << 5) | (C >> 27)) + (D ^ E ^ A) + 0xca62c1d6 + words[t + 3]; D = (D << 30) | (D >> 2);
            A += ((B << 5) | (B >> 27)) + (C ^ D ^ E) + 0xca62c1d6 + words[t + 4]; C = (C << 30) | (C >> 2);

        }
        // Adds this block's result into the chaining state.
        state[0] += A; state[1] += B; state[2] += C; state[3] += D; state[4] += E;


    }

    /**
		* adds the final padding bits to the input. 
		* @param input the input byte array
		* @param offset the offset at which to add the padding
		* @param length the length of the data in the array
		*/

    private void Pad(byte[] input, int offset, int length)
    {
        // bitlength counts bytes here: the processed bytes plus the tail. padlength brings the
        // tail, the 0x80 marker and the zeros to 56 mod 64, and a result of 0 is raised by 64 to
        // leave room for the marker. A 10-byte tail after 64 bytes gives 74, so padlength is 46
        // and there is one 64-byte block. A 60-byte tail with count 0 gives -4, raised to 60, so
        // 128 bytes and two blocks.
        long bitlength = count + length;

        int padlength = 56 - (int)(bitlength % 64);
        if (padlength < 1)
            padlength += 64;

        byte[] padded = new byte[length + padlength + 8];
        int i;
        for (i = 0; i < length; i++) padded[i] = input[i + offset];

        padded[length] = (byte)128;

        for (i = length + 1; i < length + padlength; i++)
            padded[i] = 0;

        // Shifting by 3 turns the byte count into the bit count stored in the last 8 bytes.
        long bits = bitlength << 3;

        WriteLengthBigEndian(bits, padded, length + padlength);
        ProcessBlock(padded, 0);

        // length + padlength is always 56 or 120, so padded is 64 or 128 bytes. The second block
        // runs only in the 128-byte case.
        if (length + padlength + 8 == 128)
            ProcessBlock(padded, 64);
    }

    /**
		* writes a long l into a byte array
		* @param l the long value to convert to bytes
		* @param bytes the byte array to write into 
		* @param offset the offset into the byte array
		* to begin writing
		*/

    internal void WriteLengthBigEndian(long l, byte[] bytes, int offset)
    {
        // For example, 520 bits is written as 00 00 00 00 00 00 02 08.
        bytes[offset++] = (byte)(l >> 56);
        bytes[offset++] = (byte)(l >> 48);
        bytes[offset++] = (byte)(l >> 40);
        bytes[offset++] = (byte)(l >> 32);
        bytes[offset++] = (byte)(l >> 24);
        bytes[offset++] = (byte)(l >> 16);
        bytes[offset++] = (byte)(l >> 8);
        bytes[offset] = (byte)l;
    }
}
