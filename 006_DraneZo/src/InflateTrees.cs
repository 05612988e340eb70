/*
 * Builds the Huffman decoding tables used for zlib inflation from arrays of code lengths.
 * BuildLiteralTree and BuildDynamicTrees both go through BuildTable, writing into one shared hufts
 * array, while GetFixedTrees hands out prebuilt static tables. Each table entry is three ints (op,
 * bit count, value), copied as 12 bytes, and sub-tables hang off the root through link entries.
 * The scratch arrays live on the instance and are reset by InitWorkArea before every build, so two
 * builds cannot run at once on one instance.
 */
using System;

internal sealed class InflateTrees
{
    private static int[] fixedLiteralTable;
    private static int[] fixedDistanceTable;
    private static int[] lengthBase;
    private static int[] lengthExtra;
    private static int[] distanceBase;
    private static int[] distanceExtra;
    /// <summary>
    /// A single slot holding the next free hufts entry, so BuildTable can advance it in place. It
    /// is not reset between the two builds in BuildDynamicTrees, so the distance tree lands after
    /// the literal tree.
    /// </summary>
    private int[] usedCount;
    private int[] values;
    private int[] bitCounts;
    private int[] entry;
    private int[] tableStack;
    /// <summary>
    /// For each code length, holds that length's start in the sorted work array. During table
    /// filling, each level reuses its slot to hold the code prefix its sub-table serves.
    /// </summary>
    private int[] offsets;

