/*
 * Encodes bytes to base-64 text written to a stream, and decodes base-64 from a byte array or a
 * string back to bytes. The constructor fills a 128-entry reverse table from the 64-entry alphabet
 * once, and every decoder uses it to turn a character into its 6-bit value. Encoding goes through
 * EncodeBlock in 54-byte chunks. Decoding reads four non-whitespace characters per group and hands
 * the final group, which may carry padding, to DecodeLastBlock.
 */
using System;
using System.IO;

internal class Base64Codec : IStreamCodec
{
	public Base64Codec()
	{
		this.InitDecodeTable();
	}

	/// <summary>
	/// Every table slot is first given byte.MaxValue through acrp, and then the slot of each
	/// alphabet byte receives that byte's index, 0 to 63. The decoders treat any looked-up value of
	/// 128 or more as an invalid character.
	/// </summary>
	protected void InitDecodeTable()
	{
		ArrayCopier.acrp(this.decodeTable, byte.MaxValue);
		for (int i = 0; i < this.base64Alphabet.Length; i++)
		{
			this.decodeTable[(int)this.base64Alphabet[i]] = (byte)i;
		}
	}

	/// <summary>
	/// Writes four output bytes for every three input bytes and returns the number written. The
	/// limit of offset + length - 2 lets the loop run only while a full triple remains. For
	/// example, length 5 leaves 2 bytes after one pass, and these become three alphabet characters
	/// plus one pad byte.
	/// </summary>
	public int EncodeBlock(byte[] data, int offset, int length, byte[] output, int outputOffset)
	{
		int position = offset;
		int limit = offset + length - 2;
		int outIndex = outputOffset;
		while (position < limit)
		{
			uint first = (uint)data[position++];
			uint second = (uint)data[position++];
			uint third = (uint)data[position++];
			output[outIndex++] = this.base64Alphabet[(int)(first >> 2 & 63U)];
			output[outIndex++] = this.base64Alphabet[((int)(first << 4) | (int)(second >> 4 & 15U)) & 63];
			output[outIndex++] = this.base64Alphabet[((int)(second << 2) | (int)(third >> 6 & 3U)) & 63];
			output[outIndex++] = this.base64Alphabet[(int)(third & 63U)];
		}
		// A remaining count of 0 writes nothing, and a count of 1 (the else branch) yields two
		// characters and two pad bytes.
		int remaining = length - (position - offset);
		if (remaining != 1)
		{
			if (remaining == 2)
			{
				uint first = (uint)data[position++];
				uint second = (uint)data[position++];
				output[outIndex++] = this.base64Alphabet[(int)(first >> 2 & 63U)];
				output[outIndex++] = this.base64Alphabet[((int)(first << 4) | (int)(second >> 4 & 15U)) & 63];
				// The second byte's low four bits have not been used yet, so they shift into bits
				// 2 to 5 of the last index (mask 60).
				output[outIndex++] = this.base64Alphabet[(int)(second << 2 & 60U)];
				output[outIndex++] = this.padByte;
			}
		}
		else
		{
			uint first = (uint)data[position++];
			output[outIndex++] = this.base64Alphabet[(int)(first >> 2 & 63U)];
			output[outIndex++] = this.base64Alphabet[(int)(first << 4 & 63U)];
			output[outIndex++] = this.padByte;
			output[outIndex++] = this.padByte;
		}
		return outIndex - outputOffset;
	}

	/// <summary>
	/// Returns the encoded length computed up front as (length + 2) / 3 * 4, so 5 bytes give 8. A
	/// negative length writes nothing and returns 0, and a zero length also returns 0.
	/// </summary>
	public int Encode(byte[] data, int offset, int length, Stream output)
	{
		if (length < 0)
		{
			return 0;
		}
		byte[] buffer = new byte[72];
		int remaining = length;
		while (remaining > 0)
		{
			// 54 is a multiple of 3, so every chunk but the last encodes without padding, and its
			// 72 characters exactly fill the buffer.
			int chunk = Math.Min(54, remaining);
			int written = this.EncodeBlock(data, offset, chunk, buffer, 0);
			output.Write(buffer, 0, written);
			offset += chunk;
			remaining -= chunk;
		}
		return (length + 2) / 3 * 4;
	}

