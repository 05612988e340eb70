/*
 * Computes a digest, or a longer stream of output bytes. Input is absorbed 8 bytes at a time into
 * a 320-bit state held in five 64-bit lanes, and Permute scrambles the state after each block;
 * output is then squeezed out 8 bytes per further Permute. Each constructor runs Initialize once,
 * optionally folding in a personalisation of up to 256 bytes, and snapshots the resulting lanes so
 * that Flush can restore them without repeating that work. Callers write with WriteByte or
 * WriteBytes, then read either with WriteBlock, which can be called again for more output, or with
 * ReadBlock and ReadBytes, which also reset. Once output has started, any write throws until Flush
 * runs.
 */
using System;

internal sealed class BlockDigest : IBlockStream, IByteStream {
    private const int BLOCK_LENGTH_BYTES = 8;
    /// <summary>
    /// These hold the lane values captured right after Initialize, and Flush copies them back into
    /// x0 to x4.
    /// </summary>
    private readonly ulong initialX0;
    private readonly ulong initialX1;
    private readonly ulong initialX2;
    private readonly ulong initialX3;
    private readonly ulong initialX4;
    private ulong x0;
    private ulong x1;
    private ulong x2;
    private ulong x3;
    private ulong x4;
    /// <summary>
    /// While absorbing, this counts the pending bytes in buffer (0 to 7). After output starts, 8
    /// means no squeezed bytes remain and a smaller value indexes the next unread output byte.
    /// </summary>
    private int bufferPos;
    private bool finished;
    public BlockDigest() : this(Array.Empty<byte>()) { }
    public BlockDigest(byte[] personalisation) : this(personalisation, 0, personalisation.Length) { }
    /// <summary>
    /// Field initializers run before any constructor body, so buffer already exists when Initialize
    /// feeds the personalisation through WriteBytes.
    /// </summary>
    private readonly byte[] buffer = new byte[8];
    public BlockDigest(byte[] personalisation, int personalisationOff, int personalisationLen) {
        ArrayCopier.acsd<byte>(personalisation, personalisationOff, personalisationLen);
        // Lengths from 0 to 256 are accepted. An empty personalisation takes a separate fixed
        // start state in Initialize.
        if (personalisationLen > 256) {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301825635), StringTable.xjd(-301825654));
        }
        Initialize(personalisation, personalisationOff, personalisationLen);
        initialX0 = x0;
        initialX1 = x1;
        initialX2 = x2;
        initialX3 = x3;
        initialX4 = x4;
    }
    public string ReadText() {
        return StringTable.xjd(-301825554);
    }
    public int Position() {
        // This is the output size that ReadBytes requests: 32 bytes, which is four squeezed
        // blocks.
        return 32;
    }
    public int Length() {
        return BLOCK_LENGTH_BYTES;
    }
    public void WriteByte(byte @in) {
        if (finished) {
            throw new InvalidOperationException(StringTable.xjd(-301825582));
        }
        buffer[bufferPos] = @in;
        // When the 8th byte arrives, the block is folded into x0, the state is permuted and the
        // buffer is reused from position 0.
        if (++bufferPos == BLOCK_LENGTH_BYTES) {
            x0 ^= ByteConverter2.bujt(buffer, 0);
            bufferPos = 0;
            Permute();
        }
    }
    public void WriteBytes(byte[] @in, int inOff, int length) {
        ArgumentChecks.bmux(@in, inOff, length, StringTable.xjd(-301825750));
        if (finished) {
            throw new InvalidOperationException(StringTable.xjd(-301825582));
        }
        if (length < 1) {
            return;
        }
        // Example: with bufferPos 5 and length 12 there is room for 3 bytes. Those complete the
        // block, the loop absorbs input bytes 3 to 10 straight from the array, and the last byte
        // is buffered, leaving bufferPos at 1.
        int remainingBytes = BLOCK_LENGTH_BYTES - bufferPos;
        if (length < remainingBytes) {
            Array.Copy(@in, inOff, buffer, bufferPos, length);
            bufferPos += length;
            return;
        }
        int copyPos = 0;
        // With an empty buffer, whole blocks skip the copy and are read directly from the input.
        if (bufferPos > 0) {
            Array.Copy(@in, inOff, buffer, bufferPos, remainingBytes);
            x0 ^= ByteConverter2.bujt(buffer, 0);
            copyPos = remainingBytes;
            Permute();
        }
        while ((length - copyPos) >= BLOCK_LENGTH_BYTES) {
            x0 ^= ByteConverter2.bujt(@in, inOff + copyPos);
            copyPos += BLOCK_LENGTH_BYTES;
            Permute();
        }
        Array.Copy(@in, inOff + copyPos, buffer, 0, length - copyPos);
        bufferPos = length - copyPos;
    }
    public int ReadBytes(byte[] @out, int outOff) {
        return ReadBlock(@out, outOff, Position());
    }
    /// <summary>Reset the digest back to it's initial state.</summary>
    public void Flush() {
        x0 = initialX0;
        x1 = initialX1;
        x2 = initialX2;
        x3 = initialX3;
        x4 = initialX4;
        Array.Clear(buffer, 0, buffer.Length);
        bufferPos = 0;
        finished = false;
    }
    /// <summary>Close the digest, producing the final digest value. The call leaves the digest reset.</summary>
    /// <param name="out">the array the digest is to be copied into.</param>
    /// <param name="outOff">the offset into the out array the digest is to start at.</param>
    /// <param name="count">the number of bytes to produce.</param>
    public int ReadBlock(byte[] @out, int outOff, int count) {
        ArgumentChecks.bmuy(@out, outOff, count, StringTable.xjd(-301825771));
        // For output spread over several calls, use WriteBlock, which keeps the squeezing position
        // between calls.
        int bytes = WriteBlock(@out, outOff, count);
        Flush();
        return bytes;
    }
    public int WriteBlock(byte[] @out, int outOff, int count) {
        ArgumentChecks.bmuy(@out, outOff, count, StringTable.xjd(-301825771));
        int outputLen = count;
        // The first call pads the input and closes absorption. Setting bufferPos to 8 marks that
        // no squeezed bytes are buffered yet, so the loop permutes before each block.
        if (!finished) {
            PadLast();
            finished = true;
            bufferPos = BLOCK_LENGTH_BYTES;
        }
        else if (bufferPos < BLOCK_LENGTH_BYTES) {
            int available = BLOCK_LENGTH_BYTES - bufferPos;
            if (count <= available) {
                Array.Copy(buffer, bufferPos, @out, outOff, count);
                bufferPos += count;
                return outputLen;
            }
            Array.Copy(buffer, bufferPos, @out, outOff, available);
            outOff += available;
            count -= available;
            bufferPos = BLOCK_LENGTH_BYTES;
        }
        while (count >= BLOCK_LENGTH_BYTES) {
            Permute();
            ByteConverter2.bujl(x0, @out, outOff);
            outOff += BLOCK_LENGTH_BYTES;
            count -= BLOCK_LENGTH_BYTES;
        }
        // Example: a first call with count 20 writes two full blocks, then squeezes a third into
        // buffer, copies 4 bytes of it and sets bufferPos to 4. The next call starts with the
        // remaining 4 bytes.
        if (count > 0) {
            Permute();
            ByteConverter2.bujl(x0, buffer);
            Array.Copy(buffer, 0, @out, outOff, count);
            bufferPos = count;
        }
        // Every path returns the requested count.
        return outputLen;
    }
    private void Initialize(byte[] personalisation, int personalisationOff, int personalisationLen) {
        // With no personalisation, the lanes start from fixed constants and are not permuted.
        // Otherwise the personalisation's length in bits (length << 3, so 10 bytes give 80) is
        // XORed into x0, and the personalisation is then absorbed, padded and permuted like
        // message data.
        if (personalisationLen == 0) {
            x0 = 5768210384618244584UL;
            x1 = 6623958265790276749UL;
            x2 = 4252419465292010770UL;
            x3 = 1238191464582506891UL;
            x4 = 56353695744608240UL;
        }
        else {
            x0 = 7445901275803737603UL;
            x1 = 4886737088792722364UL;
            x2 = 16829984708047569333UL;
            x3 = 3076320316797452470UL;
            x4 = 10322000768943701062UL;
            ulong sizeInBits = Convert.ToUInt64(personalisationLen) << 3;
            x0 ^= sizeInBits;
            Permute();
            WriteBytes(personalisation, personalisationOff, personalisationLen);
            PadLast();
            Permute();
        }
        // Any personalisation tail left in buffer is harmless later, because PadLast masks off
        // bytes beyond bufferPos.
        bufferPos = 0;
    }
    private void PadLast() {
        // bufferPos is 0 to 7 here, so top is 0 to 56. The mask 2^56−1 shifted right by 56 − top
        // keeps only the low top bits of the buffered value (bufferPos 3 gives top 24 and mask
        // 2^24−1). The bit just above them is then flipped as padding, so with an empty buffer
        // only bit 0 changes.
        int top = bufferPos << 3;
        x0 ^= ByteConverter2.bujt(buffer, 0) & (72057594037927935UL >> (56 - top));
        x0 ^= 1UL << top;
    }
    private void Permute() {
        // Twelve rounds are run, with constants falling from 240 to 75 in steps of 15.
        Round(240);
        Round(225);
        Round(210);
        Round(195);
        Round(180);
        Round(165);
        Round(150);
        Round(135);
        Round(120);
        Round(105);
        Round(90);
        Round(75);
    }
    private void Round(ulong r) {
        // The round constant enters through lane 2. All five temp values are computed from the old
        // lanes, so every lane is read before any is updated.
        ulong h = x2 ^ r;
        ulong temp1 = x0 ^ x1 ^ h ^ x3 ^
            (x1 & (x0 ^ h ^ x4));
        ulong temp2 = x0 ^ h ^ x3 ^ x4 ^
            ((x1 ^ h) & (x1 ^ x3));
        ulong temp3 = x1 ^ h ^ x4 ^
            (x3 & x4);
        ulong temp4 = x0 ^ x1 ^ h ^
            (~x0 & (x3 ^ x4));
        ulong temp5 = x1 ^ x3 ^ x4 ^
            ((x0 ^ x4) & x1);
        // Each lane is then XORed with two BitRotator.omv values of itself at fixed amounts, and
        // lane 2 is also complemented.
        x0 = temp1 ^ BitRotator.omv(temp1, 19) ^ BitRotator.omv(temp1, 28);
        x1 = temp2 ^ BitRotator.omv(temp2, 39) ^ BitRotator.omv(temp2, 61);
        x2 = ~(temp3 ^ BitRotator.omv(temp3, 1) ^ BitRotator.omv(temp3, 6));
        x3 = temp4 ^ BitRotator.omv(temp4, 10) ^
            BitRotator.omv(temp4, 17);
        x4 = temp5 ^ BitRotator.omv(temp5, 7) ^ BitRotator.omv(temp5, 41);
    }
}
