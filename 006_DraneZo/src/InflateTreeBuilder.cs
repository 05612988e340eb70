/*
 * Builds the Huffman decoding tables used to inflate deflate data. BuildTree turns an array of
 * code lengths into multi-level lookup tables made of three-int entries. BuildBitsTree and
 * BuildDynamicTrees call it for the code-length alphabet and for the literal/length and distance
 * alphabets, then turn its status into a message on the InflateStream. All builds share the
 * instance's scratch arrays, which InitWorkArea allocates once and zeroes before each build;
 * element 0 of tableStart, maxBits and used serves as an in/out value. GetFixedTrees instead hands
 * back the static fixed-code tables.
 */
using System;

internal sealed class InflateTreeBuilder
{
	/// <summary>
	/// Returns 0 for a complete code, -3 for oversubscribed lengths or tables that would exceed
	/// 1440 entries, and -5 for an incomplete code. Count must be at least 1, because the counting
	/// loop is a do/while. Symbols below simpleCount are stored as themselves; higher ones take
	/// their value and extra-bit count from baseValues and extraBits.
	/// </summary>
	private int BuildTree(int[] bitLengths, int offset, int count, int simpleCount, int[] baseValues, int[] extraBits, int[] tableStart, int[] maxBits, int[] table, int[] used, int[] values)
	{
		int index = 0;
		int remaining = count;
		do
		{
			this.bitLengthCounts[bitLengths[offset + index]]++;
			index++;
			remaining--;
		}
		while (remaining != 0);
		// All lengths are zero: no table is built, tableStart is -1 and the lookup width is 0, and
		// the result is still 0. Both callers treat a width of 0 as an error.
		if (this.bitLengthCounts[0] == count)
		{
			tableStart[0] = -1;
			maxBits[0] = 0;
			return 0;
		}
		// maxBits[0] comes in as the preferred first-level width and is clamped between the
		// shortest and the longest length in use.
		int lookupBits = maxBits[0];
		int length = 1;
		while (length <= 15 && this.bitLengthCounts[length] == 0)
		{
			length++;
		}
		int currentLength = length;
		if (lookupBits < length)
		{
			lookupBits = length;
		}
		int maxLength = 15;
		while (maxLength != 0 && this.bitLengthCounts[maxLength] == 0)
		{
			maxLength--;
		}
		if (lookupBits > maxLength)
		{
			lookupBits = maxLength;
		}
		maxBits[0] = lookupBits;
		// Checks that the lengths fit a prefix code: start with 2^shortest slots, let each length
		// consume its codes, and double what is left. For lengths {2,1,3,3}: 2-1=1 doubles to 2,
		// 2-1=1 doubles to 2, then 2-2=0. Any slots left over are added as dummy codes at the
		// longest length.
		int dummyCodes = 1 << length;
		while (length < maxLength)
		{
			dummyCodes -= this.bitLengthCounts[length];
			if (dummyCodes < 0)
			{
				return -3;
			}
			length++;
			dummyCodes <<= 1;
		}
		dummyCodes -= this.bitLengthCounts[maxLength];
		if (dummyCodes < 0)
		{
			return -3;
		}
		this.bitLengthCounts[maxLength] += dummyCodes;
		// bitOffsets[n] becomes the index in values where symbols of length n start. The next loop
		// therefore sorts symbols by length and keeps their order within a length; for {2,1,3,3},
		// values becomes {1,0,2,3}.
		int sum = 0;
		this.bitOffsets[1] = 0;
		index = 1;
		int position = 2;
		remaining = maxLength;
		while (--remaining != 0)
		{
			sum += this.bitLengthCounts[index];
			this.bitOffsets[position] = sum;
			position++;
			index++;
		}
		int code = 0;
		index = 0;
		do
		{
			int bits = bitLengths[offset + index];
			if (bits != 0)
			{
				values[this.bitOffsets[bits]++] = code;
			}
			index++;
		}
		while (++code < count);
		// count now holds the number of real symbols; positions past it are filled with invalid
		// entries.
		count = this.bitOffsets[maxLength];
		this.bitOffsets[0] = code = 0;
		index = 0;
		int level = -1;
		int tableBits = -lookupBits;
		this.tableOffsets[0] = 0;
		int tablePosition = 0;
		int tableSize = 0;
		for (; currentLength <= maxLength; currentLength++)
		{
			int codesLeft = this.bitLengthCounts[currentLength];
			while (codesLeft-- != 0)
			{
				// Opens a sub-table while the current length is longer than the open levels cover.
				// Its width starts at currentLength - tableBits and widens, up to tableSize bits,
				// while longer codes still to be placed need the room.
				while (currentLength > tableBits + lookupBits)
				{
					level++;
					tableBits += lookupBits;
					tableSize = maxLength - tableBits;
					tableSize = tableSize > lookupBits ? lookupBits : tableSize;
					int entryBits = currentLength - tableBits;
					int fill = 1 << entryBits;
					if (fill > codesLeft + 1)
					{
						fill -= codesLeft + 1;
						int next = currentLength;
						if (entryBits < tableSize)
						{
							while (++entryBits < tableSize)
							{
								fill <<= 1;
								if (fill <= this.bitLengthCounts[++next])
								{
									break;
								}
								fill -= this.bitLengthCounts[next];
							}
						}
					}
					tableSize = 1 << entryBits;
					// used[0] counts the entries already taken in the shared table across calls.
					if (used[0] + tableSize > 1440)
					{
						return -3;
					}
					this.tableOffsets[level] = tablePosition = used[0];
					used[0] += tableSize;
					// A sub-table is linked from its parent by an entry holding the sub-table's
					// width, lookupBits and its position relative to that parent entry. The
					// first-level table's start goes to tableStart instead.
					if (level != 0)
					{
						this.bitOffsets[level] = code;
						this.tableEntry[0] = (sbyte)entryBits;
						this.tableEntry[1] = (sbyte)lookupBits;
						int shift = ByteConverter.UnsignedShiftRight(code, tableBits - lookupBits);
						this.tableEntry[2] = tablePosition - this.tableOffsets[level - 1] - shift;
						Array.Copy(this.tableEntry, 0, table, (this.tableOffsets[level - 1] + shift) * 3, 3);
					}
					else
					{
						tableStart[0] = tablePosition;
					}
				}
				this.tableEntry[1] = (sbyte)(currentLength - tableBits);
				// Entries are {op, bits, value}. Op is 192 past the real symbols, 0 for symbols
				// below 256 and 96 for other simple symbols. Otherwise op is 80 plus the extra-bit
				// count, and value is the base value.
				if (index >= count)
				{
					this.tableEntry[0] = 192;
				}
				else if (values[index] < simpleCount)
				{
					this.tableEntry[0] = (sbyte)(values[index] < 256 ? 0 : 96);
					this.tableEntry[2] = values[index++];
				}
				else
				{
					this.tableEntry[0] = (sbyte)(extraBits[values[index] - simpleCount] + 16 + 64);
					this.tableEntry[2] = baseValues[values[index++] - simpleCount];
				}
				// Codes are kept bit-reversed, so a short code is copied into every slot whose low
				// bits match it, stepping by 2^(length - tableBits).
				int step = 1 << currentLength - tableBits;
				int entry = ByteConverter.UnsignedShiftRight(code, tableBits);
				while (entry < tableSize)
				{
					Array.Copy(this.tableEntry, 0, table, (tablePosition + entry) * 3, 3);
					entry += step;
				}
				// Increments code in bit-reversed order by clearing the high set bits and then
				// setting the first clear one. For length 3, 0b110 becomes 0b001, which is the
				// reverse of 3 becoming 4.
				int bit = 1 << currentLength - 1;
				while ((code & bit) != 0)
				{
					code ^= bit;
					bit = ByteConverter.UnsignedShiftRight(bit, 1);
				}
				code ^= bit;
				// Closes levels whose recorded prefix in bitOffsets no longer matches the low bits
				// of the new code.
				int mask = (1 << tableBits) - 1;
				while ((code & mask) != this.bitOffsets[level])
				{
					level--;
					tableBits -= lookupBits;
					mask = (1 << tableBits) - 1;
				}
			}
		}
		// Leftover dummy codes mean the code is incomplete; that is accepted only when the longest
		// length is 1.
		if (dummyCodes == 0 || maxLength == 1)
		{
			return 0;
		}
		return -5;
	}