	private bool IsWhitespace(char c)
	{
		return c == ' ' || c == '\n' || c == '\r' || c == '\t';
	}

	/// <summary>
	/// Returns the number of bytes written. Trailing whitespace is trimmed first so that the last
	/// four characters before end form the final group. Everything before that group is decoded in
	/// four-character groups, with whitespace between characters skipped.
	/// </summary>
	public int Decode(byte[] data, int offset, int length, Stream output)
	{
		byte[] buffer = new byte[54];
		int buffered = 0;
		int end = offset + length;
		while (end > offset && this.IsWhitespace((char)data[end - 1]))
		{
			end--;
		}
		int lastBlock = end - 4;
		int index = this.SkipWhitespace(data, offset, lastBlock);
		int decoded = 0;
		while (index < lastBlock)
		{
			byte b1 = this.decodeTable[(int)data[index++]];
			index = this.SkipWhitespace(data, index, lastBlock);
			byte b2 = this.decodeTable[(int)data[index++]];
			index = this.SkipWhitespace(data, index, lastBlock);
			byte b3 = this.decodeTable[(int)data[index++]];
			index = this.SkipWhitespace(data, index, lastBlock);
			byte b4 = this.decodeTable[(int)data[index++]];
			// OR-ing the four table values exposes the high bit of any unmapped character in a
			// single test.
			if ((b1 | b2 | b3 | b4) >= 128)
			{
				throw new IOException("base-64 data contain invalid chars.");
			}
			// Example: the values 19, 22, 5 and 46 give 76|1 = 77, then 352|1 truncated to a byte
			// = 97, then 320|46 truncated = 110.
			buffer[buffered++] = (byte)(((int)b1 << 2) | (int)(b2 >> 4));
			buffer[buffered++] = (byte)(((int)b2 << 4) | (int)(b3 >> 2 & 15));
			buffer[buffered++] = (byte)(((int)b3 << 6) | (int)b4);
			// The 54-byte buffer holds exactly 18 groups, so it is flushed only at group
			// boundaries.
			if (buffered == buffer.Length)
			{
				output.Write(buffer, 0, buffered);
				buffered = 0;
			}
			decoded += 3;
			index = this.SkipWhitespace(data, index, lastBlock);
		}
		if (buffered > 0)
		{
			output.Write(buffer, 0, buffered);
		}
		// Finds the four characters of the final group, skipping any whitespace between them.
		int i1 = this.SkipWhitespace(data, index, end);
		int i2 = this.SkipWhitespace(data, i1 + 1, end);
		int i3 = this.SkipWhitespace(data, i2 + 1, end);
		int i4 = this.SkipWhitespace(data, i3 + 1, end);
		decoded += this.DecodeLastBlock(output, (char)data[i1], (char)data[i2], (char)data[i3], (char)data[i4]);
		return decoded;
	}

	private int SkipWhitespace(byte[] data, int index, int end)
	{
		while (index < end && this.IsWhitespace((char)data[index]))
		{
			index++;
		}
		return index;
	}

	/// <summary>
	/// Decodes a base-64 string, writing each byte straight to the stream, and returns the byte
	/// count. As in Decode, the last four characters left after trimming trailing whitespace go to
	/// DecodeLastBlock.
	/// </summary>
	public int EncodeText(string text, Stream output)
	{
		int decoded = 0;
		int end = text.Length;
		while (end > 0 && this.IsWhitespace(text[end - 1]))
		{
			end--;
		}
		int lastBlock = end - 4;
		for (int i = this.SkipWhitespace(text, 0, lastBlock); i < lastBlock; i = this.SkipWhitespace(text, i, lastBlock))
		{
			byte b1 = this.decodeTable[(int)text[i++]];
			i = this.SkipWhitespace(text, i, lastBlock);
			byte b2 = this.decodeTable[(int)text[i++]];
			i = this.SkipWhitespace(text, i, lastBlock);
			byte b3 = this.decodeTable[(int)text[i++]];
			i = this.SkipWhitespace(text, i, lastBlock);
			byte b4 = this.decodeTable[(int)text[i++]];
			if ((b1 | b2 | b3 | b4) >= 128)
			{
				throw new IOException("base-64 data contain invalid chars.");
			}
			output.WriteByte((byte)(((int)b1 << 2) | (int)(b2 >> 4)));
			output.WriteByte((byte)(((int)b2 << 4) | (int)(b3 >> 2 & 15)));
			output.WriteByte((byte)(((int)b3 << 6) | (int)b4));
			decoded += 3;
		}
		decoded += this.DecodeLastBlock(output, text[end - 4], text[end - 3], text[end - 2], text[end - 1]);
		return decoded;
	}

