/*
 * Decodes the block layer of a DEFLATE stream as a resumable state machine. Inflate reads each
 * three-bit block header, then copies stored blocks, reads dynamic Huffman code lengths or selects
 * fixed tables, and hands the compressed data to CodeDecoder. Decoded bytes go into the circular
 * Window, and Flush moves them from ReadPos to Source's output buffer, updating a running checksum
 * when ChecksumSource is set. When input runs out or the window is full, the bit buffer and
 * positions are saved to fields and to Source, so the next call continues in the same mode. A call
 * returns 1 once the final block is fully flushed, -3 on corrupt data and -2 for an unknown mode.
 */
using System;

internal sealed class Inflater
{
	/// <summary>
	/// Type reads a block header, Lens a stored block's length pair, Stored copies raw bytes, Table
	/// the dynamic header counts, BitTree the code-length code lengths, DynamicTree the literal and
	/// distance lengths, Codes runs CodeDecoder, and Dry flushes the last output; Done and Bad are
	/// final.
	/// </summary>
	private enum InflateState
	{
		Type,
		Lens,
		Stored,
		Table,
		BitTree,
		DynamicTree,
		Codes,
		Dry,
		Done,
		Bad
	}

	/// <summary>
	/// Order in which a dynamic block sends its 19 code-length code lengths; BitTree stores each
	/// 3-bit value at the index taken from this list.
	/// </summary>
	internal static readonly int[] CodeLengthOrder = new int[19]
	{
		16, 17, 18, 0, 8, 7, 9, 6, 10, 5,
		11, 4, 12, 3, 13, 2, 14, 1, 15
	};

	private InflateState mode;

	/// <summary>
	/// Bytes still to copy from the current stored block; it counts down as chunks are copied.
	/// </summary>
	internal int StoredLength;

	/// <summary>
	/// The 14 header bits of a dynamic block: the low 5 are the literal count minus 257, the next 5
	/// the distance count minus 1, and the top 4 the code-length count minus 4.
	/// </summary>
	internal int Header;

	/// <summary>
	/// Next CodeLengths slot to fill in BitTree and DynamicTree, kept in a field so decoding can
	/// resume after input runs out.
	/// </summary>
	internal int CodeIndex;

	internal int[] CodeLengths;

	/// <summary>
	/// One-element out arrays for the tree builder; after BitTree, LengthBits[0] is the lookup
	/// width of the code-length table and DistanceBits[0] its first entry in Table, as the
	/// DynamicTree lookups use them.
	/// </summary>
	internal int[] LengthBits = new int[1];

	internal int[] DistanceBits = new int[1];

	/// <summary>
	/// 1 when the current block's header set the final-block bit, which sends the machine to Dry
	/// instead of Type when the block ends.
	/// </summary>
	internal int LastBlock;

	internal InflateCodes5 CodeDecoder = new InflateCodes5();

	internal CompressionStream5 Source;

	/// <summary>
	/// Input bits read but not yet consumed (low bits first), and how many of them are valid.
	/// </summary>
	internal int BitCount;

	internal int BitAccumulator;

	/// <summary>
	/// Shared Huffman table storage, three ints per entry, holding the code-length table and then
	/// the dynamic literal and distance tables.
	/// </summary>
	internal int[] Table;

	internal byte[] Window;

	internal int WindowSize;

	/// <summary>
	/// Bytes from ReadPos up to WritePos are decoded but not yet flushed; the writer stops one
	/// short of ReadPos, so equal positions mean nothing is pending.
	/// </summary>
	internal int ReadPos;

	internal int WritePos;

	internal object ChecksumSource;

	internal uint Checksum;

	internal HuffmanTableBuilder TreeBuilder = new HuffmanTableBuilder();

	internal Inflater(CompressionStream5 z, object checkfn, int bufsize)
	{
		Source = z;
		Table = new int[4320];
		Window = new byte[bufsize];
		WindowSize = bufsize;
		ChecksumSource = checkfn;
		mode = InflateState.Type;
		// Reset sets the positions to zero and, when a checksum is wanted, seeds Source.checksum.
		Reset();
	}