    /// <summary>
    /// Returns 0 for a complete code or a lone length-1 code. Returns -3 when the lengths
    /// oversubscribe the code space or hufts would exceed 1440 entries, and -5 for an incomplete
    /// code. On entry bits[0] is the wanted root width; on exit it holds the width actually used.
    /// </summary>
    private int BuildTable(int[] lengths, int start, int count, int simpleCount, int[] baseValues, int[] extraBits, int[] table, int[] bits, int[] hufts, int[] used, int[] work)
    {
        int index = 0;
        int counter = count;
        do
        {
            this.bitCounts[lengths[start + index]]++;
            index++;
            counter--;
        }
        while (counter != 0);

        // When every length is zero there is nothing to decode, so the root is marked -1 with zero
        // bits and the build succeeds.
        if (this.bitCounts[0] == count)
        {
            table[0] = -1;
            bits[0] = 0;
            return 0;
        }

        int lookupBits = bits[0];
        int current = 1;
        for (; current <= 15; current++)
        {
            if (this.bitCounts[current] != 0)
            {
                break;
            }
        }

        int length = current;
        // Clamps the root width between the shortest and the longest length present.
        if (lookupBits < current)
        {
            lookupBits = current;
        }

        counter = 15;
        for (; counter != 0; counter--)
        {
            if (this.bitCounts[counter] != 0)
            {
                break;
            }
        }

        int maxLength = counter;
        if (lookupBits > counter)
        {
            lookupBits = counter;
        }

        bits[0] = lookupBits;
        // Tracks the code space left at each length. For example, lengths {1,1,1} leave 2 - 3 < 0
        // slots and fail with -3, while {2,1,3,3} use the space up exactly.
        int dummyCodes = 1 << current;
        while (current < counter)
        {
            if ((dummyCodes -= this.bitCounts[current]) < 0)
            {
                return -3;
            }

            current++;
            dummyCodes <<= 1;
        }

        if ((dummyCodes -= this.bitCounts[counter]) < 0)
        {
            return -3;
        }

        // Leftover slots are counted as extra codes of the longest length, so the fill covers
        // them; they become invalid entries.
        this.bitCounts[counter] += dummyCodes;

        this.offsets[1] = current = 0;
        index = 1;
        int next = 2;
        // Prefix sums give each length its start in work. For {2,1,3,3}, lengths 1, 2 and 3 start
        // at 0, 1 and 2.
        while (--counter != 0)
        {
            this.offsets[next] = current += this.bitCounts[index];
            next++;
            index++;
        }

        counter = 0;
        index = 0;
        // Sorts symbols by length, then by symbol number, skipping zero-length symbols. For
        // {2,1,3,3} this gives work = [1,0,2,3].
        do
        {
            if ((current = lengths[start + index]) != 0)
            {
                work[this.offsets[current]++] = counter;
            }

            index++;
            counter++;
        }
        while (counter < count);

        // count now holds the number of real symbols, so any index at or past it is a dummy code.
        count = this.offsets[maxLength];
        this.offsets[0] = counter = 0;
        index = 0;
        int level = -1;
        int bitsBefore = -lookupBits;
        this.tableStack[0] = 0;
        int tableStart = 0;
        int tableSize = 0;
        for (; length <= maxLength; length++)
        {
            int codesLeft = this.bitCounts[length];
            while (codesLeft-- != 0)
            {
                // A code longer than the bits covered so far needs a new sub-table one level
                // deeper.
                while (length > bitsBefore + lookupBits)
                {
                    level++;
                    bitsBefore += lookupBits;
                    tableSize = maxLength - bitsBefore;
                    tableSize = tableSize > lookupBits ? lookupBits : tableSize;
                    int fill = 1 << (current = length - bitsBefore);
                    // Widens the sub-table while the codes of longer lengths still fill the
                    // doubled space, never beyond tableSize.
                    if (fill > codesLeft + 1)
                    {
                        fill -= codesLeft + 1;
                        next = length;
                        if (current < tableSize)
                        {
                            while (++current < tableSize)
                            {
                                if ((fill <<= 1) <= this.bitCounts[++next])
                                {
                                    break;
                                }

                                fill -= this.bitCounts[next];
                            }
                        }
                    }

                    tableSize = 1 << current;
                    if (used[0] + tableSize > 1440)
                    {
                        return -3;
                    }

                    this.tableStack[level] = tableStart = used[0];
                    used[0] += tableSize;
                    // Below the root, writes a link entry into the parent at the slot picked by
                    // the code's low bits. The link holds the sub-table width, the parent width
                    // and the offset from the parent's start.
                    if (level != 0)
                    {
                        this.offsets[level] = counter;
                        this.entry[0] = (byte)current;
                        this.entry[1] = (byte)lookupBits;
                        current = counter >> (bitsBefore - lookupBits);
                        this.entry[2] = tableStart - this.tableStack[level - 1] - current;
                        System.Buffer.BlockCopy(this.entry, 0, hufts, (this.tableStack[level - 1] + current) * 3 * 4, 12);
                    }
                    else
                    {
                        table[0] = tableStart;
                    }
                }

                this.entry[1] = (byte)(length - bitsBefore);
                // Sets the entry op: 192 for dummy codes, 0 for symbols under 256, 96 for other
                // symbols under simpleCount, and otherwise 80 plus the extra-bit count with the
                // value taken from baseValues.
                if (index >= count)
                {
                    this.entry[0] = 192;
                }
                else if (work[index] < simpleCount)
                {
                    this.entry[0] = (byte)(work[index] < 256 ? 0 : 96);
                    this.entry[2] = work[index++];
                }
                else
                {
                    this.entry[0] = (byte)(extraBits[work[index] - simpleCount] + 16 + 64);
                    this.entry[2] = baseValues[work[index++] - simpleCount];
                }

                // Only the low (length - bitsBefore) bits pick the entry, so it is repeated every
                // step slots to cover all higher-bit values.
                int step = 1 << (length - bitsBefore);
                for (current = counter >> bitsBefore; current < tableSize; current += step)
                {
                    System.Buffer.BlockCopy(this.entry, 0, hufts, (tableStart + current) * 3 * 4, 12);
                }

                // counter holds the code bit-reversed; this advances it to the next code of the
                // same length, so for length 3, 100 becomes 010.
                for (current = 1 << (length - 1); (counter & current) != 0; current >>= 1)
                {
                    counter ^= current;
                }

                counter ^= current;
                int mask = (1 << bitsBefore) - 1;
                // Climbs back up levels while the new code's low bits no longer match the prefix a
                // sub-table was built for.
                while ((counter & mask) != this.offsets[level])
                {
                    level--;
                    bitsBefore -= lookupBits;
                    mask = (1 << bitsBefore) - 1;
                }
            }
        }

        if (dummyCodes == 0 || maxLength == 1)
        {
            return 0;
        }

        return -5;
    }
    internal int BuildLiteralTree(
        int[] lengths, int[] bits, int[] table, int[] hufts,
        ZlibCodec codec)
    {
        this.InitWorkArea(19);
        this.usedCount[0] = 0;
        // All 19 symbols are simple, so each entry stores the symbol itself with op 0. An
        // incomplete code or a zero root width is turned into -3 with its own message.
        int num = this.BuildTable(lengths, 0, 19, 19, null, null, table, bits, hufts, this.usedCount, this.values);
        if (num == -3)
        {
            codec.message = StringTable5.Lookup(-845060634);
        }
        else if (num == -5 || bits[0] == 0)
        {
            codec.message = StringTable5.Lookup(-845060728);
            num = -3;
        }
        return num;
    }