	/// <summary>
	/// A pad in the third position requires a pad in the fourth and yields one byte. A pad only in
	/// the fourth position yields two bytes, and no padding yields three. The return value is that
	/// count.
	/// </summary>
	private int DecodeLastBlock(Stream output, char c1, char c2, char c3, char c4)
	{
		if (c3 == (char)this.padByte)
		{
			if (c4 != (char)this.padByte)
			{
				throw new IOException("invalid base64 string.");
			}
			byte b1 = this.decodeTable[(int)c1];
			byte b2 = this.decodeTable[(int)c2];
			if ((b1 | b2) >= 128)
			{
				throw new IOException("invalid base64 string.");
			}
			output.WriteByte((byte)(((int)b1 << 2) | (int)(b2 >> 4)));
			return 1;
		}
		else if (c4 == (char)this.padByte)
		{
			byte b1 = this.decodeTable[(int)c1];
			byte b2 = this.decodeTable[(int)c2];
			byte b3 = this.decodeTable[(int)c3];
			if ((b1 | b2 | b3) >= 128)
			{
				throw new IOException("invalid base64 string.");
			}
			output.WriteByte((byte)(((int)b1 << 2) | (int)(b2 >> 4)));
			output.WriteByte((byte)(((int)b2 << 4) | (int)(b3 >> 2 & 15)));
			return 2;
		}
		else
		{
			byte b1 = this.decodeTable[(int)c1];
			byte b2 = this.decodeTable[(int)c2];
			byte b3 = this.decodeTable[(int)c3];
			byte b4 = this.decodeTable[(int)c4];
			if ((b1 | b2 | b3 | b4) >= 128)
			{
				throw new IOException("invalid base64 string.");
			}
			output.WriteByte((byte)(((int)b1 << 2) | (int)(b2 >> 4)));
			output.WriteByte((byte)(((int)b2 << 4) | (int)(b3 >> 2 & 15)));
			output.WriteByte((byte)(((int)b3 << 6) | (int)b4));
			return 3;
		}
	}

	private int SkipWhitespace(string text, int index, int end)
	{
		while (index < end && this.IsWhitespace(text[index]))
		{
			index++;
		}
		return index;
	}

	protected readonly byte[] base64Alphabet = new byte[]
	{
		65,
		66,
		67,
		68,
		69,
		70,
		71,
		72,
		73,
		74,
		75,
		76,
		77,
		78,
		79,
		80,
		81,
		82,
		83,
		84,
		85,
		86,
		87,
		88,
		89,
		90,
		97,
		98,
		99,
		100,
		101,
		102,
		103,
		104,
		105,
		106,
		107,
		108,
		109,
		110,
		111,
		112,
		113,
		114,
		115,
		116,
		117,
		118,
		119,
		120,
		121,
		122,
		48,
		49,
		50,
		51,
		52,
		53,
		54,
		55,
		56,
		57,
		43,
		47
	};

	/// <summary>
	/// Written after the final group when only one or two input bytes remain, and compared against
	/// by DecodeLastBlock.
	/// </summary>
	protected byte padByte = 61;

	/// <summary>
	/// Indexed directly by the character code of each input byte or char.
	/// </summary>
	protected readonly byte[] decodeTable = new byte[128];
}
