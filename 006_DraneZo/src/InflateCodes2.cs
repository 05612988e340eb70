/*
 * Decodes the Huffman-coded body of a deflate block: codes are looked up in flat tables of
 * three-int entries, and the literals and back-references they give are written into the circular
 * window dnqv. Init loads one block's tables. Process then runs a state machine that can stop when
 * input runs out or the window is full, and resume on the next call, because its progress lives in
 * the fields and its bit buffer in the stream's dnqt and dnqs. When there is enough room and
 * input, Process hands off to InflateFast, which decodes without those checks.
 */
using System;

internal sealed class InflateCodes2
{
	/// <summary>
	/// Entry n masks the low n bits and equals 2 to the n minus 1; index 5 gives 31, which takes a
	/// 5-bit field.
	/// </summary>
	private static readonly int[] inflateMask = new int[]
	{
		0,
		1,
		3,
		7,
		15,
		31,
		63,
		127,
		255,
		511,
		1023,
		2047,
		4095,
		8191,
		16383,
		32767,
		65535
	};

	/// <summary>
	/// Current step of Process: 0 start or fast path, 1 length/literal code, 2 length extra bits, 3
	/// distance code, 4 distance extra bits, 5 copy, 6 literal, 7 end of block, 8 done, 9 bad data.
	/// </summary>
	internal int state;

	internal int copyLength;

	internal int[] currentTree;

	internal int treeIndex;

	internal int needBits;

	internal int literal;

	internal int extraBits;

	internal int distance;

	internal byte lengthBits;

	internal byte distanceBits;

	internal int[] lengthTree;

	internal int lengthIndex;

	internal int[] distanceTree;

	internal int distanceIndex;

	/// <summary>
	/// Resetting state to 0 makes the next Process start at a fresh code with these tables.
	/// </summary>
	internal void Init(int lengthBits, int distanceBits, int[] lengthTree, int lengthIndex, int[] distanceTree, int distanceIndex)
	{
		this.state = 0;
		this.lengthBits = (byte)lengthBits;
		this.distanceBits = (byte)distanceBits;
		this.lengthTree = lengthTree;
		this.lengthIndex = lengthIndex;
		this.distanceTree = distanceTree;
		this.distanceIndex = distanceIndex;
		this.currentTree = null;
	}

