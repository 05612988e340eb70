using System;

/// <summary>
/// Builds the lookup tables used to decode canonical Huffman codes in a deflate-style stream.
/// BuildTree counts the code lengths and checks that the set is neither over-subscribed nor
/// incomplete. It then sorts symbols by length and writes int triples into a shared table array,
/// linking sub-tables for codes longer than the root width. BuildLiteralTree and BuildDynamicTrees
/// clear the scratch arrays through InitializeWorkArea, call BuildTree and turn its status into a
/// message on the CompressionStream.
/// </summary>
internal sealed class HuffmanTreeBuilder
{
    /// <summary>
    /// A one-element box that records how many table triples have been used, so later builds append
    /// after earlier ones.
    /// </summary>
    private int[] usedCount = null;
    private int[] workArea = null;
    private int[] bitLengthCounts = null;
    /// <summary>
    /// The entry being built: [0] holds operation bits, [1] the bits consumed and [2] a symbol, a
    /// base value or a sub-table offset. It is copied into the table as 12 bytes.
    /// </summary>
    private int[] tableEntry = null;
    private int[] tableStack = null;
    /// <summary>
    /// The first workArea slot for each code length, later reused per level to hold the code prefix
    /// of the open sub-table.
    /// </summary>
    private int[] offsets = null;
    private static int[] fixedLiteralTable;
    private static int[] fixedDistanceTable;
    private static int[] lengthBase;
    private static int[] lengthExtra;
    private static int[] distanceBase;
    private static int[] distanceExtra;

    public HuffmanTreeBuilder()
    {
    }

