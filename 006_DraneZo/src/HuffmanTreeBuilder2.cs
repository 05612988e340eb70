/*
 * Builds the multi-level lookup tables that decode deflate Huffman codes from per-symbol code
 * lengths. It covers the 19-symbol code-length code and the literal/length and distance codes, and
 * returns shared static tables for fixed-code blocks. Each public builder resets the scratch
 * arrays and the used-entry counter, then calls BuildTree, which writes 3-int entries into the
 * caller's table and reports failure through its return value. The builders turn those values into
 * messages on DeflateState2. The scratch arrays are instance state, so one builder must not run
 * two builds at once.
 */
using System;

internal sealed class HuffmanTreeBuilder2
{
    private static int[] fixedLiteralTree;
    private static int[] fixedDistanceTree;
    private static int[] lengthBase;
    private static int[] lengthExtra;
    private static int[] distanceBase;
    private static int[] distanceExtra;
    /// <summary>
    /// Single-element counter of table entries handed out so far, checked against the 1440-entry
    /// capacity.
    /// </summary>
    private int[] usedCount;
    private int[] workArea;
    /// <summary>
    /// Number of symbols for each code length from 0 to 15.
    /// </summary>
    private int[] bitLengthCounts;
    private int[] entry;
    /// <summary>
    /// Start index in the table of the subtable open at each level.
    /// </summary>
    private int[] tableStack;
    /// <summary>
    /// Used first as the start index in work for each code length while sorting, then as the code
    /// prefix that opened each subtable level.
    /// </summary>
    private int[] offsets;

    internal int BuildBitTree(int[] bitLengths, int[] maxBits, int[] tableStart, int[] table, DeflateState2 state) {
        // All 19 code-length symbols are below simpleCount 19, so every entry stores a plain
        // symbol and no base or extra-bit tables are needed.
        this.Reset(19);
        this.usedCount[0] = 0;
        int result = this.BuildTree(bitLengths, 0, 19, 19, null, null, tableStart, maxBits, table, this.usedCount, this.workArea);
        // -3 reports oversubscription. A -5 (incomplete) result and an all-zero length set are
        // both turned into -3 with the incomplete message.
        if (result == -3)
            state.Message = "oversubscribed dynamic bit lengths tree";
        else if (result == -5 || maxBits[0] == 0)
        {
            state.Message = "incomplete dynamic bit lengths tree";
            result = -3;
        }
        return result;
    }

    internal int BuildDynamicTrees(
      int literalCount,
      int distanceCount,
      int[] lengths,
      int[] literalBits,
      int[] distanceBits,
      int[] literalTableStart,
      int[] distanceTableStart,
      int[] table,
      DeflateState2 state)
    {
        // The counter is cleared only here, so the literal tables start at entry 0 and the
        // distance tables built below follow them in the same array.
        this.Reset(288);
        this.usedCount[0] = 0;
        // Symbols from 257 up are length codes mapped through lengthBase and lengthExtra; lower
        // symbols are literals or, at 256, end of block.
        int result = this.BuildTree(lengths, 0, literalCount, 257, HuffmanTreeBuilder2.lengthBase, HuffmanTreeBuilder2.lengthExtra, literalTableStart, literalBits, table, this.usedCount, this.workArea);
        if (result != 0 || literalBits[0] == 0)
        {
            if (result == -3)
                state.Message = "oversubscribed literal/length tree";
            else if (result != -4)
            {
                state.Message = "incomplete literal/length tree";
                result = -3;
            }
            return result;
        }
        this.Reset(288);
        result = this.BuildTree(lengths, literalCount, distanceCount, 0, HuffmanTreeBuilder2.distanceBase, HuffmanTreeBuilder2.distanceExtra, distanceTableStart, distanceBits, table, this.usedCount, this.workArea);
        // An empty distance tree is an error only when literalCount exceeds 257.
        if (result != 0 || distanceBits[0] == 0 && literalCount > 257)
        {
            if (result == -3)
                state.Message = "oversubscribed distance tree";
            else if (result == -5)
            {
                state.Message = "incomplete distance tree";
                result = -3;
            }
            else if (result != -4)
            {
                state.Message = "empty distance tree with lengths";
                result = -3;
            }
            return result;
        }
        return 0;
    }

