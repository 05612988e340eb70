/*
 * Builds DEFLATE-style Huffman decoding tables from code-length arrays, writing three-int entries
 * into a hufts array the caller supplies. BuildCodeLengthTable and BuildLiteralAndDistanceTables
 * reset the shared scratch arrays through ResetWorkspace and then call BuildTable. BuildTable
 * counts the lengths, rejects oversubscribed codes, sorts symbols by length, and fills a root
 * table plus linked sub-tables. On failure the wrappers set the stream's label and return a
 * negative code. GetFixedCodeTables hands back the static fixed tables instead of building any.
 * Because scratch state lives in instance fields, concurrent builds on one instance would share
 * it.
 */
using System;

internal sealed class HuffmanTableBuilder
{
    /// <summary>
    /// Returned by reference from GetFixedCodeTables, so every caller shares these arrays.
    /// </summary>
    internal static readonly int[] FixedLiteralCodes;

    internal static readonly int[] FixedDistanceCodes;

    /// <summary>
    /// The base and extra-bit tables are indexed by symbol minus simpleCount: minus 257 for
    /// literal/length symbols and minus 0 for distances.
    /// </summary>
    internal static readonly int[] LengthBaseTable;

    internal static readonly int[] LengthExtraTable;

    internal static readonly int[] DistanceBaseTable;

    internal static readonly int[] DistanceExtraTable;

    /// <summary>
    /// One-element running count of used hufts entries. It is not cleared between the literal and
    /// distance builds, so the distance tables are appended after the literal ones.
    /// </summary>
    internal int[] TableCursor;

    /// <summary>
    /// Receives the used symbols sorted by code length, which is the values argument of BuildTable.
    /// </summary>
    internal int[] WorkArea;

    internal int[] CodeLengthCounts;

    /// <summary>
    /// Scratch triple copied into hufts: an operation/extra-bits byte, a bit count, then a value, a
    /// base or a sub-table offset.
    /// </summary>
    internal int[] TableEntry;

    internal int[] LevelStarts;

    /// <summary>
    /// First holds the next free sorted slot for each length, then is reused as the code prefix
    /// that opened each sub-table level.
    /// </summary>
    internal int[] NextCodeOffsets;

