/*
 * Compresses and decompresses a chunked LZ77 format. The stream starts with signature byte 1,
 * followed by chunks of at most 4096 decompressed bytes. Each chunk has a 2-byte header with the
 * size minus 3, a compressed flag in bit 15 and fixed bits 0x3000. In a compressed chunk, each
 * flag byte precedes up to eight tokens: a clear bit marks a literal byte and a set bit a 2-byte
 * copy token. The split between offset and length bits in a copy token depends on how far the
 * current position is from the chunk start. ComputeWindowBits stores that split in shared fields
 * that both directions read.
 */
using System;
using System.IO;

namespace Aspose.Cells
{
	internal sealed class LzssCodec
	{
		internal Stream outputStream;

		internal Stream inputStream;

		private int bitCount;

		private int lengthMask;

		private int offsetMask;

		private int maximumLength;

		private int compressedPosition;

		private int decompressedPosition;

		private int chunkStart;

		private byte[] decompressedData;

		internal LzssCodec()
		{
		}

		/// <summary>
		/// Offset bits are ceil(log2(position - start)), at least 4, and the low 16 - bitCount bits
		/// hold the length. Example: distance 100 gives bitCount 7, lengthMask 511 and
		/// maximumLength 514.
		/// </summary>
		internal void ComputeWindowBits(int position, int start)
		{
			int distance = position - start;
			bitCount = (int)Math.Ceiling(Math.Log(distance, 2.0));
			bitCount = Math.Max(bitCount, 4);
			lengthMask = 65535 >> bitCount;
			offsetMask = ~lengthMask;
			maximumLength = (65535 >> bitCount) + 3;
		}

		/// <summary>
		/// Tries every earlier position in the current chunk and keeps the longest run that matches
		/// the bytes at decompressedPosition. A run may extend past decompressedPosition; the
		/// decoder's overlapping copy reproduces it. Ties keep the earliest candidate. Returns
		/// {offset, length}, or {0, 0} when the best run is shorter than 3.
		/// </summary>
		private int[] FindMatch(int end)
		{
			int candidate = chunkStart;
			int bestLength = 0;
			int current = default(int);
			int length = default(int);
			int candidatePosition = default(int);
			int bestCandidate = default(int);
			for (; candidate < decompressedPosition; candidate++)
			{
				candidatePosition = candidate;
				current = decompressedPosition;
				length = 0;
				while (current < end && decompressedData[current] == decompressedData[candidatePosition])
				{
					candidatePosition++;
					current++;
					length++;
				}
				if (length > bestLength)
				{
					bestLength = length;
					bestCandidate = candidate;
				}
			}
			if (bestLength >= 3)
			{
				ComputeWindowBits(decompressedPosition, chunkStart);
				// Capping at maximumLength keeps length - 3 within lengthMask for PackCopyToken.
				int matchLength = Math.Min(bestLength, maximumLength);
				int offset = decompressedPosition - bestCandidate;
				return new int[2]
				{
					offset,
					matchLength
				};
			}
			return new int[2];
		}

		/// <summary>
		/// Example: with bitCount 7, offset 5 and length 10, the shift is 9 and the token is (4
		/// &lt;&lt; 9) | 7 = 2055.
		/// </summary>
		private int PackCopyToken(int offset, int length)
		{
			ComputeWindowBits(decompressedPosition, chunkStart);
			int offsetValue = offset - 1;
			int shift = 16 - bitCount;
			int lengthValue = length - 3;
			return offsetValue << shift | lengthValue;
		}

		private int SetFlagBit(int bitIndex, int bit, int flags)
		{
			int mask = bit << bitIndex;
			flags = (flags & ~mask) | mask;
			return flags;
		}

