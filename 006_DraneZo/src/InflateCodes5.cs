/*
 * Decodes the literal, length and distance codes of one deflate block into the inflater's circular
 * window, using the tables set by Initialize. Inflate is a resumable state machine that works on
 * local copies of the bit buffer and positions. It writes them back through Save before each
 * return, so a later call resumes where input or window space ran out. With enough of both it
 * hands off to InflateFast, which decodes without per-step checks.
 */
using System;

internal sealed class InflateCodes5
{
	/// <summary>
	/// Step to resume at: 0 start, 1 literal/length code, 2 length extra bits, 3 distance code, 4
	/// distance extra bits, 5 copy, 6 literal, 7 drain, 8 done, 9 bad data; other values return -2.
	/// </summary>
	internal int state;

	internal int copyLength;

	/// <summary>
	/// Entries are three ints: op code, bits the code uses, and a literal, base value or sub-table
	/// offset; tableOffset counts entries, not ints.
	/// </summary>
	internal int[] table;

	internal int tableOffset;

	internal int bitsNeeded;

	internal int literal;

	internal int extraBits;

	internal int distance;

	internal byte literalBits;

	internal byte distanceBits;

	internal int[] literalTree;

	internal int literalTreeOffset;

	internal int[] distanceTree;

	internal int distanceTreeOffset;

	internal void Initialize(int literalBitCount, int distanceBitCount, int[] literalCodes, int literalOffset, int[] distanceCodes, int distanceOffset)
	{
		state = 0;
		literalBits = (byte)literalBitCount;
		distanceBits = (byte)distanceBitCount;
		literalTree = literalCodes;
		literalTreeOffset = literalOffset;
		distanceTree = distanceCodes;
		distanceTreeOffset = distanceOffset;
		table = null;
	}