	/// <summary>
	/// Returns the checksum accumulated so far, then starts over at a block header with an empty
	/// bit buffer and window, restarting the checksum from an update over no data.
	/// </summary>
	internal uint Reset()
	{
		uint result = Checksum;
		mode = InflateState.Type;
		BitCount = 0;
		BitAccumulator = 0;
		ReadPos = (WritePos = 0);
		if (ChecksumSource != null)
		{
			Source.checksum = (Checksum = Adler32Checksum3.Update(0u, null, 0, 0));
		}
		return result;
	}

	/// <summary>
	/// Runs until more input or output room is needed, the stream ends or bad data appears; r is
	/// the status returned if nothing progresses, and it becomes 0 once any input byte is consumed.
	/// </summary>
	internal int Inflate(int r)
	{
		// Works on local copies; every exit stores them back through Suspend or SaveState.
		int nextIn = Source.inputOffset;
		int availIn = Source.inputCount;
		int bits = BitAccumulator;
		int bitCount = BitCount;
		int writePos = WritePos;
		int space = FreeSpace(writePos);
		while (true)
		{
			switch (mode)
			{
			case InflateState.Type:
			{
				while (bitCount < 3)
				{
					if (availIn == 0)
					{
						return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
					}
					r = 0;
					availIn--;
					bits |= (Source.inputBuffer[nextIn++] & 0xFF) << bitCount;
					bitCount += 8;
				}
				// Bit 0 is the final flag and bits 1-2 the type: 0 stored, 1 fixed, 2 dynamic, 3
				// invalid. For example, low bits 101 give type 2 with the final flag set.
				int blockType = bits & 7;
				LastBlock = blockType & 1;
				bits >>= 3;
				bitCount -= 3;
				switch (blockType >> 1)
				{
				case 0:
				{
					// Stored data starts on a byte boundary, so the rest of the partly read byte
					// is dropped.
					int skip = bitCount & 7;
					bits >>= skip;
					bitCount -= skip;
					mode = InflateState.Lens;
					break;
				}
				case 1:
				{
					int[] literalBits = new int[1];
					int[] distanceBits = new int[1];
					int[][] literalTable = new int[1][];
					int[][] distanceTable = new int[1][];
					HuffmanTableBuilder.GetFixedCodeTables(literalBits, distanceBits, literalTable, distanceTable, Source);
					CodeDecoder.Initialize(literalBits[0], distanceBits[0], literalTable[0], 0, distanceTable[0], 0);
					mode = InflateState.Codes;
					break;
				}
				case 2:
					mode = InflateState.Table;
					break;
				default:
					mode = InflateState.Bad;
					Source.label = StringDecoder2.GetString(1580256611);
					return Suspend(bits, bitCount, nextIn, availIn, writePos, -3);
				}
				break;
			}
			case InflateState.Lens:
			{
				// Needs 32 bits: a 16-bit length followed by its ones' complement.
				while (bitCount < 32)
				{
					if (availIn == 0)
					{
						return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
					}
					r = 0;
					availIn--;
					bits |= (Source.inputBuffer[nextIn++] & 0xFF) << bitCount;
					bitCount += 8;
				}
				// For example, a length of 0x0005 must be followed by 0xFFFA, or the block is
				// rejected.
				if ((~bits >> 16 & 0xFFFF) != (bits & 0xFFFF))
				{
					mode = InflateState.Bad;
					Source.label = StringDecoder2.GetString(1580256522);
					return Suspend(bits, bitCount, nextIn, availIn, writePos, -3);
				}
				StoredLength = bits & 0xFFFF;
				// The bit count was byte-aligned on entry, so the loop stops at exactly 32 and the
				// whole buffer is the length pair.
				bits = (bitCount = 0);
				// A zero-length stored block goes straight to the next header, or to Dry if it was
				// final.
				mode = ((StoredLength != 0) ? InflateState.Stored : ((LastBlock != 0) ? InflateState.Dry : InflateState.Type));
				break;
			}
			case InflateState.Stored:
			{
				if (availIn == 0)
				{
					return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
				}
				// With no room, the write position first wraps to 0 if the reader has left it;
				// then output is flushed, and the call suspends if the window is still full.
				if (space == 0)
				{
					if (writePos == WindowSize && ReadPos != 0)
					{
						writePos = 0;
						space = FreeSpace(writePos);
					}
					if (space == 0)
					{
						WritePos = writePos;
						r = Flush(r);
						writePos = WritePos;
						space = FreeSpace(writePos);
						if (writePos == WindowSize && ReadPos != 0)
						{
							writePos = 0;
							space = FreeSpace(writePos);
						}
						if (space == 0)
						{
							return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
						}
					}
				}
				r = 0;
				// Copies as much as input and room allow; for example, with 1000 bytes left, 300
				// input and 500 room, it copies 300 and stays in Stored.
				int count = StoredLength;
				if (count > availIn)
				{
					count = availIn;
				}
				if (count > space)
				{
					count = space;
				}
				Array.Copy(Source.inputBuffer, nextIn, Window, writePos, count);
				nextIn += count;
				availIn -= count;
				writePos += count;
				space -= count;
				StoredLength -= count;
				if (StoredLength == 0)
				{
					mode = ((LastBlock != 0) ? InflateState.Dry : InflateState.Type);
				}
				break;
			}
			case InflateState.Table:
			{
				while (bitCount < 14)
				{
					if (availIn == 0)
					{
						return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
					}
					r = 0;
					availIn--;
					bits |= (Source.inputBuffer[nextIn++] & 0xFF) << bitCount;
					bitCount += 8;
				}
				int header = bits & 0x3FFF;
				Header = header;
				// A 5-bit count above 29 is rejected; a literal field of 30 would mean 287 literal
				// codes.
				if ((header & 0x1F) > 29 || (header >> 5 & 0x1F) > 29)
				{
					mode = InflateState.Bad;
					Source.label = StringDecoder2.GetString(1580256551);
					return Suspend(bits, bitCount, nextIn, availIn, writePos, -3);
				}
				// For example, fields of 29 and 29 give 286 + 30 = 316 lengths.
				int total = 258 + (header & 0x1F) + (header >> 5 & 0x1F);
				// The existing array is reused when it is large enough, clearing only the part
				// about to be filled.
				if (CodeLengths == null || CodeLengths.Length < total)
				{
					CodeLengths = new int[total];
				}
				else
				{
					Array.Clear(CodeLengths, 0, total);
				}
				bits >>= 14;
				bitCount -= 14;
				CodeIndex = 0;
				mode = InflateState.BitTree;
				break;
			}
			case InflateState.BitTree:
			{
				while (CodeIndex < 4 + (Header >> 10))
				{
					while (bitCount < 3)
					{
						if (availIn == 0)
						{
							return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
						}
						r = 0;
						availIn--;
						bits |= (Source.inputBuffer[nextIn++] & 0xFF) << bitCount;
						bitCount += 8;
					}
					CodeLengths[CodeLengthOrder[CodeIndex++]] = bits & 7;
					bits >>= 3;
					bitCount -= 3;
				}
				// Code-length codes that were not sent get length 0.
				while (CodeIndex < 19)
				{
					CodeLengths[CodeLengthOrder[CodeIndex++]] = 0;
				}
				LengthBits[0] = 7;
				int status = TreeBuilder.BuildCodeLengthTable(CodeLengths, LengthBits, DistanceBits, Table, Source);
				// Any nonzero status is returned; only -3 also marks the stream bad, and otherwise
				// the mode stays BitTree, so a later call rebuilds the table.
				if (status != 0)
				{
					r = status;
					if (r == -3)
					{
						CodeLengths = null;
						mode = InflateState.Bad;
					}
					return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
				}
				CodeIndex = 0;
				mode = InflateState.DynamicTree;
				break;
			}
			case InflateState.DynamicTree:
			{
				while (true)
				{
					int header = Header;
					if (CodeIndex >= 258 + (header & 0x1F) + (header >> 5 & 0x1F))
					{
						break;
					}
					int need = LengthBits[0];
					while (bitCount < need)
					{
						if (availIn == 0)
						{
							return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
						}
						r = 0;
						availIn--;
						bits |= (Source.inputBuffer[nextIn++] & 0xFF) << bitCount;
						bitCount += 8;
					}
					// Looks up the entry at DistanceBits[0] offset by the low input bits: its
					// second int is the code's bit length and its third the symbol.
					int length = Table[(DistanceBits[0] + (bits & ConstantTable.Values[need])) * 3 + 1];
					int code = Table[(DistanceBits[0] + (bits & ConstantTable.Values[length])) * 3 + 2];
					if (code < 16)
					{
						bits >>= length;
						bitCount -= length;
						CodeLengths[CodeIndex++] = code;
						continue;
					}
					// Symbol 16 reads 2 extra bits, 17 reads 3 and 18 reads 7; the repeat count
					// starts at 3, or 11 for 18, and the extra bits are added to it.
					int extra = ((code == 18) ? 7 : (code - 14));
					int repeat = ((code == 18) ? 11 : 3);
					// No bits are consumed until the code and its extra bits are all present, so a
					// suspended call retries the same symbol.
					while (bitCount < length + extra)
					{
						if (availIn == 0)
						{
							return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
						}
						r = 0;
						availIn--;
						bits |= (Source.inputBuffer[nextIn++] & 0xFF) << bitCount;
						bitCount += 8;
					}
					bits >>= length;
					bitCount -= length;
					repeat += bits & ConstantTable.Values[extra];
					bits >>= extra;
					bitCount -= extra;
					int index = CodeIndex;
					header = Header;
					// Rejects a run past the total count, or a repeat of the previous length when
					// there is none.
					if (index + repeat > 258 + (header & 0x1F) + (header >> 5 & 0x1F) || (code == 16 && index < 1))
					{
						CodeLengths = null;
						mode = InflateState.Bad;
						Source.label = StringDecoder2.GetString(1580256729);
						return Suspend(bits, bitCount, nextIn, availIn, writePos, -3);
					}
					int value = ((code == 16) ? CodeLengths[index - 1] : 0);
					do
					{
						CodeLengths[index++] = value;
					}
					while (--repeat != 0);
					CodeIndex = index;
				}
				DistanceBits[0] = -1;
				// Requested lookup widths, 9 bits for literals and lengths and 6 for distances;
				// the values read back afterwards go to CodeDecoder.
				int[] literalBits = new int[1] { 9 };
				int[] distanceBits = new int[1] { 6 };
				int[] literalStart = new int[1];
				int[] distanceStart = new int[1];
				int treeHeader = Header;
				int status = TreeBuilder.BuildLiteralAndDistanceTables(257 + (treeHeader & 0x1F), 1 + (treeHeader >> 5 & 0x1F), CodeLengths, literalBits, distanceBits, literalStart, distanceStart, Table, Source);
				if (status != 0)
				{
					if (status == -3)
					{
						CodeLengths = null;
						mode = InflateState.Bad;
					}
					return Suspend(bits, bitCount, nextIn, availIn, writePos, status);
				}
				CodeDecoder.Initialize(literalBits[0], distanceBits[0], Table, literalStart[0], Table, distanceStart[0]);
				mode = InflateState.Codes;
				break;
			}
			case InflateState.Codes:
				// CodeDecoder reads and writes the fields directly, so the local state is saved
				// first and reloaded afterwards; a result of 1 means the block ended, and any
				// other result is flushed and returned.
				SaveState(bits, bitCount, nextIn, availIn, writePos);
				r = CodeDecoder.Inflate(this, r);
				if (r != 1)
				{
					return Flush(r);
				}
				r = 0;
				nextIn = Source.inputOffset;
				availIn = Source.inputCount;
				bits = BitAccumulator;
				bitCount = BitCount;
				writePos = WritePos;
				space = FreeSpace(writePos);
				mode = ((LastBlock != 0) ? InflateState.Dry : InflateState.Type);
				break;
			// After the final block, output keeps being flushed until the window is empty, and
			// only then is the end reported.
			case InflateState.Dry:
				WritePos = writePos;
				r = Flush(r);
				writePos = WritePos;
				space = FreeSpace(writePos);
				if (ReadPos != WritePos)
				{
					return Suspend(bits, bitCount, nextIn, availIn, writePos, r);
				}
				mode = InflateState.Done;
				break;
			case InflateState.Done:
				return Suspend(bits, bitCount, nextIn, availIn, writePos, 1);
			case InflateState.Bad:
				return Suspend(bits, bitCount, nextIn, availIn, writePos, -3);
			default:
				return Suspend(bits, bitCount, nextIn, availIn, writePos, -2);
			}
		}
	}

