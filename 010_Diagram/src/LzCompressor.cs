using System;
using System.IO;

/// <summary>
/// LZ77 chunk compressor: a 0x01 signature byte, then chunks of up to 4096 input bytes, each with a
/// two-byte header.
/// </summary>
internal sealed class LzCompressor
{
	internal Stream OutputStream;
	internal Stream InputStream;
	/// <summary>
	/// The number of bits to use for offsets. </summary>
	private int offsetBits;
	/// <summary>
	/// A mask used to extract the match length from a token. </summary>
	private int lengthMask;
	/// <summary>
	/// A mask used to extract the offset out of a token. </summary>
	private int offsetMask;
	/// <summary>
	/// The largest match length that can be compressed. </summary>
	private int maxMatchLength;
	/// <summary>
	/// The current position in the output stream. </summary>
	private int outputPosition;
	/// <summary>
	/// The current position in the input array. </summary>
	private int inputPosition;
	/// <summary>
	/// The index of the first input element to attempt to compress. </summary>
	private int blockStart;
	/// <summary>
	/// The array containing the bytes to compress. </summary>
	private byte[] data;

	internal LzCompressor()
	{
	}

	/// <param name="position"> The current position. </param>
	/// <param name="start"> The start position of the current block. </param>
	internal void ComputeBitWidths(int position, int start)
	{
		int distance = position - start;
		// The offset width grows with distance into the block, at least 4 bits; a distance of 100
		// gives 7 offset bits, a length mask of 511 and a max match of 514.
		offsetBits = (int)Math.Ceiling(Math.Log((double)distance, 2));
		offsetBits = Math.Max(offsetBits, 4);
		lengthMask = 65535 >> offsetBits;
		offsetMask = ~lengthMask;
		maxMatchLength = (65535 >> offsetBits) + 3;
	}

	/// <summary>
	/// Finds the longest match for the string at the current input position within the history buffer. </summary>
	/// <param name="end"> The end of the input to search. </param>
	/// <returns> an array of two integers containing the offset and the length of the longest match </returns>
	private int[] FindLongestMatch(int end)
	{
		int candidate = blockStart;
		int longest = 0;
		int current, length, source;
		int[] result;
		int bestStart = 0;
		// Brute-force search over every earlier position in the block, so cost is quadratic in
		// block size; matches may run past inputPosition and overlap.
		for (; candidate < inputPosition; candidate++)
		{
			source = candidate;
			current = inputPosition;
			length = 0;
			for (; current < end && data[current] == data[source]; source++, current++)
			{
				length++;
			}
			if (length > longest)
			{
				longest = length;
				bestStart = candidate;
			}
		}
		int matchLength, offset;
		// Matches shorter than 3 bytes return offset 0, which the caller treats as "write a
		// literal".
		if (longest >= 3)
		{
			ComputeBitWidths(inputPosition, blockStart);
			matchLength = Math.Min(longest, maxMatchLength);
			offset = inputPosition - bestStart;
			result = new int[]{offset, matchLength};
			return result;
		}
		int[] none = new int[2];
		return none;
	}

	/// <summary>
	/// Gets a token based on the passed in offset and length. </summary>
	/// <param name="offset"> The offset backwards to the match. </param>
	/// <param name="length"> The length of the match. </param>
	/// <returns> an integer containing the token representing this offset
	/// and length. </returns>
	private int MakeToken(int offset, int length)
	{
		// Update the sliding window information
		ComputeBitWidths(inputPosition, blockStart);
		// Offsets are stored with a bias of 1
		int biasedOffset = offset - 1;
		// Bit shift the offset up to make room for the match length
		int shift = 16 - offsetBits;
		// Match lengths are stored with a bias of 3.
		int biasedLength = length - 3;
		// Offset 5 with length 10 under 7 offset bits gives (4 << 9) | 7 = 2055.
		int token = (biasedOffset << shift) | biasedLength;
		return token;
	}

	/// <summary>
	/// Sets  a single bit in a WORD bit field to the specified state </summary>
	/// <param name="bit"> The zero-based bit to modify. </param>
	/// <param name="state"> 1 or 0 to indicate to turn the bit on or off, respectively </param>
	/// <param name="word"> The WORD in question. </param>
	/// <returns> the bitfield with the specified bit changed. </returns>
	private int SetBit(int bit, int state, int word)
	{
		// Only sets bits: with state 0 the mask is 0 and the word is unchanged.
		int mask = state << bit;
		int cleared = word & ~mask;
		word = cleared | mask;
		return word;
	}

