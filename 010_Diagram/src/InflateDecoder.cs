/*
 * Decodes DEFLATE blocks as a resumable state machine. Inflate reads bits from the ZlibCodec input
 * buffer, copies stored blocks itself, parses fixed or dynamic Huffman table headers, and hands
 * compressed block data to literalTree.Process. Decoded bytes go into the circular window, and
 * Flush copies them from there to the codec's output buffer, updating an Adler-32 checksum when
 * checkObject is set. All progress lives in fields, so a call that runs out of input or output
 * space returns and the next call continues where it stopped. Reset restarts the machine and Free
 * releases its buffers.
 */
using System;

internal sealed class InflateDecoder
{
	/// <summary>
	/// BitMasks[n] keeps the low n bits, e.g. BitMasks[3] = 7, for n from 0 to 16.
	/// </summary>
	private static readonly int[] BitMasks = new int[] { 0, 1, 3, 7, 15, 31, 63, 127, 255, 511, 1023, 2047, 4095, 8191, 16383, 32767, 65535 };
	/// <summary>
	/// Order in which a dynamic block lists the 3-bit lengths of the 19 code-length codes; case 4
	/// stores each length at the symbol index taken from here.
	/// </summary>
	internal static readonly int[] CodeLengthOrder = new int[] { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };

	/// <summary>
	/// Current step of Inflate: 0 block header, 1 stored length, 2 stored copy, 3 dynamic table
	/// sizes, 4 code-length code lengths, 5 literal and distance code lengths, 6 compressed data, 7
	/// final flush, 8 done, 9 error.
	/// </summary>
	internal int state;
	internal int storedLength;
	internal int codeCounts;
	internal int codeIndex;
	internal int[] codeLengths;
	internal int lastBlock;
	internal ZlibCodec stream;
	internal int bitCount;
	/// <summary>
	/// Unconsumed input bits, least significant first; bitCount says how many of them are valid.
	/// </summary>
	internal int bitBuffer;
	/// <summary>
	/// Case 5 reads the code-length table here as triplets (index*3+1 bit count, index*3+2 symbol),
	/// and the dynamic literal and distance tables are built into the same array.
	/// </summary>
	internal int[] table;
	/// <summary>
	/// Circular output buffer: decoded bytes are written at readPos and Flush copies out from
	/// windowEnd, so the pending bytes run from windowEnd up to readPos, wrapping at windowSize.
	/// </summary>
	internal byte[] window;
	internal int windowSize;
	internal int windowEnd;
	internal int readPos;
	internal object checkObject;
	/// <summary>
	/// Running Adler-32 value, mirrored into stream.Checksum.
	/// </summary>
	internal long checkValue;
	internal int[] lengthBits = new int[1];
	internal int[] distanceBits = new int[1];
	internal InflateCodes literalTree = new InflateCodes();
	internal HuffmanTree distanceTree = new HuffmanTree();

	internal InflateDecoder(ZlibCodec codec, object checkObject, int windowSize)
	{
		stream = codec;
		table = new int[4320];
		window = new byte[windowSize];
		this.windowSize = windowSize;
		this.checkObject = checkObject;
		state = 0;
		Reset(null);
	}

	/// <summary>
	/// Hands the current checksum out through checksum[0] when an array is given, then returns to
	/// the block-header state with an empty bit buffer and window; the Adler-32 restarts only when
	/// checkObject is set.
	/// </summary>
	internal void Reset(long[] checksum)
	{
		if (checksum != null)
		{
			checksum[0] = checkValue;
		}
		state = 0;
		bitCount = 0;
		bitBuffer = 0;
		windowEnd = readPos = 0;
		if (checkObject != null)
		{
			stream.Checksum = checkValue = Adler32Checksum.UpdateAdler32(0L, null, 0, 0);
		}
	}