	internal int Inflate(Inflater inflater, int result)
	{
		CompressionStream5 stream = inflater.Source;
		int inputPos = stream.inputOffset;
		int inputCount = stream.inputCount;
		int bitBuffer = inflater.BitAccumulator;
		int bitCount = inflater.BitCount;
		int writePos = inflater.WritePos;
		int space = Available();
		int needed;
		int index;
		int code;
		int source;

		while (true)
		{
			switch (state)
			{
			case 0:
				// The fast path needs room for a 258-byte match and at least 10 input bytes,
				// because InflateFast refills bits without checking for the end of input.
				if (space >= 258 && inputCount >= 10)
				{
					Save();
					result = InflateFast(literalBits, distanceBits, literalTree, literalTreeOffset, distanceTree, distanceTreeOffset, inflater, stream);
					inputPos = stream.inputOffset;
					inputCount = stream.inputCount;
					bitBuffer = inflater.BitAccumulator;
					bitCount = inflater.BitCount;
					writePos = inflater.WritePos;
					space = Available();
					if (result != 0)
					{
						state = result == 1 ? 7 : 9;
						break;
					}
				}
				bitsNeeded = literalBits;
				table = literalTree;
				tableOffset = literalTreeOffset;
				state = 1;
				break;

			case 1:
				needed = bitsNeeded;
				if (!Fill(needed))
				{
					Save();
					return inflater.Flush(result);
				}
				// Low bits of the buffer pick the entry; for example tableOffset 5 with masked
				// bits 2 gives index 21, so the op is at 21, its bit length at 22 and its value at
				// 23.
				index = (tableOffset + (bitBuffer & ConstantTable.Values[needed])) * 3;
				bitBuffer >>= table[index + 1];
				bitCount -= table[index + 1];
				code = table[index];
				if (code == 0)
				{
					literal = table[index + 2];
					state = 6;
					break;
				}
				if ((code & 0x10) != 0)
				{
					extraBits = code & 0xF;
					copyLength = table[index + 2];
					state = 2;
					break;
				}
				// Without 0x40, the op is the bit width for a sub-table that starts table[index +
				// 2] entries after this entry; the state stays 1 to look up again.
				if ((code & 0x40) == 0)
				{
					bitsNeeded = code;
					tableOffset = index / 3 + table[index + 2];
					break;
				}
				// 0x40 with 0x20 is the end-of-block code; 0x40 alone is an invalid code.
				if ((code & 0x20) != 0)
				{
					state = 7;
					break;
				}
				state = 9;
				stream.label = StringDecoder2.GetString(1580256761);
				result = -3;
				Save();
				return inflater.Flush(result);

			case 2:
				needed = extraBits;
				if (!Fill(needed))
				{
					Save();
					return inflater.Flush(result);
				}
				copyLength += bitBuffer & ConstantTable.Values[needed];
				bitBuffer >>= needed;
				bitCount -= needed;
				bitsNeeded = distanceBits;
				table = distanceTree;
				tableOffset = distanceTreeOffset;
				state = 3;
				break;

			case 3:
				needed = bitsNeeded;
				if (!Fill(needed))
				{
					Save();
					return inflater.Flush(result);
				}
				index = (tableOffset + (bitBuffer & ConstantTable.Values[needed])) * 3;
				bitBuffer >>= table[index + 1];
				bitCount -= table[index + 1];
				code = table[index];
				if ((code & 0x10) != 0)
				{
					extraBits = code & 0xF;
					distance = table[index + 2];
					state = 4;
					break;
				}
				if ((code & 0x40) == 0)
				{
					bitsNeeded = code;
					tableOffset = index / 3 + table[index + 2];
					break;
				}
				state = 9;
				stream.label = StringDecoder2.GetString(1580256667);
				result = -3;
				Save();
				return inflater.Flush(result);

			case 4:
				needed = extraBits;
				if (!Fill(needed))
				{
					Save();
					return inflater.Flush(result);
				}
				distance += bitBuffer & ConstantTable.Values[needed];
				bitBuffer >>= needed;
				bitCount -= needed;
				state = 5;
				break;

			case 5:
				// Distance can reach behind the window start; for example writePos 10, distance 30
				// and WindowSize 32768 give source 32748.
				source = writePos - distance;
				while (source < 0)
				{
					source += inflater.WindowSize;
				}
				while (copyLength != 0)
				{
					if (!EnsureSpace())
					{
						Save();
						return inflater.Flush(result);
					}
					inflater.Window[writePos++] = inflater.Window[source++];
					space--;
					if (source == inflater.WindowSize)
					{
						source = 0;
					}
					copyLength--;
				}
				state = 0;
				break;

			case 6:
				if (!EnsureSpace())
				{
					Save();
					return inflater.Flush(result);
				}
				result = 0;
				inflater.Window[writePos++] = (byte)literal;
				space--;
				state = 0;
				break;

			case 7:
				// More than 7 buffered bits means a whole byte was read ahead; it is handed back
				// to the input by stepping the position back one.
				if (bitCount > 7)
				{
					bitCount -= 8;
					inputCount++;
					inputPos--;
				}
				inflater.WritePos = writePos;
				result = inflater.Flush(result);
				writePos = inflater.WritePos;
				space = Available();
				// Output not yet taken by the reader keeps the state at 7, so the next call
				// flushes again before reporting the end.
				if (inflater.ReadPos != inflater.WritePos)
				{
					Save();
					return inflater.Flush(result);
				}
				state = 8;
				break;

			case 8:
				result = 1;
				Save();
				return inflater.Flush(result);

			case 9:
				result = -3;
				Save();
				return inflater.Flush(result);

			default:
				result = -2;
				Save();
				return inflater.Flush(result);
			}
		}

		// For WindowSize 100 and ReadPos 40, writePos 10 gives 29 free bytes and writePos 60 gives
		// 40.
		int Available()
		{
			return writePos < inflater.ReadPos ? inflater.ReadPos - writePos - 1 : inflater.WindowSize - writePos;
		}

		// Adds whole input bytes above the buffered bits until count bits are present; false means
		// input ran out, with bytes already taken kept for Save.
		bool Fill(int count)
		{
			while (bitCount < count)
			{
				if (inputCount == 0)
				{
					return false;
				}
				result = 0;
				inputCount--;
				bitBuffer |= (stream.inputBuffer[inputPos++] & 0xFF) << bitCount;
				bitCount += 8;
			}
			return true;
		}

		bool EnsureSpace()
		{
			if (space != 0)
			{
				return true;
			}
			// Writing wraps to 0 only when the reader has left 0, otherwise position 0 would still
			// hold unread output.
			if (writePos == inflater.WindowSize && inflater.ReadPos != 0)
			{
				writePos = 0;
				space = Available();
			}
			if (space != 0)
			{
				return true;
			}
			inflater.WritePos = writePos;
			result = inflater.Flush(result);
			writePos = inflater.WritePos;
			space = Available();
			if (writePos == inflater.WindowSize && inflater.ReadPos != 0)
			{
				writePos = 0;
				space = Available();
			}
			return space != 0;
		}

		void Save()
		{
			inflater.BitAccumulator = bitBuffer;
			inflater.BitCount = bitCount;
			stream.inputCount = inputCount;
			stream.totalIn += inputPos - stream.inputOffset;
			stream.inputOffset = inputPos;
			inflater.WritePos = writePos;
		}
	}