	/// <summary>
	/// Writes either a token or a literal to the output stream. </summary>
	/// <param name="outputLimit"> The limit of the output position for the current chunk. </param>
	/// <param name="inputLimit"> The limit of the input position for the current block. </param>
	/// <param name="bit"> The 0-based bit to write to in the flag byte </param>
	/// <param name="flags"> The flag byte being built. </param>
	/// <returns> the updated flag byte </returns>
	private int WriteTokenOrLiteral(int outputLimit, int inputLimit, int bit, int flags)
	{
		int[] match = FindLongestMatch(inputLimit);
		// Get the longest match offset
		int offset = match[0];
		// Get the longest match length
		int length = match[1];
		if (offset != 0)
		{
			// The position is not updated yet, so we're really testing for two bytes.
			// Note that the zero-length and one-length matches take the same number
			// of bytes - two - but a flag bit needs to be written for the one-length
			// match because it's shorter to represent a two-length match as literals

			if (outputPosition + 1 < outputLimit)
			{
				int token = MakeToken(offset, length);
				// Writes the low two bytes of the little-endian int token.
				OutputStream.Write(BitConverter.GetBytes(token), 0, 2);
				flags = SetBit(bit, 1, flags);
				outputPosition += 2;
				// Update input buffer position
				inputPosition += length;
			}
			else
			{
				// Moving the position to the limit ends the chunk so the block is emitted raw.
				outputPosition = outputLimit;
			}
		}
		else if (outputPosition < outputLimit)
		{
			// We can write more
			OutputStream.WriteByte(data[inputPosition]);
			outputPosition++;
			inputPosition++;
		}
		else
		{
			// We're all out of space
			outputPosition = outputLimit;
		}
		return flags;
	}

	/// <summary>
	/// Method for performing LZ77 compression for Escher records </summary>
	/// <param name="source"> The stream to be compressed. The stream must contain something. </param>
	/// <param name="offset"> The offset into the stream of where to start compressing data </param>
	internal void Compress(Stream source, int offset)
	{
		int chunkStart;
		byte[] placeholder = new byte[2];
		outputPosition = 0;
		inputPosition = 0;
		// The whole remainder of the source after offset is read into memory; a single Read call
		// is relied upon to fill it.
		data = new byte[(int)(source.Length - offset)];
		source.Seek(offset, SeekOrigin.Begin);
		source.Read(data, 0, data.Length);
		// Use a memory stream for the output, which expands as necessary
		MemoryStream output = new MemoryStream();
		OutputStream = output;
		// The first byte of the compressed stream is always 0x01
		output.WriteByte(0x01);
		outputPosition++;
		int inputLength = data.Length;
		while (inputPosition < inputLength)
		{
			// chunkStart is the logical zero position of this 4k block. It's where
			// the current write position will be within the output stream once the 
			// block is written
			chunkStart = outputPosition;
			// blockStart is also needed as a value, to be placed into the 
			// header that denotes the compressed size of this block
			blockStart = inputPosition;
			// Reserve two bytes for the header that holds the length and 
			// compression flag for this block
			int chunkLimit = chunkStart + 4098;
			outputPosition = chunkStart + 2;
			output.Write(placeholder, 0, 2);
			// Now repeat token/literal writing until we consume the block
			int blockEnd = Math.Min(blockStart + 4096, inputLength);
			// Each loop pass writes one flag byte followed by up to eight literals or tokens.
			while (inputPosition < blockEnd && outputPosition < chunkLimit)
			{
				int flagPosition = outputPosition;
				int flags = 0;
				output.Write(placeholder, 0, 1);
				outputPosition++;
				for (int bit = 0; bit <= 7; bit++)
				{
					if (inputPosition < blockEnd && outputPosition < chunkLimit)
					{
						flags = WriteTokenOrLiteral(chunkLimit, blockEnd, bit, flags);
					}
				}
				// Write the flag byte we've been building
				output.GetBuffer()[flagPosition] = (byte)flags;
			}
			int compressed = 0;

			// If we didn't complete the block, we've got too much uncompressed 
			// data and we have to copy a raw block
			if (inputPosition < blockEnd)
			{
				int last = blockEnd - 1;
				outputPosition = chunkStart + 2;
				// If the block did not fit, the chunk is rewritten from its start as raw data
				// padded with zeros to exactly 4096 bytes.
				output.Seek(outputPosition, SeekOrigin.Begin);
				inputPosition = blockStart;
				int padding = 4096;
				int count = last - inputPosition + 1;
				output.Write(data, inputPosition, count);
				inputPosition += count;
				outputPosition += count;
				padding -= count;
				for (int index = 0; index < padding; index++)
				{
					output.WriteByte(0);
				}
				outputPosition += padding;
				compressed = 0;
			}
			else
			{
				// Output a compressed block.

				compressed = 1;
			}
			int chunkSize = outputPosition - chunkStart;
			// The chunk length of the specified length range is 3..4098 (stored
			// with a bias of 3), so we want to clear out the top 4 bits
			int header = chunkSize - 3;
			// Make room for the compression flag
			header |= compressed << 15;
			// These three-bits must be 011
			header |= 3 << 12;
			// The header is copied into the buffer directly, since the stream position has already
			// moved past the chunk.
			output.Flush();
			// Copy the two bytes over the top of the reserved bytes
			Array.Copy(BitConverter.GetBytes(header), 0, output.GetBuffer(), chunkStart, 2);
		}
		output.Flush();
	}