    internal int BuildDynamicTrees(
        int literalCount, int distanceCount,
        int[] lengths, int[] literalBits, int[] distanceBits,
        int[] literalTable, int[] distanceTable, int[] hufts,
        ZlibCodec codec)
    {
        this.InitWorkArea(288);
        this.usedCount[0] = 0;
        // Symbols from 257 upward read lengthBase and lengthExtra at index symbol - 257.
        int num = this.BuildTable(lengths, 0, literalCount, 257, lengthBase, lengthExtra, literalTable, literalBits, hufts, this.usedCount, this.values);
        if (num != 0 || literalBits[0] == 0)
        {
            if (num == -3)
            {
                codec.message = StringTable5.Lookup(-845060674);
            }
            else if (num != -4)
            {
                codec.message = StringTable5.Lookup(-845060507);
                num = -3;
            }
            return num;
        }
        this.InitWorkArea(288);
        // Distance lengths follow the literal lengths in the same array, and with simpleCount 0
        // every symbol reads distanceBase. An empty distance tree is accepted only when
        // literalCount is at most 257.
        num = this.BuildTable(lengths, literalCount, distanceCount, 0, distanceBase, distanceExtra, distanceTable, distanceBits, hufts, this.usedCount, this.values);
        if (num != 0 || (distanceBits[0] == 0 && literalCount > 257))
        {
            if (num == -3)
            {
                codec.message = StringTable5.Lookup(-845060608);
            }
            else if (num == -5)
            {
                codec.message = StringTable5.Lookup(-845060563);
                num = -3;
            }
            else if (num != -4)
            {
                codec.message = StringTable5.Lookup(-845060402);
                num = -3;
            }
            return num;
        }
        return 0;
    }
    internal static int GetFixedTrees(
        int[] literalBits, int[] distanceBits,
        int[][] literalTable, int[][] distanceTable,
        ZlibCodec codec)
    {
        literalBits[0] = 9;
        distanceBits[0] = 5;
        // The static tables are passed out by reference through the one-slot arrays, with root
        // widths of 9 and 5 bits.
        literalTable[0] = fixedLiteralTable;
        distanceTable[0] = fixedDistanceTable;
        return 0;
    }
    private void InitWorkArea(int size)
    {
        if (this.usedCount == null)
        {
            this.usedCount = new int[1];
            this.values = new int[size];
            this.bitCounts = new int[16];
            this.entry = new int[3];
            this.tableStack = new int[15];
            this.offsets = new int[16];
        }
        if (this.values.Length < size)
        {
            this.values = new int[size];
        }
        for (int i = 0; i < size; i++)
        {
            this.values[i] = 0;
        }
        for (int i = 0; i < 16; i++)
        {
            this.bitCounts[i] = 0;
        }
        for (int i = 0; i < 3; i++)
        {
            this.entry[i] = 0;
        }
        // bitCounts has just been zeroed, so these copies clear all 15 ints of tableStack and all
        // 16 ints of offsets.
        System.Buffer.BlockCopy(this.bitCounts, 0, this.tableStack, 0, 60);
        System.Buffer.BlockCopy(this.bitCounts, 0, this.offsets, 0, 64);
    }
}