		/// <summary>
		/// Emits the token for one flag bit: a copy token if a match exists and two bytes fit
		/// before compressedEnd, otherwise a literal. When there is no room, it sets
		/// compressedPosition to compressedEnd, which ends the loops in Compress so the chunk is
		/// stored raw.
		/// </summary>
		private int CompressToken(int compressedEnd, int decompressedEnd, int bitIndex, int flags)
		{
			int[] match = FindMatch(decompressedEnd);
			int offset = match[0];
			int length = match[1];
			if (offset != 0)
			{
				if (compressedPosition + 1 < compressedEnd)
				{
					int token = PackCopyToken(offset, length);
					// Only the low two bytes of the int token are written.
					outputStream.Write(BitConverter.GetBytes(token), 0, 2);
					flags = SetFlagBit(bitIndex, 1, flags);
					compressedPosition += 2;
					decompressedPosition += length;
				}
				else
				{
					compressedPosition = compressedEnd;
				}
			}
			else if (compressedPosition < compressedEnd)
			{
				outputStream.WriteByte(decompressedData[decompressedPosition]);
				compressedPosition++;
				decompressedPosition++;
			}
			else
			{
				compressedPosition = compressedEnd;
			}
			return flags;
		}

		internal void Compress(Stream source, int offset)
		{
			byte[] zeroBytes = new byte[2];
			compressedPosition = 0;
			decompressedPosition = 0;
			decompressedData = new byte[(int)(source.Length - offset)];
			source.Seek(offset, SeekOrigin.Begin);
			source.Read(decompressedData, 0, decompressedData.Length);
			MemoryStream memoryStream = new MemoryStream();
			outputStream = memoryStream;
			// Signature byte that Decompress requires.
			memoryStream.WriteByte(1);
			compressedPosition++;
			int length = decompressedData.Length;
			while (decompressedPosition < length)
			{
				int chunkHeaderPosition = compressedPosition;
				chunkStart = decompressedPosition;
				// 4098 is the 2-byte header plus 4096 data bytes, the most a chunk may occupy.
				int compressedEnd = chunkHeaderPosition + 4098;
				compressedPosition = chunkHeaderPosition + 2;
				memoryStream.Write(zeroBytes, 0, 2);
				int decompressedEnd = Math.Min(chunkStart + 4096, length);
				while (decompressedPosition < decompressedEnd && compressedPosition < compressedEnd)
				{
					int flagPosition = compressedPosition;
					int flags = 0;
					// Placeholder flag byte, patched once this group's up to eight tokens are
					// known.
					memoryStream.Write(zeroBytes, 0, 1);
					compressedPosition++;
					for (int i = 0; i <= 7; i++)
					{
						if (decompressedPosition < decompressedEnd && compressedPosition < compressedEnd)
						{
							flags = CompressToken(compressedEnd, decompressedEnd, i, flags);
						}
					}
					memoryStream.GetBuffer()[flagPosition] = (byte)flags;
				}
				int compressedFlag = 0;
				// The compressed form did not fit. The chunk is rewritten from its start as raw
				// bytes, zero-padded to 4096. Because the compressed attempt stopped at
				// compressedEnd, these 4096 bytes exactly cover what it wrote.
				if (decompressedPosition < decompressedEnd)
				{
					int lastIndex = decompressedEnd - 1;
					compressedPosition = chunkHeaderPosition + 2;
					memoryStream.Seek(compressedPosition, SeekOrigin.Begin);
					decompressedPosition = chunkStart;
					int padding = 4096;
					int rawLength = lastIndex - decompressedPosition + 1;
					memoryStream.Write(decompressedData, decompressedPosition, rawLength);
					decompressedPosition += rawLength;
					compressedPosition += rawLength;
					padding -= rawLength;
					for (int j = 0; j < padding; j++)
					{
						memoryStream.WriteByte(0);
					}
					compressedPosition += padding;
					compressedFlag = 0;
				}
				else
				{
					compressedFlag = 1;
				}
				// The size counts the 2-byte header. Example: 100 compressed bytes after the
				// header give 102 - 3 = 99, so the header is 99 | 0x8000 | 0x3000 = 0xB063. A raw
				// chunk gives 4095 | 0x3000 = 0x3FFF.
				int header = compressedPosition - chunkHeaderPosition - 3 | (compressedFlag << 15) | 12288;
				memoryStream.Flush();
				// Patches the header into bytes already written at the chunk start.
				Array.Copy(BitConverter.GetBytes(header), 0, memoryStream.GetBuffer(), chunkHeaderPosition, 2);
			}
			memoryStream.Flush();
		}