	internal int BuildBitsTree(int[] bitLengths, int[] bits, int[] tree, int[] table, InflateStream stream)
	{
		// The 19 code-length symbols are all stored as themselves. An incomplete or empty code is
		// also reported as -3.
		this.InitWorkArea(19);
		this.workSpace[0] = 0;
		int result = this.BuildTree(bitLengths, 0, 19, 19, null, null, tree, bits, table, this.workSpace, this.codeValues);
		bool oversubscribed = result == -3;
		if (oversubscribed)
		{
			stream.Message = StringDecoder2.GetString(1580253778);
		}
		else
		{
			bool incomplete = result == -5 || bits[0] == 0;
			if (incomplete)
			{
				stream.Message = StringDecoder2.GetString(1580253696);
				result = -3;
			}
		}
		return result;
	}

	internal int BuildDynamicTrees(int literalCount, int distanceCount, int[] bitLengths, int[] literalBits, int[] distanceBits, int[] literalTree, int[] distanceTree, int[] table, InflateStream stream)
	{
		int result;
		this.InitWorkArea(288);
		this.workSpace[0] = 0;
		// Literal/length symbols from 257 upward take their values from the length base and
		// extra-bit tables.
		int status = this.BuildTree(bitLengths, 0, literalCount, 257, LengthBaseTable, LengthExtraTable, literalTree, literalBits, table, this.workSpace, this.codeValues);
		bool literalFailed = status != 0 || literalBits[0] == 0;
		if (literalFailed)
		{
			if (status == -3)
			{
				stream.Message = StringDecoder2.GetString(1580253754);
			}
			else if (status != -4)
			{
				stream.Message = StringDecoder2.GetString(1580253933);
				status = -3;
			}
			result = status;
		}
		else
		{
			// workSpace is not reset here, so the distance tables are placed after the literal
			// ones in the same array. Distance lengths follow the literal lengths in bitLengths.
			this.InitWorkArea(288);
			status = this.BuildTree(bitLengths, literalCount, distanceCount, 0, DistanceBaseTable, DistanceExtraTable, distanceTree, distanceBits, table, this.workSpace, this.codeValues);
			// An empty distance code is accepted only when literalCount is at most 257. -4 passes
			// through unchanged, and any other failure becomes -3 with a message.
			bool distanceFailed = status != 0 || (distanceBits[0] == 0 && literalCount > 257);
			if (distanceFailed)
			{
				if (status == -3)
				{
					stream.Message = StringDecoder2.GetString(1580253832);
				}
				else if (status == -5)
				{
					stream.Message = StringDecoder2.GetString(1580253861);
					status = -3;
				}
				else if (status != -4)
				{
					stream.Message = StringDecoder2.GetString(1580256586);
					status = -3;
				}
				result = status;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}

	internal static int GetFixedTrees(int[] literalBits, int[] distanceBits, int[][] literalTree, int[][] distanceTree, InflateStream stream)
	{
		// Hands back the shared static arrays themselves; stream is not used.
		literalBits[0] = 9;
		distanceBits[0] = 5;
		literalTree[0] = InflateTreeBuilder.FixedLiteralCodes;
		distanceTree[0] = InflateTreeBuilder.FixedDistanceCodes;
		return 0;
	}

	private void InitWorkArea(int size)
	{
		// Scratch arrays are allocated on first use, and codeValues grows when a larger size is
		// asked for. Each call then zeroes them, copying the zeroed counts over tableOffsets and
		// bitOffsets to clear those too.
		if (this.workSpace == null)
		{
			this.workSpace = new int[1];
			this.codeValues = new int[size];
			this.bitLengthCounts = new int[16];
			this.tableEntry = new int[3];
			this.tableOffsets = new int[15];
			this.bitOffsets = new int[16];
		}
		if (this.codeValues.Length < size)
		{
			this.codeValues = new int[size];
		}
		for (int i = 0; i < size; i++)
		{
			this.codeValues[i] = 0;
		}
		for (int j = 0; j < 16; j++)
		{
			this.bitLengthCounts[j] = 0;
		}
		for (int k = 0; k < 3; k++)
		{
			this.tableEntry[k] = 0;
		}
		Array.Copy(this.bitLengthCounts, 0, this.tableOffsets, 0, 15);
		Array.Copy(this.bitLengthCounts, 0, this.bitOffsets, 0, 16);
	}

	internal static readonly int[] FixedLiteralCodes;

	internal static readonly int[] FixedDistanceCodes;

	internal static readonly int[] LengthBaseTable;

	internal static readonly int[] LengthExtraTable;

	internal static readonly int[] DistanceBaseTable;

	internal static readonly int[] DistanceExtraTable;

	/// <summary>
	/// Element 0 counts the table entries used so far.
	/// </summary>
	internal int[] workSpace;

	internal int[] codeValues;

	/// <summary>
	/// Number of codes of each length 0 to 15, topped up with dummy codes at the longest length.
	/// </summary>
	internal int[] bitLengthCounts;

	internal int[] tableEntry;

	internal int[] tableOffsets;

	/// <summary>
	/// Holds the per-length start indexes while symbols are sorted, then the code prefix of each
	/// open table level.
	/// </summary>
	internal int[] bitOffsets;
}
