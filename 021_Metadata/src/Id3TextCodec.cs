/*
 * Reads and writes ID3v2 text fields. ReadStringWithLength finds the encoding's terminator from an
 * offset, decodes the bytes before it through DecodeText, and reports where the next field starts.
 * DecodeText picks the encoding from the type and, for Utf16, from the first two bytes, which it
 * then skips. EncodeText is the writing side and prefixes Utf16 text with a StringTable value
 * before big-endian encoding.
 */
using GalnoRas.Metadata.Formats.Audio;
using System;
using System.Text;
internal static class Id3TextCodec
{
	public static string ReadString(byte[] data, ID3V2EncodingType encodingType, int offset)
	{
		return ReadStringWithLength(data, encodingType, offset, out int _);
	}

	public static string ReadStringWithLength(byte[] data, ID3V2EncodingType encodingType, int offset, out int nextOffset)
	{
		byte[] terminator = GetTerminator(encodingType);
		int end = IndexOf(terminator, data, offset);
		// With no terminator, the rest of the array is decoded and nextOffset is the array length.
		if (end < 0)
		{
			end = data.Length;
			nextOffset = end;
		}
		else
		{
			// The terminator is skipped: one byte for Iso88591 and Utf8, two bytes otherwise.
			nextOffset = end + terminator.Length;
		}
		return DecodeText(data, encodingType, offset, end - offset);
	}

	public static string DecodeText(byte[] data, ID3V2EncodingType encodingType, int offset, int count)
	{
		// An offset past the data or a non-positive count yields an empty string.
		if (offset >= data.Length || count <= 0)
		{
			return string.Empty;
		}
		// Clamps to the bytes available; a count of 10 with 6 bytes left decodes 6.
		int length = Math.Min(count, data.Length - offset);
		byte[] bom = new byte[0];
		if (length >= 2)
		{
			bom = new byte[2]
			{
				data[offset],
				data[offset + 1]
			};
		}
		Encoding encoding = GetEncoding(encodingType, bom);
		int start = offset;
		// The two leading bytes that chose the byte order are not part of the decoded text.
		if (encodingType == ID3V2EncodingType.Utf16)
		{
			length -= 2;
			start += 2;
		}
		return encoding.GetString(data, start, length);
	}

	public static byte[] EncodeText(string text, ID3V2EncodingType encodingType)
	{
		string value = text ?? string.Empty;
		if (encodingType == ID3V2EncodingType.Utf16)
		{
			return Encoding.BigEndianUnicode.GetBytes(StringTable.GetTagName(-510280822) + value);
		}
		return GetEncoding(encodingType, null).GetBytes(value);
	}

	public static byte[] GetTerminator(ID3V2EncodingType encodingType)
	{
		if (encodingType == ID3V2EncodingType.Iso88591 || encodingType == ID3V2EncodingType.Utf8)
		{
			// A single zero byte; the other encodings end on two zero bytes.
			return new byte[1];
		}
		return new byte[2];
	}

	private static Encoding GetEncoding(ID3V2EncodingType encodingType, byte[] bom)
	{
		switch (encodingType)
		{
		case ID3V2EncodingType.Iso88591:
			return Encoding.GetEncoding(StringTable.GetTagName(-510280815));
		case ID3V2EncodingType.Utf16:
			// FF FE selects little-endian and FE FF big-endian; any other pair throws.
			if (bom[0] == 255 && bom[1] == 254)
			{
				return Encoding.Unicode;
			}
			if (bom[0] == 254 && bom[1] == 255)
			{
				return Encoding.BigEndianUnicode;
			}
			throw new InvalidOperationException(StringTable.GetTagName(-510280864));
		case ID3V2EncodingType.Utf16Be:
			return Encoding.BigEndianUnicode;
		case ID3V2EncodingType.Utf8:
			return Encoding.UTF8;
		default:
			throw new InvalidOperationException(StringTable.GetTagName(-510280837) + encodingType.ToString());
		}
	}

	private static int IndexOf(byte[] pattern, byte[] data, int start)
	{
		int position = start;
		// Steps by the pattern length, so two-byte terminators are only matched at even distances
		// from start, staying aligned to UTF-16 code units.
		for (; position + pattern.Length <= data.Length; position += pattern.Length)
		{
			int matched = 0;
			while (matched < pattern.Length && pattern[matched] == data[position + matched])
			{
				matched++;
			}
			if (matched == pattern.Length)
			{
				return position;
			}
		}
		return -1;
	}
}