    /// <summary>
    /// Returns shared static tables with 9 lookup bits for literal/length codes and 5 for distance
    /// codes. Every caller receives the same arrays.
    /// </summary>
    internal static int GetFixedTrees(
      int[] literalBits,
      int[] distanceBits,
      int[][] literalTree,
      int[][] distanceTree,
      DeflateState2 state)
    {
        literalBits[0] = 9;
        distanceBits[0] = 5;
        literalTree[0] = HuffmanTreeBuilder2.fixedLiteralTree;
        distanceTree[0] = HuffmanTreeBuilder2.fixedDistanceTree;
        return 0;
    }

    private void Reset(int size)
    {
        // Scratch arrays are allocated on first use and reused after that; workArea only grows.
        if (this.usedCount == null)
        {
            this.usedCount = new int[1];
            this.workArea = new int[size];
            this.bitLengthCounts = new int[16];
            this.entry = new int[3];
            this.tableStack = new int[15];
            this.offsets = new int[16];
        }
        if (this.workArea.Length < size)
            this.workArea = new int[size];
        for (int index = 0; index < size; ++index)
            this.workArea[index] = 0;
        for (int index = 0; index < 16; ++index)
            this.bitLengthCounts[index] = 0;
        for (int index = 0; index < 3; ++index)
            this.entry[index] = 0;
        // bitLengthCounts is all zero at this point, so copying 60 bytes (15 ints) and 64 bytes
        // (16 ints) from it clears tableStack and offsets.
        Buffer.BlockCopy(this.bitLengthCounts, 0, this.tableStack, 0, 60);
        Buffer.BlockCopy(this.bitLengthCounts, 0, this.offsets, 0, 64);
    }