    /// <summary>
    /// Returns 0 on success and -3 for an over-subscribed set or for more than 1440 triples. It
    /// returns -5 for an incomplete set unless the longest length is 1. On entry maxBits[0] is the
    /// requested root width and on return the width used; tableStart[0] gets the root index, or -1
    /// when every length is zero.
    /// </summary>
    private int BuildTree(int[] lengths, int offset, int count, int simpleCount, int[] baseValues, int[] extraBits, int[] tableStart, int[] maxBits, int[] table, int[] tableUsed, int[] values)
    {
        int current, counter;
        int cursor = 0;
        counter = count;
        do
        {
            bitLengthCounts[lengths[offset + cursor]]++;
            cursor++;
            counter--;
        }
        while (counter != 0);
        // When every length is zero there are no codes, so no table is built and 0 is returned.
        if (bitLengthCounts[0] == count)
        {
            tableStart[0] = -1;
            maxBits[0] = 0;
            return 0;
        }
        int tableBits = maxBits[0];
        for (current = 1; current <= 15; current++)
        {
            if (bitLengthCounts[current] != 0)
            {
                break;
            }
        }
        int length = current;
        // The root width is clamped between the shortest and longest length in use; a request of 9
        // with lengths 1 to 3 becomes 3.
        if (tableBits < current)
        {
            tableBits = current;
        }
        for (counter = 15; counter != 0; counter--)
        {
            if (bitLengthCounts[counter] != 0)
            {
                break;
            }
        }
        int maxLength = counter;
        if (tableBits > counter)
        {
            tableBits = counter;
        }
        maxBits[0] = tableBits;
        // Starts with 2 to the power of the shortest length, subtracts the codes at each length
        // and doubles. For lengths {2,1,3,3} this gives 2-1=1, then 2-1=1, then 2-2=0, a complete
        // set; a negative result means too many codes.
        int dummyCodes = 1 << current;
        for (; current < counter; current++, dummyCodes <<= 1)
        {
            if ((dummyCodes = dummyCodes - bitLengthCounts[current]) < 0)
            {
                return -3;
            }
        }
        if ((dummyCodes = dummyCodes - bitLengthCounts[counter]) < 0)
        {
            return -3;
        }
        // Leftover slots count as extra longest-length codes so the table fills completely; the
        // remainder still gives -5 at the end.
        bitLengthCounts[counter] += dummyCodes;
        offsets[1] = current = 0;
        cursor = 1;
        int slot = 2;
        // Each offsets slot becomes a running sum of the counts of shorter lengths.
        while (--counter != 0)
        {
            offsets[slot] = current = current + bitLengthCounts[cursor];
            slot++;
            cursor++;
        }
        counter = 0;
        cursor = 0;
        // Stores symbols in increasing order within each length, which is the canonical code
        // order.
        do
        {
            if ((current = lengths[offset + cursor]) != 0)
            {
                values[offsets[current]++] = counter;
            }
            cursor++;
        }
        while (++counter < count);
        // offsets[maxLength] has moved past the last symbol, so count now holds the number of
        // symbols with a nonzero length.
        count = offsets[maxLength];
        offsets[0] = counter = 0;
        cursor = 0;
        int level = -1;
        int skippedBits = -tableBits;
        tableStack[0] = 0;
        int tableIndex = 0;
        int tableSize = 0;
        int fill;
        for (; length <= maxLength; length++)
        {
            int codesLeft = bitLengthCounts[length];
            while (codesLeft-- != 0)
            {
                while (length > skippedBits + tableBits)
                {
                    level++;
                    skippedBits += tableBits;
                    tableSize = maxLength - skippedBits;
                    tableSize = tableSize > tableBits ? tableBits : tableSize;
                    // Sizes the new sub-table from the bits this code needs, growing it while
                    // codes of the following lengths would still fill it, up to tableBits.
                    if ((fill = 1 << (current = length - skippedBits)) > codesLeft + 1)
                    {
                        fill -= codesLeft + 1;
                        slot = length;
                        if (current < tableSize)
                        {
                            while (++current < tableSize)
                            {
                                if ((fill = fill << 1) <= bitLengthCounts[++slot])
                                {
                                    break;
                                }
                                fill -= bitLengthCounts[slot];
                            }
                        }
                    }
                    tableSize = 1 << current;
                    if (tableUsed[0] + tableSize > 1440)
                    {
                        return -3;
                    }
                    tableStack[level] = tableIndex = tableUsed[0];
                    tableUsed[0] += tableSize;
                    // A nested sub-table is linked from the parent slot for the current code
                    // prefix: [0] holds its bit width and [2] its offset relative to that slot.
                    if (level != 0)
                    {
                        offsets[level] = counter;
                        tableEntry[0] = (byte)current;
                        tableEntry[1] = (byte)tableBits;
                        current = counter >> skippedBits - tableBits;
                        tableEntry[2] = tableIndex - tableStack[level - 1] - current;
                        Buffer.BlockCopy(tableEntry, 0, table, (tableStack[level - 1] + current) * 3 * 4, 12);
                    }
                    else
                    {
                        tableStart[0] = tableIndex;
                    }
                }
                tableEntry[1] = (byte)(length - skippedBits);
                // Once the symbols run out, 192 marks an invalid code.
                if (cursor >= count)
                {
                    tableEntry[0] = 192;
                }
                else if (values[cursor] < simpleCount)
                {
                    // Symbols below 256 get operation 0; the other simple symbols, 256 when
                    // simpleCount is 257, get 96.
                    tableEntry[0] = (byte)(values[cursor] < 256 ? 0 : 96);
                    tableEntry[2] = values[cursor++];
                }
                else
                {
                    // Other symbols store 16 + 64 plus their extra-bit count, with the base value
                    // taken from baseValues.
                    tableEntry[0] = (byte)(extraBits[values[cursor] - simpleCount] + 16 + 64);
                    tableEntry[2] = baseValues[values[cursor++] - simpleCount];
                }
                // Codes are indexed bit-reversed, so the entry is repeated every 2^(length -
                // skippedBits) slots; each longer index that shares these low bits reaches this
                // symbol.
                fill = 1 << length - skippedBits;
                for (current = counter >> skippedBits; current < tableSize; current += fill)
                {
                    Buffer.BlockCopy(tableEntry, 0, table, (tableIndex + current) * 3 * 4, 12);
                }
                // Increments counter as a bit-reversed code of the current length.
                for (current = 1 << length - 1; (counter & current) != 0; current >>= 1)
                {
                    counter ^= current;
                }
                counter ^= current;
                int mask = (1 << skippedBits) - 1;
                // Steps back out of sub-tables whose prefix no longer matches the new code.
                while ((counter & mask) != offsets[level])
                {
                    level--;
                    skippedBits -= tableBits;
                    mask = (1 << skippedBits) - 1;
                }
            }
        }
        return dummyCodes != 0 && maxLength != 1 ? -5 : 0;
    }