		internal void Decompress(Stream source, int offset)
		{
			int position = 0;
			int decompressedCount = 0;
			byte[] data = new byte[(int)(source.Length - offset)];
			source.Seek(offset, SeekOrigin.Begin);
			source.Read(data, 0, data.Length);
			// Any first byte other than the signature 1 is rejected.
			if (data[position] != 1)
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301955954));
			}
			position++;
			MemoryStream memoryStream = new MemoryStream();
			inputStream = memoryStream;
			while (position < data.Length)
			{
				int chunkHeaderPosition = position;
				if (chunkHeaderPosition + 2 > data.Length)
				{
					throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301955954));
				}
				ushort header = BitConverter.ToUInt16(data, chunkHeaderPosition);
				int chunkSize = (header & 0xFFF) + 3;
				bool isCompressed = (header & 0x8000) != 0;
				int chunkDecompressedStart = decompressedCount;
				// Chunk end is clipped to the data length, so a truncated last chunk is read only
				// as far as data goes.
				int chunkEnd = Math.Min(data.Length, chunkHeaderPosition + chunkSize);
				position = chunkHeaderPosition + 2;
				if (isCompressed)
				{
					while (position < chunkEnd)
					{
						byte flags = data[position];
						position++;
						// A flag byte at the very end of a chunk carries no tokens.
						if (position >= chunkEnd)
						{
							continue;
						}
						for (int i = 0; i <= 7; i++)
						{
							if (position >= chunkEnd)
							{
								continue;
							}
							if ((flags >> i & 1) == 0)
							{
								memoryStream.Write(data, position, 1);
								position++;
								decompressedCount++;
								continue;
							}
							if (position + 2 > data.Length)
							{
								throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301955954));
							}
							// Recomputed per token from the current distance to the chunk start,
							// matching the split the compressor used at the same position.
							ComputeWindowBits(decompressedCount, chunkDecompressedStart);
							ushort token = BitConverter.ToUInt16(data, position);
							int length = (token & lengthMask) + 3;
							int offsetBits = token & offsetMask;
							int shift = 16 - bitCount;
							int copyOffset = (offsetBits >> shift) + 1;
							int copySource = decompressedCount - copyOffset;
							// A copy reaching before the start of the output is rejected.
							if (copySource < 0)
							{
								throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301955954));
							}
							// When length exceeds the offset, the copy reads bytes it is itself
							// producing. The first copyOffset bytes are written in one block, and
							// the rest one at a time from the growing buffer. Example: offset 1
							// and length 5 repeat the last byte five times.
							if (length > copyOffset)
							{
								memoryStream.Write(memoryStream.GetBuffer(), copySource, copyOffset);
								for (; copyOffset < length; copyOffset++)
								{
									memoryStream.WriteByte(memoryStream.GetBuffer()[copySource + copyOffset]);
								}
							}
							else
							{
								memoryStream.Write(memoryStream.GetBuffer(), copySource, length);
							}
							decompressedCount += length;
							position += 2;
						}
					}
					continue;
				}
				// A raw chunk always holds 4096 bytes, whatever its header size says.
				int rawLength = 4096;
				if (position + rawLength > data.Length)
				{
					throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301955954));
				}
				memoryStream.Write(data, position, rawLength);
				position += rawLength;
				decompressedCount += rawLength;
			}
		}
	}
}