	/// <summary>
	/// Returns through dnrh with 1 after the end-of-block code, -3 on an invalid code and -2 for an
	/// unknown state; other exits save progress first, so a later call resumes the same step. The
	/// passed-in result is kept until a byte is consumed, then reset to 0.
	/// </summary>
	internal int Process(InflateStream2 stream, int result)
	{
		ErrorSink sink = stream.dnqr;
		// Input position and count are kept in locals and copied back to the sink and stream
		// before every return or outside call, with cefr raised by the bytes consumed.
		int input = sink.cefp;
		int available = sink.cefq;
		int bitBuffer = stream.dnqt;
		int bitCount = stream.dnqs;
		int write = stream.dnqy;
		// Room left in the window runs up to one slot before dnqx when write is behind it, and
		// otherwise to the end dnqw; with write 10 and dnqx 50 this gives 39.
		int space = (write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write);
		int bits;
		int tableIndex;
		int entry;
		int source;
		while (true)
		{
			if (this.state == 0)
			{
				// 258 bytes is the longest deflate match, and 10 input bytes cover one code pair,
				// so InflateFast's refill loops need no checks for running out.
				if (space >= 258 && available >= 10)
				{
					stream.dnqt = bitBuffer;
					stream.dnqs = bitCount;
					sink.cefq = available;
					sink.cefr += input - sink.cefp;
					sink.cefp = input;
					stream.dnqy = write;
					result = InflateCodes2.InflateFast(this.lengthBits, this.distanceBits, this.lengthTree, this.lengthIndex, this.distanceTree, this.distanceIndex, stream, sink);
					input = sink.cefp;
					available = sink.cefq;
					bitBuffer = stream.dnqt;
					bitCount = stream.dnqs;
					write = stream.dnqy;
					space = (write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write);
					if (result != 0)
					{
						// InflateFast returns 1 at the end-of-block code and -3 on bad data; 0
						// means room or input ran low, so decoding continues one step at a time.
						this.state = (result == 1) ? 7 : 9;
						continue;
					}
				}
				this.needBits = this.lengthBits;
				this.currentTree = this.lengthTree;
				this.treeIndex = this.lengthIndex;
				this.state = 1;
			}
			if (this.state == 1)
			{
				bits = this.needBits;
				// Pulls whole input bytes into the bit buffer above the bits it already holds
				// until enough are present; with no input left it saves state and returns, so this
				// step runs again later.
				while (bitCount < bits)
				{
					if (available == 0)
					{
						stream.dnqt = bitBuffer;
						stream.dnqs = bitCount;
						sink.cefq = available;
						sink.cefr += input - sink.cefp;
						sink.cefp = input;
						stream.dnqy = write;
						return stream.dnrh(result);
					}
					result = 0;
					available--;
					bitBuffer |= (sink.cefo[input++] & 255) << bitCount;
					bitCount += 8;
				}
				// Each table entry is three ints: operation, code length in bits, and value. The
				// low bits index the table from treeIndex, and then the code's own length is
				// dropped from the buffer.
				tableIndex = (this.treeIndex + (bitBuffer & inflateMask[bits])) * 3;
				bitBuffer = ByteHelpers.UnsignedShiftRight(bitBuffer, this.currentTree[tableIndex + 1]);
				bitCount -= this.currentTree[tableIndex + 1];
				entry = this.currentTree[tableIndex];
				// Operation 0 is a literal byte; bit 16 marks a length base whose low four bits
				// count extra bits; without bit 64 it links a sub-table indexed by the next
				// needBits bits; bit 32 ends the block; anything else is invalid.
				if (entry == 0)
				{
					this.literal = this.currentTree[tableIndex + 2];
					this.state = 6;
					continue;
				}
				if ((entry & 16) != 0)
				{
					this.extraBits = (entry & 15);
					this.copyLength = this.currentTree[tableIndex + 2];
					this.state = 2;
					continue;
				}
				if ((entry & 64) == 0)
				{
					this.needBits = entry;
					this.treeIndex = tableIndex / 3 + this.currentTree[tableIndex + 2];
					continue;
				}
				if ((entry & 32) != 0)
				{
					this.state = 7;
					continue;
				}
				this.state = 9;
				sink.cefw = StringDecoder2.GetString(1580256761);
				result = -3;
				stream.dnqt = bitBuffer;
				stream.dnqs = bitCount;
				sink.cefq = available;
				sink.cefr += input - sink.cefp;
				sink.cefp = input;
				stream.dnqy = write;
				return stream.dnrh(result);
			}
			if (this.state == 2)
			{
				bits = this.extraBits;
				while (bitCount < bits)
				{
					if (available == 0)
					{
						stream.dnqt = bitBuffer;
						stream.dnqs = bitCount;
						sink.cefq = available;
						sink.cefr += input - sink.cefp;
						sink.cefp = input;
						stream.dnqy = write;
						return stream.dnrh(result);
					}
					result = 0;
					available--;
					bitBuffer |= (sink.cefo[input++] & 255) << bitCount;
					bitCount += 8;
				}
				this.copyLength += (bitBuffer & inflateMask[bits]);
				bitBuffer >>= bits;
				bitCount -= bits;
				this.needBits = this.distanceBits;
				this.currentTree = this.distanceTree;
				this.treeIndex = this.distanceIndex;
				this.state = 3;
			}
			if (this.state == 3)
			{
				bits = this.needBits;
				while (bitCount < bits)
				{
					if (available == 0)
					{
						stream.dnqt = bitBuffer;
						stream.dnqs = bitCount;
						sink.cefq = available;
						sink.cefr += input - sink.cefp;
						sink.cefp = input;
						stream.dnqy = write;
						return stream.dnrh(result);
					}
					result = 0;
					available--;
					bitBuffer |= (sink.cefo[input++] & 255) << bitCount;
					bitCount += 8;
				}
				tableIndex = (this.treeIndex + (bitBuffer & inflateMask[bits])) * 3;
				bitBuffer >>= this.currentTree[tableIndex + 1];
				bitCount -= this.currentTree[tableIndex + 1];
				entry = this.currentTree[tableIndex];
				// The distance table has no literals or end code, so anything that is neither a
				// base nor a sub-table link is an invalid distance.
				if ((entry & 16) != 0)
				{
					this.extraBits = (entry & 15);
					this.distance = this.currentTree[tableIndex + 2];
					this.state = 4;
					continue;
				}
				if ((entry & 64) == 0)
				{
					this.needBits = entry;
					this.treeIndex = tableIndex / 3 + this.currentTree[tableIndex + 2];
					continue;
				}
				this.state = 9;
				sink.cefw = StringDecoder2.GetString(1580256667);
				result = -3;
				stream.dnqt = bitBuffer;
				stream.dnqs = bitCount;
				sink.cefq = available;
				sink.cefr += input - sink.cefp;
				sink.cefp = input;
				stream.dnqy = write;
				return stream.dnrh(result);
			}
			if (this.state == 4)
			{
				bits = this.extraBits;
				while (bitCount < bits)
				{
					if (available == 0)
					{
						stream.dnqt = bitBuffer;
						stream.dnqs = bitCount;
						sink.cefq = available;
						sink.cefr += input - sink.cefp;
						sink.cefp = input;
						stream.dnqy = write;
						return stream.dnrh(result);
					}
					result = 0;
					available--;
					bitBuffer |= (sink.cefo[input++] & 255) << bitCount;
					bitCount += 8;
				}
				this.distance += (bitBuffer & inflateMask[bits]);
				bitBuffer >>= bits;
				bitCount -= bits;
				this.state = 5;
			}
			if (this.state == 5)
			{
				// The copy source lies distance bytes back and wraps around the window start;
				// write 5 with distance 8 in a 32768-byte window starts at 32765.
				source = write - this.distance;
				while (source < 0)
				{
					source += stream.dnqw;
				}
				while (this.copyLength != 0)
				{
					// Write wraps to 0 only when dnqx is not 0, since wrapping when dnqx is 0
					// would put write on dnqx. If the window is still full, dnrh gets a chance to
					// free room; if none appears, the copy pauses with copyLength kept.
					if (space == 0)
					{
						if (write == stream.dnqw && stream.dnqx != 0)
						{
							write = 0;
							space = ((write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write));
						}
						if (space == 0)
						{
							stream.dnqy = write;
							result = stream.dnrh(result);
							write = stream.dnqy;
							space = ((write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write));
							if (write == stream.dnqw && stream.dnqx != 0)
							{
								write = 0;
								space = ((write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write));
							}
							if (space == 0)
							{
								stream.dnqt = bitBuffer;
								stream.dnqs = bitCount;
								sink.cefq = available;
								sink.cefr += input - sink.cefp;
								sink.cefp = input;
								stream.dnqy = write;
								return stream.dnrh(result);
							}
						}
					}
					// Copying one byte at a time lets a distance shorter than the length repeat
					// the bytes just written.
					stream.dnqv[write++] = stream.dnqv[source++];
					space--;
					if (source == stream.dnqw)
					{
						source = 0;
					}
					this.copyLength--;
				}
				this.state = 0;
				continue;
			}
			if (this.state == 6)
			{
				if (space == 0)
				{
					if (write == stream.dnqw && stream.dnqx != 0)
					{
						write = 0;
						space = ((write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write));
					}
					if (space == 0)
					{
						stream.dnqy = write;
						result = stream.dnrh(result);
						write = stream.dnqy;
						space = ((write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write));
						if (write == stream.dnqw && stream.dnqx != 0)
						{
							write = 0;
							space = ((write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write));
						}
						if (space == 0)
						{
							stream.dnqt = bitBuffer;
							stream.dnqs = bitCount;
							sink.cefq = available;
							sink.cefr += input - sink.cefp;
							sink.cefp = input;
							stream.dnqy = write;
							return stream.dnrh(result);
						}
					}
				}
				result = 0;
				stream.dnqv[write++] = (byte)this.literal;
				space--;
				this.state = 0;
				continue;
			}
			if (this.state == 7)
			{
				// A whole byte still in the bit buffer was not needed, so it is handed back to the
				// input.
				if (bitCount > 7)
				{
					bitCount -= 8;
					available++;
					input--;
				}
				stream.dnqy = write;
				result = stream.dnrh(result);
				write = stream.dnqy;
				space = ((write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write));
				// The end is reported only once dnrh has brought dnqy level with dnqx; until then
				// the call returns here and state 7 runs again next time.
				if (stream.dnqx != stream.dnqy)
				{
					stream.dnqt = bitBuffer;
					stream.dnqs = bitCount;
					sink.cefq = available;
					sink.cefr += input - sink.cefp;
					sink.cefp = input;
					stream.dnqy = write;
					return stream.dnrh(result);
				}
				this.state = 8;
			}
			if (this.state == 8)
			{
				result = 1;
				stream.dnqt = bitBuffer;
				stream.dnqs = bitCount;
				sink.cefq = available;
				sink.cefr += input - sink.cefp;
				sink.cefp = input;
				stream.dnqy = write;
				return stream.dnrh(result);
			}
			if (this.state == 9)
			{
				result = -3;
				stream.dnqt = bitBuffer;
				stream.dnqs = bitCount;
				sink.cefq = available;
				sink.cefr += input - sink.cefp;
				sink.cefp = input;
				stream.dnqy = write;
				return stream.dnrh(result);
			}
			result = -2;
			stream.dnqt = bitBuffer;
			stream.dnqs = bitCount;
			sink.cefq = available;
			sink.cefr += input - sink.cefp;
			sink.cefp = input;
			stream.dnqy = write;
			return stream.dnrh(result);
		}
	}