	/// <summary>
	/// For example, with a window of 8 and ReadPos 5, write position 2 gives 2 (up to one before
	/// the reader) and 6 gives 2 (up to the window end).
	/// </summary>
	private int FreeSpace(int writePos)
	{
		return (writePos < ReadPos) ? (ReadPos - writePos - 1) : (WindowSize - writePos);
	}

	/// <summary>
	/// Advances Source's input offset and total-in count by the bytes consumed since the last save.
	/// </summary>
	private void SaveState(int bits, int bitCount, int nextIn, int availIn, int writePos)
	{
		BitAccumulator = bits;
		BitCount = bitCount;
		Source.inputCount = availIn;
		Source.totalIn += nextIn - Source.inputOffset;
		Source.inputOffset = nextIn;
		WritePos = writePos;
	}

	private int Suspend(int bits, int bitCount, int nextIn, int availIn, int writePos, int r)
	{
		SaveState(bits, bitCount, nextIn, availIn, writePos);
		return Flush(r);
	}

	internal void Free()
	{
		Reset();
		Window = null;
		Table = null;
	}

	/// <summary>
	/// Both positions are set to n, so the loaded bytes count as already flushed.
	/// </summary>
	internal void LoadWindow(byte[] d, int start, int n)
	{
		Array.Copy(d, start, Window, 0, n);
		ReadPos = (WritePos = n);
	}