	/// <summary>
	/// Method to decompress an LZ77 compressed Escher part.
	/// </summary>
	/// <param name="source"> The stream to be decompressed </param>
	/// <param name="offset"> The offset at which to start decompressing </param>
	internal void Decompress(Stream source, int offset)
	{
		int position = 0;
		int outputLength = 0;
		byte[] input = new byte[(int)(source.Length - offset)];
		source.Seek(offset, SeekOrigin.Begin);
		source.Read(input, 0, input.Length);
		// The first byte must be 01
		if (input[position] != 0x01)
		{
			throw new Exception(StringTable.GetString2(-231301996));
		}
		position++;
		MemoryStream output = new MemoryStream();
		InputStream = output;
		while (position < input.Length)
		{
			// Get the header - note, we're deliberately clearing out bits 12-14 here,
			// so consider it unusable as it currently stands for the three-bit synch
			// value

			int chunkStart = position;
			// A header needs two bytes; truncated input throws.
			if (chunkStart + 1 >= input.Length)
			{
				throw new Exception(StringTable.GetString2(-231301996));
			}
			int header = BitConverter.ToUInt16(input, chunkStart);
			// Get the size of this chunk - note: the chunk length of the specified 
			// length range is 3..4098 (stored with a bias of 3), 
			// so we want to clear out the top 4 bits
			int chunkSize = (header & 0x0fff) + 3;
			// Get the compressed flag bit
			bool isCompressed = !((header & 0x8000) == 0);
			int chunkOutputStart = outputLength;
			// Clamped to the input length so a bad size cannot read beyond the end.
			int chunkEnd = Math.Min(input.Length, chunkStart + chunkSize);
			position = chunkStart + 2;

			// If this is a compression chunk, proceed to break down the stream into
			// a flag byte, followed by up to eight tokens/literals
			if (isCompressed)
			{
				while (position < chunkEnd)
				{
					// Get the flag byte
					byte flags = input[position];
					position++;
					// Now process the literals/tokens, at least one
					if (position < chunkEnd)
					{
						for (int bit = 0; bit <= 7; bit++)
						{
							if (position < chunkEnd)
							{
								// Bit check the format to see if this is a literal or a token
								if (((flags >> bit) & 1) == 0)
								{
									// Literal, not compressed.  Just write the byte to the 
									// stream
									output.Write(input, position, 1);
									position++;
									outputLength++;
								}
								else
								{
									// Update the bit widths for the current window
									ComputeBitWidths(outputLength, chunkOutputStart);

									// A token.  We handle the details of separating it here
									if (position + 1 >= input.Length)
									{
										throw new Exception(StringTable.GetString2(-231301996));
									}
									int token = BitConverter.ToUInt16(input, position);

									// The length is the low bits plus a bias of 3
									int length = (token & lengthMask) + 3;

									// The offset depends on the number of bits we used
									// for the offset/length compression
									int offsetValue = token & offsetMask;
									int shift = 16 - offsetBits;
									int distance = (offsetValue >> shift) + 1;
									int copyStart = outputLength - distance;
									// A backreference before the start of output is rejected.
									if (copyStart < 0 || copyStart >= output.Length)
									{
										throw new Exception(StringTable.GetString2(-231301996));
									}

									// Overlapping copies are expanded byte by byte so repeated
									// patterns come out right.
									if (length > distance)
									{
										// The length ranges past the part that we've already 
										// written, so we write what is there and then repeat
										// the same data byte by byte until we have the full 
										// length
										output.Write(output.GetBuffer(), copyStart, distance);
										for (; distance < length; distance++)
										{
											output.WriteByte(output.GetBuffer()[copyStart + distance]);
										}
									}
									else
									{
										// We've already unpacked more data than the total length 
										// that we have to get, so we just copy it
										output.Write(output.GetBuffer(), copyStart, length);
									}
									// Update our output position
									outputLength += length;
									// Move through input by two
									position += 2;
								}
							}
						}
					}
				}
			}
			else
			{
				// This is an uncompressed chunk - just copy it over
				int rawSize = 4096;
				// A raw chunk always holds 4096 bytes; fewer remaining bytes throws.
				if (position > input.Length - rawSize)
				{
					throw new Exception(StringTable.GetString2(-231301996));
				}
				output.Write(input, position, rawSize);
				position += rawSize;
				outputLength += rawSize;
			}
		}
	}
}