    internal int BuildLiteralTree(int[] codeLengths, int[] bits, int[] treeStart, int[] table, CompressionStream stream)
    {
        // The 19 code-length symbols are all simple, so no base or extra tables are passed.
        InitializeWorkArea(19);
        usedCount[0] = 0;
        int result = BuildTree(codeLengths, 0, 19, 19, null, null, treeStart, bits, table, usedCount, workArea);
        // -3 keeps its own message; -5 or a zero root width is turned into -3 with a different
        // message.
        if (result == -3)
        {
            stream.Message = StringDecoder2.GetString(1580253778);
        }
        else if (result == -5 || bits[0] == 0)
        {
            stream.Message = StringDecoder2.GetString(1580253696);
            result = -3;
        }
        return result;
    }

    internal int BuildDynamicTrees(int literalCount, int distanceCount, int[] codeLengths, int[] literalBits, int[] distanceBits, int[] literalTree, int[] distanceTree, int[] table, CompressionStream stream)
    {
        InitializeWorkArea(288);
        usedCount[0] = 0;
        // Literal/length lengths occupy codeLengths[0..literalCount); symbols from 257 up use
        // lengthBase and lengthExtra.
        int result = BuildTree(codeLengths, 0, literalCount, 257, lengthBase, lengthExtra, literalTree, literalBits, table, usedCount, workArea);
        if (result != 0 || literalBits[0] == 0)
        {
            if (result == -3)
            {
                stream.Message = StringDecoder2.GetString(1580253754);
            }
            else if (result != -4)
            {
                stream.Message = StringDecoder2.GetString(1580253933);
                result = -3;
            }
            return result;
        }
        // This call resets the scratch arrays but not usedCount, so the distance tables are placed
        // after the literal tables in the same array.
        InitializeWorkArea(288);
        // Distance lengths follow the literal lengths; with simpleCount 0 every distance symbol
        // uses distanceBase and distanceExtra.
        result = BuildTree(codeLengths, literalCount, distanceCount, 0, distanceBase, distanceExtra, distanceTree, distanceBits, table, usedCount, workArea);
        // An empty distance table is accepted only when literalCount is 257 or less.
        if (result != 0 || distanceBits[0] == 0 && literalCount > 257)
        {
            if (result == -3)
            {
                stream.Message = StringDecoder2.GetString(1580253832);
            }
            else if (result == -5)
            {
                stream.Message = StringDecoder2.GetString(1580253861);
                result = -3;
            }
            else if (result != -4)
            {
                stream.Message = StringDecoder2.GetString(1580256586);
                result = -3;
            }
            return result;
        }
        return 0;
    }

    internal static int GetFixedTrees(int[] literalBits, int[] distanceBits, int[][] literalTree, int[][] distanceTree, CompressionStream stream)
    {
        // Fixed trees use root widths of 9 and 5 and the shared static tables; nothing is built.
        literalBits[0] = 9;
        distanceBits[0] = 5;
        literalTree[0] = fixedLiteralTable;
        distanceTree[0] = fixedDistanceTable;
        return 0;
    }

    private void InitializeWorkArea(int size)
    {
        int valueIndex, countIndex, entryIndex;
        // The arrays are allocated on the first call only; later calls just grow workArea and
        // clear the arrays.
        if (usedCount == null)
        {
            usedCount = new int[1];
            workArea = new int[size];
            bitLengthCounts = new int[16];
            tableEntry = new int[3];
            tableStack = new int[15];
            offsets = new int[16];
        }
        if (workArea.Length < size)
        {
            workArea = new int[size];
        }
        for (valueIndex = 0; valueIndex < size; valueIndex++)
        {
            workArea[valueIndex] = 0;
        }
        for (countIndex = 0; countIndex < 16; countIndex++)
        {
            bitLengthCounts[countIndex] = 0;
        }
        for (entryIndex = 0; entryIndex < 3; entryIndex++)
        {
            tableEntry[entryIndex] = 0;
        }
        // Clears tableStack (15 ints, 60 bytes) and offsets (16 ints, 64 bytes) by copying the
        // freshly zeroed bitLengthCounts over them.
        Buffer.BlockCopy(bitLengthCounts, 0, tableStack, 0, 60);
        Buffer.BlockCopy(bitLengthCounts, 0, offsets, 0, 64);
    }
}