	/// <summary>
	/// Decodes codes until room drops below 258 bytes or input below 10 bytes. It refills the bit
	/// buffer to 20 bits before a length code and to 15 before a distance code without checking the
	/// input count, which the caller's thresholds allow for. Returns 0, 1 at end of block, or -3 on
	/// a bad code.
	/// </summary>
	internal static int InflateFast(int lengthBits, int distanceBits, int[] lengthTree, int lengthIndex, int[] distanceTree, int distanceIndex, InflateStream2 stream, ErrorSink sink)
	{
		int input = sink.cefp;
		int available = sink.cefq;
		int bitBuffer = stream.dnqt;
		int bitCount = stream.dnqs;
		int write = stream.dnqy;
		int space = ((write < stream.dnqx) ? (stream.dnqx - write - 1) : (stream.dnqw - write));
		int lengthMask = inflateMask[lengthBits];
		int distanceMask = inflateMask[distanceBits];
		int copyCount;
		do
		{
			while (bitCount < 20)
			{
				available--;
				bitBuffer |= (sink.cefo[input++] & 255) << bitCount;
				bitCount += 8;
			}
			int index = bitBuffer & lengthMask;
			int[] tree = lengthTree;
			int treeBase = lengthIndex;
			int position = (treeBase + index) * 3;
			int entry = tree[position];
			if (entry == 0)
			{
				bitBuffer >>= tree[position + 1];
				bitCount -= tree[position + 1];
				stream.dnqv[write++] = (byte)tree[position + 2];
				space--;
			}
			else
			{
				while (true)
				{
					bitBuffer >>= tree[position + 1];
					bitCount -= tree[position + 1];
					if ((entry & 16) != 0)
					{
						entry &= 15;
						copyCount = tree[position + 2] + (bitBuffer & inflateMask[entry]);
						bitBuffer >>= entry;
						bitCount -= entry;
						while (bitCount < 15)
						{
							available--;
							bitBuffer |= (sink.cefo[input++] & 255) << bitCount;
							bitCount += 8;
						}
						index = (bitBuffer & distanceMask);
						tree = distanceTree;
						treeBase = distanceIndex;
						position = (treeBase + index) * 3;
						entry = tree[position];
						while (true)
						{
							bitBuffer >>= tree[position + 1];
							bitCount -= tree[position + 1];
							if ((entry & 16) != 0)
							{
								break;
							}
							if ((entry & 64) != 0)
							{
								sink.cefw = StringDecoder2.GetString(1580256667);
								copyCount = sink.cefq - available;
								copyCount = ((bitCount >> 3 < copyCount) ? (bitCount >> 3) : copyCount);
								available += copyCount;
								input -= copyCount;
								bitCount -= copyCount << 3;
								stream.dnqt = bitBuffer;
								stream.dnqs = bitCount;
								sink.cefq = available;
								sink.cefr += input - sink.cefp;
								sink.cefp = input;
								stream.dnqy = write;
								return -3;
							}
							index += tree[position + 2];
							index += (bitBuffer & inflateMask[entry]);
							position = (treeBase + index) * 3;
							entry = tree[position];
						}
						entry &= 15;
						while (bitCount < entry)
						{
							available--;
							bitBuffer |= (sink.cefo[input++] & 255) << bitCount;
							bitCount += 8;
						}
						int copyDistance = tree[position + 2] + (bitBuffer & inflateMask[entry]);
						bitBuffer >>= entry;
						bitCount -= entry;
						space -= copyCount;
						int source;
						// With no wrap, the first two bytes are copied at once, one at a time when
						// the distance is 1 so that the second byte repeats the first; the rest of
						// the count goes to the general copy below.
						if (write >= copyDistance)
						{
							source = write - copyDistance;
							if (write - source > 0 && 2 > (write - source))
							{
								stream.dnqv[write++] = stream.dnqv[source++];
								stream.dnqv[write++] = stream.dnqv[source++];
								copyCount -= 2;
							}
							else
							{
								Array.Copy(stream.dnqv, source, stream.dnqv, write, 2);
								write += 2;
								source += 2;
								copyCount -= 2;
							}
						}
						else
						{
							// A source before the window start is moved to its wrapped position.
							// If the copy runs past the window end, the bytes up to dnqw are
							// copied first and the rest continue from 0.
							source = write - copyDistance;
							do
							{
								source += stream.dnqw;
							}
							while (source < 0);
							entry = stream.dnqw - source;
							if (copyCount > entry)
							{
								copyCount -= entry;
								if (write - source > 0 && entry > (write - source))
								{
									do
									{
										stream.dnqv[write++] = stream.dnqv[source++];
									}
									while (--entry != 0);
								}
								else
								{
									Array.Copy(stream.dnqv, source, stream.dnqv, write, entry);
									write += entry;
									source += entry;
									entry = 0;
								}
								source = 0;
							}
						}
						// Array.Copy moves an overlapping range as if through a temporary copy,
						// which would not repeat a short pattern. So a distance shorter than the
						// remaining count is copied byte by byte; distance 1 with count 4 writes
						// the same byte four times.
						if (write - source > 0 && copyCount > (write - source))
						{
							do
							{
								stream.dnqv[write++] = stream.dnqv[source++];
							}
							while (--copyCount != 0);
						}
						else
						{
							Array.Copy(stream.dnqv, source, stream.dnqv, write, copyCount);
							write += copyCount;
							source += copyCount;
							copyCount = 0;
						}
						break;
					}
					if ((entry & 64) != 0)
					{
						if ((entry & 32) != 0)
						{
							copyCount = sink.cefq - available;
							copyCount = ((bitCount >> 3 < copyCount) ? (bitCount >> 3) : copyCount);
							available += copyCount;
							input -= copyCount;
							bitCount -= copyCount << 3;
							stream.dnqt = bitBuffer;
							stream.dnqs = bitCount;
							sink.cefq = available;
							sink.cefr += input - sink.cefp;
							sink.cefp = input;
							stream.dnqy = write;
							return 1;
						}
						sink.cefw = StringDecoder2.GetString(1580256761);
						copyCount = sink.cefq - available;
						copyCount = ((bitCount >> 3 < copyCount) ? (bitCount >> 3) : copyCount);
						available += copyCount;
						input -= copyCount;
						bitCount -= copyCount << 3;
						stream.dnqt = bitBuffer;
						stream.dnqs = bitCount;
						sink.cefq = available;
						sink.cefr += input - sink.cefp;
						sink.cefp = input;
						stream.dnqy = write;
						return -3;
					}
					index += tree[position + 2];
					index += (bitBuffer & inflateMask[entry]);
					position = (treeBase + index) * 3;
					entry = tree[position];
					if (entry == 0)
					{
						bitBuffer >>= tree[position + 1];
						bitCount -= tree[position + 1];
						stream.dnqv[write++] = (byte)tree[position + 2];
						space--;
						break;
					}
				}
			}
		}
		while (space >= 258 && available >= 10);
		// Whole bytes left in the bit buffer go back to the input, capped at the bytes this call
		// took; 19 leftover bits with 5 bytes taken give back 2 bytes and keep 3 bits.
		copyCount = sink.cefq - available;
		copyCount = ((bitCount >> 3 < copyCount) ? (bitCount >> 3) : copyCount);
		available += copyCount;
		input -= copyCount;
		bitCount -= copyCount << 3;
		stream.dnqt = bitBuffer;
		stream.dnqs = bitCount;
		sink.cefq = available;
		sink.cefr += input - sink.cefp;
		sink.cefp = input;
		stream.dnqy = write;
		return 0;
	}
}