	/// <summary>
	/// Returns 1 only while waiting for a stored block's length pair.
	/// </summary>
	internal int IsStoredBlock()
	{
		return (mode == InflateState.Lens) ? 1 : 0;
	}

	/// <summary>
	/// Copies pending bytes in up to two passes, the second after the window wraps, each limited by
	/// Source.outputCount; a -5 status becomes 0 once bytes can be copied or the second pass finds
	/// nothing left.
	/// </summary>
	internal int Flush(int r)
	{
		for (int i = 0; i < 2; i++)
		{
			int num = ((i == 0) ? (((ReadPos <= WritePos) ? WritePos : WindowSize) - ReadPos) : (WritePos - ReadPos));
			if (num == 0)
			{
				if (r == -5 && i != 0)
				{
					r = 0;
				}
				return r;
			}
			if (num > Source.outputCount)
			{
				num = Source.outputCount;
			}
			if (num != 0 && r == -5)
			{
				r = 0;
			}
			Source.outputCount -= num;
			Source.totalOut += num;
			if (ChecksumSource != null)
			{
				Source.checksum = (Checksum = Adler32Checksum3.Update(Checksum, Window, ReadPos, num));
			}
			Array.Copy(Window, ReadPos, Source.outputBuffer, Source.outputOffset, num);
			Source.outputOffset += num;
			ReadPos += num;
			// Reaching the window end wraps the reader to 0, and also the writer if it sat there,
			// and the second pass copies from the start.
			if (ReadPos == WindowSize && i == 0)
			{
				ReadPos = 0;
				if (WritePos == WindowSize)
				{
					WritePos = 0;
				}
				continue;
			}
			break;
		}
		return r;
	}
}