	/// <summary>
	/// Works on local copies of the input position, bit buffer and write position. Every exit
	/// writes them back to the fields and codec, including TotalIn, before calling Flush; otherwise
	/// the next call would re-read or lose input. The caller's result is kept until a byte is
	/// consumed, then becomes 0.
	/// </summary>
	internal int Inflate(int result)
	{
		int temp = 0;
		int bitBuf = 0;
		int bitCnt = 0;
		int inIndex = 0;
		int inLeft = 0;
		int outPos = 0;
		int space = 0;
		inIndex = stream.InputOffset;
		inLeft = stream.InputAvailable;
		bitBuf = bitBuffer;
		bitCnt = bitCount;
		outPos = readPos;
		// Free space for writing keeps a one-byte gap before windowEnd so a full window never
		// looks empty; e.g. windowSize 32768, outPos 50, windowEnd 100 gives 49, and outPos 32000,
		// windowEnd 100 gives 768 up to the buffer end.
		space = outPos < windowEnd ? windowEnd - outPos - 1 : windowSize - outPos;
		while (true)
		{
			switch (state)
			{
				case 0:
					// Each refill loop adds one byte above the bits already held; with no input
					// left it saves state and returns, and this case runs again on the next call.
					while (bitCnt < 3)
					{
						if (inLeft != 0)
						{
							result = 0;
						}
						else
						{
							bitBuffer = bitBuf;
							bitCount = bitCnt;
							stream.InputAvailable = inLeft;
							stream.TotalIn += inIndex - stream.InputOffset;
							stream.InputOffset = inIndex;
							readPos = outPos;
							return Flush(result);
						}
						inLeft--;
						bitBuf |= (stream.InputBuffer[inIndex++] & 255) << bitCnt;
						bitCnt += 8;
					}
					// Bit 0 is the final-block flag and bits 1-2 are the block type.
					temp = bitBuf & 7;
					lastBlock = temp & 1;
					switch (EncodingHelper.UnsignedShiftRight(temp, 1))
					{
						case 0:
							// Stored block: after the 3 header bits, drops the rest of the current
							// byte so the length fields start byte-aligned; e.g. bitCnt 8 becomes
							// 5, then those 5 bits go too, leaving 0.
							bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, 3);
							bitCnt -= 3;
							temp = bitCnt & 7;
							bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, temp);
							bitCnt -= temp;
							state = 1;
							break;
						case 1:
							{
								// Fixed-code block: builds the predefined literal and distance
								// tables and goes straight to data decoding.
								int[] fixedLiteralBits = new int[1];
								int[] fixedDistanceBits = new int[1];
								int[][] fixedLiteralTree = new int[1][];
								int[][] fixedDistanceTree = new int[1][];
								HuffmanTree.BuildFixedTrees(fixedLiteralBits, fixedDistanceBits, fixedLiteralTree, fixedDistanceTree, stream);
								literalTree.Init(fixedLiteralBits[0], fixedDistanceBits[0], fixedLiteralTree[0], 0, fixedDistanceTree[0], 0);
								bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, 3);
								bitCnt -= 3;
								state = 6;
							}
							break;
						case 2:
							bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, 3);
							bitCnt -= 3;
							state = 3;
							break;
						// Block type 3 is not valid, so decoding enters the error state and
						// returns -3.
						case 3:
							bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, 3);
							bitCnt -= 3;
							state = 9;
							stream.Filename = StringTable.GetString2(-231377127);
							result = -3;
							bitBuffer = bitBuf;
							bitCount = bitCnt;
							stream.InputAvailable = inLeft;
							stream.TotalIn += inIndex - stream.InputOffset;
							stream.InputOffset = inIndex;
							readPos = outPos;
							return Flush(result);
					}
					break;

				case 1:
					// Needs 32 bits: the 16-bit length followed by its ones' complement.
					while (bitCnt < 32)
					{
						if (inLeft != 0)
						{
							result = 0;
						}
						else
						{
							bitBuffer = bitBuf;
							bitCount = bitCnt;
							stream.InputAvailable = inLeft;
							stream.TotalIn += inIndex - stream.InputOffset;
							stream.InputOffset = inIndex;
							readPos = outPos;
							return Flush(result);
						}
						inLeft--;
						bitBuf |= (stream.InputBuffer[inIndex++] & 255) << bitCnt;
						bitCnt += 8;
					}
					// E.g. length 5 (0x0005) must be followed by 0xFFFA; any other value is
					// rejected with -3.
					if ((EncodingHelper.UnsignedShiftRight(~bitBuf, 16) & 65535) != (bitBuf & 65535))
					{
						state = 9;
						stream.Filename = StringTable.GetString2(-231376926);
						result = -3;
						bitBuffer = bitBuf;
						bitCount = bitCnt;
						stream.InputAvailable = inLeft;
						stream.TotalIn += inIndex - stream.InputOffset;
						stream.InputOffset = inIndex;
						readPos = outPos;
						return Flush(result);
					}
					storedLength = bitBuf & 65535;
					// The bits were byte-aligned, so exactly these 32 bits were held and the
					// buffer empties completely.
					bitBuf = bitCnt = 0;
					// A zero-length stored block copies nothing and moves on to the next header,
					// or to the final flush after the last block.
					state = storedLength != 0 ? 2 : lastBlock != 0 ? 7 : 0;
					break;

				case 2:
					if (inLeft == 0)
					{
						bitBuffer = bitBuf;
						bitCount = bitCnt;
						stream.InputAvailable = inLeft;
						stream.TotalIn += inIndex - stream.InputOffset;
						stream.InputOffset = inIndex;
						readPos = outPos;
						return Flush(result);
					}
					// Window full: first wraps outPos to 0, but only when windowEnd is not 0, so
					// the write position never lands on the flush position.
					if (space == 0)
					{
						if (outPos == windowSize && windowEnd != 0)
						{
							outPos = 0;
							space = outPos < windowEnd ? windowEnd - outPos - 1 : windowSize - outPos;
						}
						// Still full: flushes to the output buffer to free space, and returns if
						// the output has no room either.
						if (space == 0)
						{
							readPos = outPos;
							result = Flush(result);
							outPos = readPos;
							space = outPos < windowEnd ? windowEnd - outPos - 1 : windowSize - outPos;
							if (outPos == windowSize && windowEnd != 0)
							{
								outPos = 0;
								space = outPos < windowEnd ? windowEnd - outPos - 1 : windowSize - outPos;
							}
							if (space == 0)
							{
								bitBuffer = bitBuf;
								bitCount = bitCnt;
								stream.InputAvailable = inLeft;
								stream.TotalIn += inIndex - stream.InputOffset;
								stream.InputOffset = inIndex;
								readPos = outPos;
								return Flush(result);
							}
						}
					}
					result = 0;
					// Copies as much as the remaining length, input and window space allow; e.g.
					// 1000 left, 300 input bytes and 500 free copies 300, leaving 700 for later.
					temp = storedLength;
					if (temp > inLeft)
					{
						temp = inLeft;
					}
					if (temp > space)
					{
						temp = space;
					}
					Array.Copy(stream.InputBuffer, inIndex, window, outPos, temp);
					inIndex += temp;
					inLeft -= temp;
					outPos += temp;
					space -= temp;
					if ((storedLength = storedLength - temp) != 0)
					{
						break;
					}
					state = lastBlock != 0 ? 7 : 0;
					break;

				case 3:
					// Dynamic block header: 5 bits literal count minus 257, 5 bits distance count
					// minus 1 and 4 bits code-length count minus 4, kept together in codeCounts.
					while (bitCnt < 14)
					{
						if (inLeft != 0)
						{
							result = 0;
						}
						else
						{
							bitBuffer = bitBuf;
							bitCount = bitCnt;
							stream.InputAvailable = inLeft;
							stream.TotalIn += inIndex - stream.InputOffset;
							stream.InputOffset = inIndex;
							readPos = outPos;
							return Flush(result);
						}
						inLeft--;
						bitBuf |= (stream.InputBuffer[inIndex++] & 255) << bitCnt;
						bitCnt += 8;
					}
					codeCounts = temp = bitBuf & 16383;
					// Either 5-bit field above 29, which means more than 286 literal/length or 30
					// distance codes, is rejected.
					if ((temp & 31) > 29 || (temp >> 5 & 31) > 29)
					{
						state = 9;
						stream.Filename = StringTable.GetString2(-231376931);
						result = -3;
						bitBuffer = bitBuf;
						bitCount = bitCnt;
						stream.InputAvailable = inLeft;
						stream.TotalIn += inIndex - stream.InputOffset;
						stream.InputOffset = inIndex;
						readPos = outPos;
						return Flush(result);
					}
					// Total number of code lengths to read; e.g. fields 29 and 29 give 258 + 58 =
					// 316.
					temp = 258 + (temp & 31) + (temp >> 5 & 31);
					// Reuses a large enough array but clears the entries to be filled, so lengths
					// from an earlier block cannot leak in.
					if (codeLengths == null || codeLengths.Length < temp)
					{
						codeLengths = new int[temp];
					}
					else
					{
						for (int index = 0; index < temp; index++)
						{
							codeLengths[index] = 0;
						}
					}
					bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, 14);
					bitCnt -= 14;
					codeIndex = 0;
					state = 4;
					break;

				case 4:
					// Reads 4 plus the 4-bit count field (codeCounts >> 10) lengths of 3 bits
					// each.
					while (codeIndex < 4 + EncodingHelper.UnsignedShiftRight(codeCounts, 10))
					{
						while (bitCnt < 3)
						{
							if (inLeft != 0)
							{
								result = 0;
							}
							else
							{
								bitBuffer = bitBuf;
								bitCount = bitCnt;
								stream.InputAvailable = inLeft;
								stream.TotalIn += inIndex - stream.InputOffset;
								stream.InputOffset = inIndex;
								readPos = outPos;
								return Flush(result);
							}
							inLeft--;
							bitBuf |= (stream.InputBuffer[inIndex++] & 255) << bitCnt;
							bitCnt += 8;
						}
						codeLengths[CodeLengthOrder[codeIndex++]] = bitBuf & 7;
						bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, 3);
						bitCnt -= 3;
					}
					while (codeIndex < 19)
					{
						codeLengths[CodeLengthOrder[codeIndex++]] = 0;
					}
					// Requests a 7-bit lookup; after the call, lengthBits[0] serves as the lookup
					// width and distanceBits[0] as the start offset in table.
					lengthBits[0] = 7;
					temp = distanceTree.BuildBitLengthTrees(codeLengths, lengthBits, distanceBits, table, stream);
					// A nonzero result is returned; only -3 also drops codeLengths and enters the
					// error state, while other codes leave the state at 4.
					if (temp != 0)
					{
						result = temp;
						if (result == -3)
						{
							codeLengths = null;
							state = 9;
						}
						bitBuffer = bitBuf;
						bitCount = bitCnt;
						stream.InputAvailable = inLeft;
						stream.TotalIn += inIndex - stream.InputOffset;
						stream.InputOffset = inIndex;
						readPos = outPos;
						return Flush(result);
					}
					codeIndex = 0;
					state = 5;
					break;

				case 5:
					{
						while (true)
						{
							temp = codeCounts;
							if (codeIndex >= 258 + (temp & 31) + (temp >> 5 & 31))
							{
								break;
							}
							temp = lengthBits[0];
							while (bitCnt < temp)
							{
								if (inLeft != 0)
								{
									result = 0;
								}
								else
								{
									bitBuffer = bitBuf;
									bitCount = bitCnt;
									stream.InputAvailable = inLeft;
									stream.TotalIn += inIndex - stream.InputOffset;
									stream.InputOffset = inIndex;
									readPos = outPos;
									return Flush(result);
								}
								inLeft--;
								bitBuf |= (stream.InputBuffer[inIndex++] & 255) << bitCnt;
								bitCnt += 8;
							}
							// Peeks lengthBits[0] bits to find the entry: slot +1 is how many bits
							// the code really uses, slot +2 is its symbol.
							temp = table[(distanceBits[0] + (bitBuf & BitMasks[temp])) * 3 + 1];
							int code = table[(distanceBits[0] + (bitBuf & BitMasks[temp])) * 3 + 2];
							if (code < 16)
							{
								bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, temp);
								bitCnt -= temp;
								codeLengths[codeIndex++] = code;
							}
							else
							{
								// 16 repeats the previous length 3-6 times (2 extra bits), 17
								// writes 3-10 zeros (3 extra bits), 18 writes 11-138 zeros (7
								// extra bits); e.g. 17 with extra value 5 writes 8 zeros.
								int extraBits = code == 18 ? 7 : code - 14;
								int repeat = code == 18 ? 11 : 3;
								// The code and its extra bits must both be present before either
								// is consumed, so returning for more input leaves both unread.
								while (bitCnt < temp + extraBits)
								{
									if (inLeft != 0)
									{
										result = 0;
									}
									else
									{
										bitBuffer = bitBuf;
										bitCount = bitCnt;
										stream.InputAvailable = inLeft;
										stream.TotalIn += inIndex - stream.InputOffset;
										stream.InputOffset = inIndex;
										readPos = outPos;
										return Flush(result);
									}
									inLeft--;
									bitBuf |= (stream.InputBuffer[inIndex++] & 255) << bitCnt;
									bitCnt += 8;
								}
								bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, temp);
								bitCnt -= temp;
								repeat += bitBuf & BitMasks[extraBits];
								bitBuf = EncodingHelper.UnsignedShiftRight(bitBuf, extraBits);
								bitCnt -= extraBits;
								int position = codeIndex;
								temp = codeCounts;
								// Rejects a run past the total count, or a repeat-previous code
								// with no previous length.
								if (position + repeat > 258 + (temp & 31) + (temp >> 5 & 31) || code == 16 && position < 1)
								{
									codeLengths = null;
									state = 9;
									stream.Filename = StringTable.GetString2(-231376969);
									result = -3;
									bitBuffer = bitBuf;
									bitCount = bitCnt;
									stream.InputAvailable = inLeft;
									stream.TotalIn += inIndex - stream.InputOffset;
									stream.InputOffset = inIndex;
									readPos = outPos;
									return Flush(result);
								}
								code = code == 16 ? codeLengths[position - 1] : 0;
								do
								{
									codeLengths[position++] = code;
								}
								while (--repeat != 0);
								codeIndex = position;
							}
						}
						distanceBits[0] = -1;
						// Starting lookup widths for the literal/length and distance tables; the
						// builder returns the widths and start offsets it used in these arrays.
						int[] literalBits = new int[] { 9 };
						int[] distBits = new int[] { 6 };
						int[] literalStart = new int[1];
						int[] distanceStart = new int[1];
						temp = codeCounts;
						// The literal/length count is 257 plus the first field and the distance
						// count is 1 plus the second, both taken from the one codeLengths array.
						temp = distanceTree.BuildDynamicTrees(257 + (temp & 31), 1 + (temp >> 5 & 31), codeLengths, literalBits, distBits, literalStart, distanceStart, table, stream);
						if (temp != 0)
						{
							if (temp == -3)
							{
								codeLengths = null;
								state = 9;
							}
							result = temp;
							bitBuffer = bitBuf;
							bitCount = bitCnt;
							stream.InputAvailable = inLeft;
							stream.TotalIn += inIndex - stream.InputOffset;
							stream.InputOffset = inIndex;
							readPos = outPos;
							return Flush(result);
						}
						literalTree.Init(literalBits[0], distBits[0], table, literalStart[0], table, distanceStart[0]);
						state = 6;
					}
					break;

				case 6:
					// literalTree.Process reads and updates this object's fields and the codec
					// directly, so the locals are stored first and reloaded afterwards.
					bitBuffer = bitBuf;
					bitCount = bitCnt;
					stream.InputAvailable = inLeft;
					stream.TotalIn += inIndex - stream.InputOffset;
					stream.InputOffset = inIndex;
					readPos = outPos;
					// Any result other than 1, which marks the block finished, is returned as is,
					// with state left unchanged so the next call resumes the same block.
					if ((result = literalTree.Process(this, result)) != 1)
					{
						return Flush(result);
					}
					result = 0;
					inIndex = stream.InputOffset;
					inLeft = stream.InputAvailable;
					bitBuf = bitBuffer;
					bitCnt = bitCount;
					outPos = readPos;
					space = outPos < windowEnd ? windowEnd - outPos - 1 : windowSize - outPos;
					if (lastBlock != 0)
					{
						state = 7;
						break;
					}
					state = 0;
					break;

				case 7:
					// After the last block, flushes; if pending bytes remain (windowEnd !=
					// readPos) it returns so the caller can supply more output space before the
					// end is reported.
					readPos = outPos;
					result = Flush(result);
					outPos = readPos;
					space = outPos < windowEnd ? windowEnd - outPos - 1 : windowSize - outPos;
					if (windowEnd != readPos)
					{
						bitBuffer = bitBuf;
						bitCount = bitCnt;
						stream.InputAvailable = inLeft;
						stream.TotalIn += inIndex - stream.InputOffset;
						stream.InputOffset = inIndex;
						readPos = outPos;
						return Flush(result);
					}
					state = 8;
					break;

				case 8:
					// Stream finished: every call from here on returns 1.
					result = 1;
					bitBuffer = bitBuf;
					bitCount = bitCnt;
					stream.InputAvailable = inLeft;
					stream.TotalIn += inIndex - stream.InputOffset;
					stream.InputOffset = inIndex;
					readPos = outPos;
					return Flush(result);

				case 9:
					// The error state is sticky, and every later call returns -3 until Reset.
					result = -3;
					bitBuffer = bitBuf;
					bitCount = bitCnt;
					stream.InputAvailable = inLeft;
					stream.TotalIn += inIndex - stream.InputOffset;
					stream.InputOffset = inIndex;
					readPos = outPos;
					return Flush(result);

				default:
					result = -2;
					bitBuffer = bitBuf;
					bitCount = bitCnt;
					stream.InputAvailable = inLeft;
					stream.TotalIn += inIndex - stream.InputOffset;
					stream.InputOffset = inIndex;
					readPos = outPos;
					return Flush(result);
			}
		}
	}

	/// <summary>
	/// Inflate and Flush both need the window and table, so the decoder cannot decode after this.
	/// </summary>
	internal void Free()
	{
		Reset(null);
		window = null;
		table = null;
	}

	/// <summary>
	/// Copies length bytes to the window start and sets both positions to length, so they count as
	/// already flushed: Flush will not emit them, yet they sit behind the write position. length
	/// must not exceed windowSize.
	/// </summary>
	internal void SetInput(byte[] data, int offset, int length)
	{
		Array.Copy(data, offset, window, 0, length);
		windowEnd = readPos = length;
	}

	internal int IsStreamEnd()
	{
		if (state != 1)
		{
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Copies pending bytes to the codec output in up to two pieces: from windowEnd to readPos, or
	/// to the buffer end when the data wraps, then from 0 to readPos. Each piece is limited by
	/// OutputAvailable.
	/// </summary>
	internal int Flush(int result)
	{
		int count;
		int outIndex = stream.OutputOffset;
		int start = windowEnd;
		// E.g. windowSize 32768, windowEnd 32700, readPos 100 copies 68 bytes now and, after the
		// wrap, 100 more.
		count = (start <= readPos ? readPos : windowSize) - start;
		if (count > stream.OutputAvailable)
		{
			count = stream.OutputAvailable;
		}
		// A -5 result becomes 0 once any bytes are moved.
		if (count != 0 && result == -5)
		{
			result = 0;
		}
		stream.OutputAvailable -= count;
		stream.TotalOut += count;
		if (checkObject != null)
		{
			stream.Checksum = checkValue = Adler32Checksum.UpdateAdler32(checkValue, window, start, count);
		}
		Array.Copy(window, start, stream.OutputBuffer, outIndex, count);
		outIndex += count;
		start += count;
		if (start == windowSize)
		{
			start = 0;
			// readPos equal to windowSize means the writer filled the buffer to its end, so it
			// wraps to 0 here as well.
			if (readPos == windowSize)
			{
				readPos = 0;
			}
			count = readPos - start;
			if (count > stream.OutputAvailable)
			{
				count = stream.OutputAvailable;
			}
			if (count != 0 && result == -5)
			{
				result = 0;
			}
			stream.OutputAvailable -= count;
			stream.TotalOut += count;
			if (checkObject != null)
			{
				stream.Checksum = checkValue = Adler32Checksum.UpdateAdler32(checkValue, window, start, count);
			}
			Array.Copy(window, start, stream.OutputBuffer, outIndex, count);
			outIndex += count;
			start += count;
		}
		stream.OutputOffset = outIndex;
		// Bytes that did not fit into the output stay pending from the new windowEnd.
		windowEnd = start;
		return result;
	}
}