	/// <summary>
	/// Decodes until space drops below 258 or input below 10 bytes, returning 0, 1 at end of block,
	/// or -3 on an invalid code; it keeps no state between calls.
	/// </summary>
	internal int InflateFast(int literalBitCount, int distanceBitCount, int[] literalCodes, int literalOffset, int[] distanceCodes, int distanceOffset, Inflater inflater, CompressionStream5 stream)
	{
		int inputPos = stream.inputOffset;
		int inputCount = stream.inputCount;
		int bitBuffer = inflater.BitAccumulator;
		int bitCount = inflater.BitCount;
		int writePos = inflater.WritePos;
		int space = writePos < inflater.ReadPos ? inflater.ReadPos - writePos - 1 : inflater.WindowSize - writePos;
		int literalMask = ConstantTable.Values[literalBitCount];
		int distanceMask = ConstantTable.Values[distanceBitCount];
		byte[] window = inflater.Window;
		int[] codes;
		int offset;
		int index;
		int entry;
		int code;
		int length;
		int dist;
		int source;

		do
		{
			// Keeps at least 20 buffered bits before each literal/length code, relying on the
			// 10-byte input margin for these unchecked reads.
			while (bitCount < 20)
			{
				inputCount--;
				bitBuffer |= (stream.inputBuffer[inputPos++] & 0xFF) << bitCount;
				bitCount += 8;
			}
			index = bitBuffer & literalMask;
			codes = literalCodes;
			offset = literalOffset;
			entry = (offset + index) * 3;
			if ((code = codes[entry]) == 0)
			{
				bitBuffer >>= codes[entry + 1];
				bitCount -= codes[entry + 1];
				window[writePos++] = (byte)codes[entry + 2];
				space--;
				continue;
			}

			// Set when a match is copied, to tell that apart from a literal reached through a
			// sub-table, which is written after the loop.
			bool copied = false;
			do
			{
				bitBuffer >>= codes[entry + 1];
				bitCount -= codes[entry + 1];
				if ((code & 0x10) != 0)
				{
					code &= 0xF;
					length = codes[entry + 2] + (bitBuffer & ConstantTable.Values[code]);
					bitBuffer >>= code;
					bitCount -= code;
					while (bitCount < 15)
					{
						inputCount--;
						bitBuffer |= (stream.inputBuffer[inputPos++] & 0xFF) << bitCount;
						bitCount += 8;
					}
					index = bitBuffer & distanceMask;
					codes = distanceCodes;
					offset = distanceOffset;
					entry = (offset + index) * 3;
					code = codes[entry];
					while (true)
					{
						bitBuffer >>= codes[entry + 1];
						bitCount -= codes[entry + 1];
						if ((code & 0x10) != 0)
						{
							break;
						}
						if ((code & 0x40) != 0)
						{
							stream.label = StringDecoder2.GetString(1580256667);
							Restore();
							return -3;
						}
						index += codes[entry + 2];
						index += bitBuffer & ConstantTable.Values[code];
						entry = (offset + index) * 3;
						code = codes[entry];
					}

					code &= 0xF;
					while (bitCount < code)
					{
						inputCount--;
						bitBuffer |= (stream.inputBuffer[inputPos++] & 0xFF) << bitCount;
						bitCount += 8;
					}
					dist = codes[entry + 2] + (bitBuffer & ConstantTable.Values[code]);
					bitBuffer >>= code;
					bitCount -= code;
					space -= length;
					if (writePos >= dist)
					{
						source = writePos - dist;
						// A distance of 1 copies byte by byte so the one preceding byte repeats;
						// Array.Copy on overlapping ranges would read the original contents
						// instead.
						if (writePos - source > 0 && 2 > writePos - source)
						{
							window[writePos++] = window[source++];
							window[writePos++] = window[source++];
							length -= 2;
						}
						else
						{
							Array.Copy(window, source, window, writePos, 2);
							writePos += 2;
							source += 2;
							length -= 2;
						}
					}
					else
					{
						source = writePos - dist;
						do
						{
							source += inflater.WindowSize;
						}
						while (source < 0);
						// Bytes from source to the window end; a longer match copies this tail
						// first and then continues from 0.
						code = inflater.WindowSize - source;
						if (length > code)
						{
							length -= code;
							if (writePos - source > 0 && code > writePos - source)
							{
								do
								{
									window[writePos++] = window[source++];
								}
								while (--code != 0);
							}
							else
							{
								Array.Copy(window, source, window, writePos, code);
								writePos += code;
								source += code;
								code = 0;
							}
							source = 0;
						}
					}
					// A distance shorter than the remaining length copies one byte at a time so
					// earlier output repeats; distance 3, length 7 gives abcabca.
					if (writePos - source > 0 && length > writePos - source)
					{
						do
						{
							window[writePos++] = window[source++];
						}
						while (--length != 0);
					}
					else
					{
						Array.Copy(window, source, window, writePos, length);
						writePos += length;
						source += length;
						length = 0;
					}
					copied = true;
					break;
				}
				if ((code & 0x40) != 0)
				{
					if ((code & 0x20) != 0)
					{
						Restore();
						return 1;
					}
					stream.label = StringDecoder2.GetString(1580256761);
					Restore();
					return -3;
				}
				// Follows a sub-table link: index moves by the entry's value plus the next op bits
				// of the buffer.
				index += codes[entry + 2];
				index += bitBuffer & ConstantTable.Values[code];
				entry = (offset + index) * 3;
				code = codes[entry];
			}
			while (code != 0);

			if (copied)
			{
				continue;
			}
			bitBuffer >>= codes[entry + 1];
			bitCount -= codes[entry + 1];
			window[writePos++] = (byte)codes[entry + 2];
			space--;
		}
		while (space >= 258 && inputCount >= 10);

		Restore();
		return 0;

		// Gives back whole bytes read ahead, capped by those consumed in this call; 12 bytes taken
		// and 27 bits buffered return 3 bytes, leaving 3 bits.
		void Restore()
		{
			int unused = stream.inputCount - inputCount;
			unused = bitCount >> 3 < unused ? bitCount >> 3 : unused;
			inputCount += unused;
			inputPos -= unused;
			bitCount -= unused << 3;
			inflater.BitAccumulator = bitBuffer;
			inflater.BitCount = bitCount;
			stream.inputCount = inputCount;
			stream.totalIn += inputPos - stream.inputOffset;
			stream.inputOffset = inputPos;
			inflater.WritePos = writePos;
		}
	}
}