    /// <summary>
    /// Returns 0 on success, -3 when the code is oversubscribed or the 1440-entry limit is
    /// exceeded, and -5 when the code is incomplete and its longest length is above 1. bitCount[0]
    /// is in/out: it brings in the requested lookup bits and returns the bits actually used.
    /// Because the counting loop is a do-while, count must be at least 1.
    /// </summary>
    private int BuildTable(int[] codeLengths, int offset, int count, int simpleCount, int[] baseValues, int[] extraBits, int[] tableStart, int[] bitCount, int[] hufts, int[] huftCount, int[] values)
    {
        int index = 0;
        int remaining = count;
        do
        {
            CodeLengthCounts[codeLengths[offset + index]]++;
            index++;
            remaining--;
        }
        while (remaining != 0);

        // When every length is zero, there is no table, the root index is -1 and the bit count is
        // zero, but the call still succeeds; the callers decide whether this is an error.
        if (CodeLengthCounts[0] == count)
        {
            tableStart[0] = -1;
            bitCount[0] = 0;
            return 0;
        }

        // The requested lookup bits are clamped between the shortest and longest used lengths. For
        // example, a request of 9 with lengths 1 to 7 becomes 7.
        int lookupBits = bitCount[0];
        int length = 1;
        for (; length <= 15; length++)
        {
            if (CodeLengthCounts[length] != 0)
            {
                break;
            }
        }

        int currentLength = length;
        if (lookupBits < length)
        {
            lookupBits = length;
        }

        int maxLength = 15;
        for (; maxLength != 0; maxLength--)
        {
            if (CodeLengthCounts[maxLength] != 0)
            {
                break;
            }
        }

        int maxCodeLength = maxLength;
        if (lookupBits > maxLength)
        {
            lookupBits = maxLength;
        }

        bitCount[0] = lookupBits;
        // Kraft check: start with 2^shortest free codes, subtract each length's count, and double
        // for each extra bit; a negative result means oversubscribed. For lengths {2,1,3,3}: 2−1=1
        // doubles to 2, 2−1=1 doubles to 2, then 2−2=0, so the code is exactly complete.
        int dummyCodes = 1 << length;
        while (length < maxLength)
        {
            if ((dummyCodes -= CodeLengthCounts[length]) < 0)
            {
                return -3;
            }

            length++;
            dummyCodes <<= 1;
        }

        if ((dummyCodes -= CodeLengthCounts[maxLength]) < 0)
        {
            return -3;
        }

        // Leftover slots count as extra codes of the longest length; they later receive the 192
        // marker because they lie past valueCount.
        CodeLengthCounts[maxLength] += dummyCodes;
        int offsetSum = 0;
        NextCodeOffsets[1] = offsetSum;
        index = 1;
        int slot = 2;
        // This loop consumes maxLength, which is why maxCodeLength keeps a copy. For {2,1,3,3} the
        // offsets for lengths 1, 2 and 3 become 0, 1 and 2.
        while (--maxLength != 0)
        {
            offsetSum += CodeLengthCounts[index];
            NextCodeOffsets[slot] = offsetSum;
            slot++;
            index++;
        }

        int symbol = 0;
        index = 0;
        do
        {
            int codeLength = codeLengths[offset + index];
            if (codeLength != 0)
            {
                // Stable sort by length: for {2,1,3,3} the values become 1, 0, 2, 3, and
                // NextCodeOffsets[3] ends at 4, which becomes valueCount.
                values[NextCodeOffsets[codeLength]++] = symbol;
            }

            index++;
            symbol++;
        }
        while (symbol < count);

        int valueCount = NextCodeOffsets[maxCodeLength];
        int code = 0;
        NextCodeOffsets[0] = 0;
        index = 0;
        int level = -1;
        int skippedBits = -lookupBits;
        LevelStarts[0] = 0;
        int tableIndex = 0;
        int tableSize = 0;
        for (; currentLength <= maxCodeLength; currentLength++)
        {
            int remainingCodes = CodeLengthCounts[currentLength];
            while (remainingCodes-- != 0)
            {
                // Opens deeper tables while the current length exceeds the bits already covered.
                // Each new table takes at most lookupBits bits, and fewer when the remaining codes
                // of this length and longer ones already fill it.
                while (currentLength > skippedBits + lookupBits)
                {
                    level++;
                    skippedBits += lookupBits;
                    tableSize = maxCodeLength - skippedBits;
                    tableSize = (tableSize > lookupBits) ? lookupBits : tableSize;
                    int tableBits = currentLength - skippedBits;
                    int fill = 1 << tableBits;
                    if (fill > remainingCodes + 1)
                    {
                        fill -= remainingCodes + 1;
                        int lengthIndex = currentLength;
                        if (tableBits < tableSize)
                        {
                            while (++tableBits < tableSize)
                            {
                                if ((fill <<= 1) <= CodeLengthCounts[++lengthIndex])
                                {
                                    break;
                                }

                                fill -= CodeLengthCounts[lengthIndex];
                            }
                        }
                    }

                    tableSize = 1 << tableBits;
                    if (huftCount[0] + tableSize > 1440)
                    {
                        return -3;
                    }

                    LevelStarts[level] = tableIndex = huftCount[0];
                    huftCount[0] += tableSize;
                    // The root table's start goes to tableStart. A deeper table gets a link entry
                    // in its parent, placed at the slot selected by the code's bits for that
                    // level, holding its bit width, the parent's lookup bits and its offset from
                    // the parent's start.
                    if (level != 0)
                    {
                        NextCodeOffsets[level] = code;
                        TableEntry[0] = (sbyte)tableBits;
                        TableEntry[1] = (sbyte)lookupBits;
                        int entryIndex = BitOps.ShiftRight(code, skippedBits - lookupBits);
                        TableEntry[2] = tableIndex - LevelStarts[level - 1] - entryIndex;
                        Array.Copy(TableEntry, 0, hufts, (LevelStarts[level - 1] + entryIndex) * 3, 3);
                    }
                    else
                    {
                        tableStart[0] = tableIndex;
                    }
                }

                TableEntry[1] = (sbyte)(currentLength - skippedBits);
                // Entry kinds: 192 for unused slots, 0 for values below 256, 96 for other values
                // below simpleCount, and extra bits plus 80 with a base value for all the rest.
                if (index >= valueCount)
                {
                    TableEntry[0] = 192;
                }
                else if (values[index] < simpleCount)
                {
                    TableEntry[0] = (sbyte)((values[index] < 256) ? 0 : 96);
                    TableEntry[2] = values[index++];
                }
                else
                {
                    TableEntry[0] = (sbyte)(extraBits[values[index] - simpleCount] + 16 + 64);
                    TableEntry[2] = baseValues[values[index++] - simpleCount];
                }

                // Codes are held bit-reversed, so an entry is repeated every 2^(length −
                // skippedBits) slots to cover all settings of the bits it leaves unused.
                int step = 1 << (currentLength - skippedBits);
                int entry = BitOps.ShiftRight(code, skippedBits);
                while (entry < tableSize)
                {
                    Array.Copy(TableEntry, 0, hufts, (tableIndex + entry) * 3, 3);
                    entry += step;
                }

                // Bit-reversed increment: clear set bits from the top down, then set the first
                // clear bit. With length 3, code 4 (100) becomes 2 (010).
                int bit = 1 << (currentLength - 1);
                for (; (code & bit) != 0; code ^= bit, bit = BitOps.ShiftRight(bit, 1))
                {
                }

                code ^= bit;
                int mask = (1 << skippedBits) - 1;
                // Leaves sub-tables whose prefix no longer matches the low bits of the next code.
                while ((code & mask) != NextCodeOffsets[level])
                {
                    level--;
                    skippedBits -= lookupBits;
                    mask = (1 << skippedBits) - 1;
                }
            }
        }

        if (dummyCodes == 0 || maxCodeLength == 1)
        {
            return 0;
        }

        return -5;
    }