    private int BuildTree(
      int[] lengths,
      int offset,
      int count,
      int simpleCount,
      int[] baseValues,
      int[] extraBits,
      int[] tableStart,
      int[] maxBits,
      int[] table,
      int[] used,
      int[] work)
    {
        int index = 0;
        int remaining = count;
        do
        {
            // The do-while reads one length before testing, so count must be at least 1.
            this.bitLengthCounts[lengths[offset + index]]++;
            ++index;
            --remaining;
        }
        while (remaining != 0);
        // If every length is zero, no table is built; this is signalled by a start of -1 and zero
        // lookup bits.
        if (this.bitLengthCounts[0] == count)
        {
            tableStart[0] = -1;
            maxBits[0] = 0;
            return 0;
        }
        // The requested lookup bits are clamped between the shortest and longest used length, and
        // the clamped value is written back to the caller.
        int bits = maxBits[0];
        int temp;
        for (temp = 1; temp <= 15; ++temp)
        {
            if (this.bitLengthCounts[temp] != 0)
                break;
        }
        int currentLength = temp;
        if (bits < temp)
            bits = temp;
        int highest;
        for (highest = 15; highest != 0; --highest)
        {
            if (this.bitLengthCounts[highest] != 0)
                break;
        }
        int maxLength = highest;
        if (bits > highest)
            bits = highest;
        maxBits[0] = bits;
        // Checks that the lengths fit: start with 2^min codes, subtract the codes used at each
        // length and double the rest. Lengths {1,2,2} give 2-1=1, then 2-2=0, a complete code.
        // Lengths {1,1,1} give 2-3<0, so -3 is returned.
        int dummyCodes = 1 << temp;
        while (temp < highest)
        {
            if ((dummyCodes -= this.bitLengthCounts[temp]) < 0)
                return -3;
            ++temp;
            dummyCodes <<= 1;
        }
        if ((dummyCodes -= this.bitLengthCounts[highest]) < 0)
            return -3;
        // Unused codes are counted as extra symbols at the longest length, so their slots later
        // receive operation 192.
        this.bitLengthCounts[highest] += dummyCodes;
        // offsets[n] becomes the first work index for length n. For example, one length-1 symbol
        // and two length-2 symbols give offsets[1]=0, offsets[2]=1 and offsets[3]=3.
        this.offsets[1] = temp = 0;
        index = 1;
        int position = 2;
        while (--highest != 0)
        {
            this.offsets[position] = temp += this.bitLengthCounts[index];
            ++position;
            ++index;
        }
        int code = 0;
        index = 0;
        // Sorts symbol numbers into work by code length, keeping symbol order within a length and
        // skipping zero-length symbols.
        do
        {
            if ((temp = lengths[offset + index]) != 0)
                work[this.offsets[temp]++] = code;
            ++index;
        }
        while (++code < count);
        // After the sort, offsets[maxLength] equals the number of real symbols; work indexes at or
        // beyond it belong to the extra unused codes.
        count = this.offsets[maxLength];
        this.offsets[0] = code = 0;
        index = 0;
        int level = -1;
        // tableBits is the number of code bits consumed by the levels above the current one.
        // Starting at -bits makes the first pass open the root table at level 0.
        int tableBits = -bits;
        this.tableStack[0] = 0;
        int tablePointer = 0;
        int tableSize = 0;
        for (; currentLength <= maxLength; ++currentLength)
        {
            int codesLeft = this.bitLengthCounts[currentLength];
            while (codesLeft-- != 0)
            {
                int fill;
                while (currentLength > tableBits + bits)
                {
                    ++level;
                    tableBits += bits;
                    tableSize = maxLength - tableBits;
                    tableSize = tableSize > bits ? bits : tableSize;
                    fill = 1 << (temp = currentLength - tableBits);
                    // When fewer codes remain than a full 2^temp table holds, temp grows only
                    // while the codes of longer lengths are needed to fill the extra slots, capped
                    // at tableSize bits.
                    if (fill > codesLeft + 1)
                    {
                        fill -= codesLeft + 1;
                        position = currentLength;
                        if (temp < tableSize)
                        {
                            while (++temp < tableSize)
                            {
                                if ((fill <<= 1) <= this.bitLengthCounts[++position])
                                    break;
                                fill -= this.bitLengthCounts[position];
                            }
                        }
                    }
                    tableSize = 1 << temp;
                    // Going past the 1440-entry capacity returns -3.
                    if (used[0] + tableSize > 1440)
                        return -3;
                    this.tableStack[level] = tablePointer = used[0];
                    used[0] += tableSize;
                    // A subtable below the root is linked from its parent slot. The link entry
                    // holds the subtable's bits, the parent's bits and the subtable's offset
                    // relative to that slot.
                    if (level != 0)
                    {
                        this.offsets[level] = code;
                        this.entry[0] = (byte) temp;
                        this.entry[1] = (byte) bits;
                        temp = code >> tableBits - bits;
                        this.entry[2] = tablePointer - this.tableStack[level - 1] - temp;
                        Buffer.BlockCopy(this.entry, 0, table, (this.tableStack[level - 1] + temp) * 3 * 4, 12);
                    }
                    else
                        tableStart[0] = tablePointer;
                }
                // Entry layout: [0] operation, [1] bits consumed in this table, [2] symbol or base
                // value. Each entry is 3 ints, or 12 bytes, in the BlockCopy offsets.
                this.entry[1] = (byte) (currentLength - tableBits);
                if (index >= count)
                    this.entry[0] = 192;
                else if (work[index] < simpleCount)
                {
                    // Values below 256 get operation 0 and 256 gets 96. Symbols at or past
                    // simpleCount store 16 + 64 + their extra bits, with the base value in [2].
                    this.entry[0] = (byte) (work[index] < 256 ? 0 : 96);
                    this.entry[2] = work[index++];
                }
                else
                {
                    this.entry[0] = (byte) (extraBits[work[index] - simpleCount] + 16 + 64);
                    this.entry[2] = baseValues[work[index++] - simpleCount];
                }
                // Codes are indexed bit-reversed, so a code shorter than the table width repeats
                // every 2^(length - tableBits) slots.
                fill = 1 << currentLength - tableBits;
                for (temp = code >> tableBits; temp < tableSize; temp += fill)
                    Buffer.BlockCopy(this.entry, 0, table, (tablePointer + temp) * 3 * 4, 12);
                // Increments the code in bit-reversed order by clearing set bits from the top down
                // and then setting the first clear one. For example, the 3-bit code 011 becomes
                // 111.
                for (temp = 1 << currentLength - 1; (code & temp) != 0; temp >>= 1)
                    code ^= temp;
                code ^= temp;
                int mask = (1 << tableBits) - 1;
                // Closes subtables whose prefix no longer matches the low bits of the next code,
                // returning to the parent level.
                while ((code & mask) != this.offsets[level])
                {
                    --level;
                    tableBits -= bits;
                    mask = (1 << tableBits) - 1;
                }
            }
        }
        // An incomplete code is accepted only when the longest length is 1, meaning a single
        // one-bit code; otherwise -5 is returned.
        if (dummyCodes == 0 || maxLength == 1)
            return 0;
        return -5;
    }
}