    internal int BuildCodeLengthTable(int[] codeLengths, int[] bitCount, int[] tableStart, int[] hufts, CompressionStream5 stream)
    {
        // All 19 code-length symbols are below simpleCount, so no base or extra tables are needed.
        // A -5 result or a zero bit count is turned into -3 with a label.
        ResetWorkspace(19);
        TableCursor[0] = 0;
        int result = BuildTable(codeLengths, 0, 19, 19, null, null, tableStart, bitCount, hufts, TableCursor, WorkArea);
        if (result == -3)
        {
            stream.label = StringDecoder2.GetString(1580253778);
        }
        else if (result == -5 || bitCount[0] == 0)
        {
            stream.label = StringDecoder2.GetString(1580253696);
            result = -3;
        }

        return result;
    }

    internal int BuildLiteralAndDistanceTables(int literalCount, int distanceCount, int[] codeLengths, int[] literalBits, int[] distanceBits, int[] literalTable, int[] distanceTable, int[] hufts, CompressionStream5 stream)
    {
        ResetWorkspace(288);
        TableCursor[0] = 0;
        // The literal/length lengths are the first literalCount entries; symbols from 257 upward
        // map through the length tables.
        int result = BuildTable(codeLengths, 0, literalCount, 257, LengthBaseTable, LengthExtraTable, literalTable, literalBits, hufts, TableCursor, WorkArea);
        if (result != 0 || literalBits[0] == 0)
        {
            if (result == -3)
            {
                stream.label = StringDecoder2.GetString(1580253754);
            }
            else if (result != -4)
            {
                stream.label = StringDecoder2.GetString(1580253933);
                result = -3;
            }

            return result;
        }

        ResetWorkspace(288);
        // The distance lengths start at offset literalCount. A zero distance bit count is rejected
        // only when literalCount exceeds 257.
        result = BuildTable(codeLengths, literalCount, distanceCount, 0, DistanceBaseTable, DistanceExtraTable, distanceTable, distanceBits, hufts, TableCursor, WorkArea);
        if (result != 0 || (distanceBits[0] == 0 && literalCount > 257))
        {
            if (result == -3)
            {
                stream.label = StringDecoder2.GetString(1580253832);
            }
            else if (result == -5)
            {
                stream.label = StringDecoder2.GetString(1580253861);
                result = -3;
            }
            else if (result != -4)
            {
                stream.label = StringDecoder2.GetString(1580256586);
                result = -3;
            }

            return result;
        }

        return 0;
    }

    internal static int GetFixedCodeTables(int[] literalBits, int[] distanceBits, int[][] literalTable, int[][] distanceTable, CompressionStream5 stream)
    {
        // The fixed tables use 9 lookup bits for literals and 5 for distances, and this call
        // always returns 0.
        literalBits[0] = 9;
        distanceBits[0] = 5;
        literalTable[0] = FixedLiteralCodes;
        distanceTable[0] = FixedDistanceCodes;
        return 0;
    }

    private void ResetWorkspace(int size)
    {
        // The first call allocates arrays that are already zeroed and returns at once. Later calls
        // grow WorkArea only when it is too short and clear just its first size entries.
        // TableCursor is never cleared here; the callers reset it.
        if (TableCursor == null)
        {
            TableCursor = new int[1];
            WorkArea = new int[size];
            CodeLengthCounts = new int[16];
            TableEntry = new int[3];
            LevelStarts = new int[15];
            NextCodeOffsets = new int[16];
            return;
        }

        if (WorkArea.Length < size)
        {
            WorkArea = new int[size];
        }

        Array.Clear(WorkArea, 0, size);
        Array.Clear(CodeLengthCounts, 0, 16);
        TableEntry[0] = 0;
        TableEntry[1] = 0;
        TableEntry[2] = 0;
        Array.Clear(LevelStarts, 0, 15);
        Array.Clear(NextCodeOffsets, 0, 16);
    }
}
