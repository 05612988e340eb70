/*
 * Turns text from bytes, a string or a stream into a checked form. Sanitize maps or removes listed
 * characters, applies NFKC normalization, then throws DecodeException if the result holds a
 * prohibited character or breaks the directional-character rules. The input is fixed at
 * construction in inputText, and only Sanitize writes sanitizedText, so GetFilteredText and
 * ToUtf8Bytes give results only after it has run. The character tables are static and shared by
 * every instance.
 */
using System;
using System.IO;
using System.Text;

internal sealed class TextSanitizer2
{
	private readonly string inputText;

	private string sanitizedText;

	private static readonly ushort[] spaceMappedChars;

	private static readonly ushort[] removedChars;

	private static readonly ushort[] prohibitedChars1;

	private static readonly ushort[] prohibitedChars2;

	private static readonly ushort[] prohibitedChars3;

	private static readonly int[] prohibitedCodePoints1;

	private static readonly ushort[][] prohibitedRanges1;

	private static readonly int[][] prohibitedCodePointRanges1;

	private static readonly ushort[] prohibitedChars4;

	private static readonly int[] extraCodePoints;

	private static readonly ushort[][] prohibitedRanges2;

	private static readonly ushort[] prohibitedChars5;

	private static readonly ushort[] prohibitedChars6;

	private static readonly ushort[] prohibitedChars7;

	private static readonly int[] prohibitedCodePoints2;

	private static readonly ushort[] bidiChars;

	private static readonly ushort[][] conflictingBidiRanges;

	private static readonly int[][] conflictingBidiCodePointRanges;

	/// <summary>
	/// Decodes the bytes as UTF-8; a null array leaves inputText null, which Sanitize treats as
	/// empty text.
	/// </summary>
	public TextSanitizer2(byte[] data)
	{
		if (data != null)
		{
			inputText = Encoding.UTF8.GetString(data);
		}
	}

	/// <summary>
	/// The text goes through a StreamWriter, which encodes UTF-8 by default, and ReadAll decodes it
	/// again; a null string leaves inputText null.
	/// </summary>
	public TextSanitizer2(string text)
	{
		if (text != null)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (StreamWriter writer = new StreamWriter(stream))
				{
					writer.Write(text);
					writer.Flush();
					// The writer leaves the position at the end, so without rewinding ReadAll
					// would read nothing.
					stream.Seek(0L, SeekOrigin.Begin);
					inputText = ReadAll(stream);
				}
			}
		}
	}

	/// <summary>
	/// Unlike the other constructors, a null stream throws; reading starts at the stream's current
	/// position.
	/// </summary>
	public TextSanitizer2(Stream stream)
	{
		if (stream == null)
		{
			throw new DraneZo.PdfException(StringDecoder2.GetString(1581073500));
		}
		inputText = ReadAll(stream);
	}

	public string GetFilteredText()
	{
		return sanitizedText;
	}

	/// <summary>
	/// Reads to the end into a 1024-byte buffer that doubles when full, then trims it. For 1500
	/// bytes: the buffer fills to 1024, the probe byte moves the data into a 2048-byte buffer at
	/// length 1025, later reads add 475, and a 1500-byte copy is decoded.
	/// </summary>
	private static string ReadAll(Stream stream)
	{
		byte[] buffer = new byte[1024];
		int length = 0;
		int read;
		while ((read = stream.Read(buffer, length, buffer.Length - length)) > 0)
		{
			length += read;
			if (length == buffer.Length)
			{
				// A one-byte probe grows the buffer only when more data exists, so a stream of
				// exactly 1024 bytes needs neither growth nor a trimming copy.
				int next = stream.ReadByte();
				if (next != -1)
				{
					byte[] larger = new byte[buffer.Length * 2];
					Buffer.BlockCopy(buffer, 0, larger, 0, buffer.Length);
					larger[length] = (byte)next;
					buffer = larger;
					length++;
				}
			}
		}
		byte[] result = buffer;
		if (buffer.Length != length)
		{
			result = new byte[length];
			Buffer.BlockCopy(buffer, 0, result, 0, length);
		}
		return Encoding.UTF8.GetString(result);
	}

	public void Sanitize()
	{
		if (inputText == null || inputText.Length == 0)
		{
			sanitizedText = string.Empty;
			return;
		}
		sanitizedText = inputText;
		StringBuilder builder = new StringBuilder();
		builder.Append(inputText);
		// Mapping comes before normalization and both come before the checks, so characters that
		// NFKC produces are still checked.
		MapCharacters(builder);
		Normalize(builder);
		CheckProhibited(builder);
		CheckBidi(builder);
		sanitizedText = builder.ToString();
	}

	private void MapCharacters(StringBuilder builder)
	{
		// Replacement works on single UTF-16 code units, so each table entry matches one char.
		foreach (ushort code in spaceMappedChars)
		{
			builder.Replace((char)code, ' ');
		}
		foreach (ushort code in removedChars)
		{
			// The string overload is used because the char overload cannot replace with nothing;
			// the empty string deletes the character.
			builder.Replace(((char)code).ToString(), string.Empty);
		}
	}

	private void Normalize(StringBuilder builder)
	{
		// Compatibility composition folds forms such as the ligature 'ﬁ' into 'fi' and fullwidth
		// 'Ａ' into 'A'.
		string normalized = builder.ToString().Normalize(NormalizationForm.FormKC);
		builder.Length = 0;
		builder.Append(normalized);
	}

	/// <summary>
	/// The first match throws, so the order of the tables decides which message is raised. Some
	/// groups share a message. The int tables are turned into strings because code points above
	/// U+FFFF need a surrogate pair that one char cannot hold.
	/// </summary>
	private void CheckProhibited(StringBuilder builder)
	{
		string text = builder.ToString();
		foreach (ushort code in prohibitedChars1)
		{
			if (text.IndexOf((char)code) != -1)
			{
				throw new DecodeException(StringDecoder2.GetString(1581073535));
			}
		}
		foreach (ushort code in prohibitedChars2)
		{
			if (text.IndexOf((char)code) != -1)
			{
				throw new DecodeException(StringDecoder2.GetString(1581073469));
			}
		}
		foreach (ushort code in prohibitedChars3)
		{
			if (text.IndexOf((char)code) != -1)
			{
				throw new DecodeException(StringDecoder2.GetString(1581073633));
			}
		}
		foreach (int codePoint in prohibitedCodePoints1)
		{
			if (text.Contains(char.ConvertFromUtf32(codePoint)))
			{
				throw new DecodeException(StringDecoder2.GetString(1581073633));
			}
		}
		foreach (char c in text)
		{
			foreach (ushort[] range in prohibitedRanges1)
			{
				if (c >= range[0] && c <= range[1])
				{
					throw new DecodeException(StringDecoder2.GetString(1581073569));
				}
			}
		}
		foreach (int[] range in prohibitedCodePointRanges1)
		{
			// Each code point in the range is searched for separately, so cost grows with the
			// width of the range; char.ConvertFromUtf32 throws for surrogate values and for values
			// above 0x10FFFF, so ranges must avoid them.
			for (int codePoint = range[0]; codePoint <= range[1]; codePoint++)
			{
				if (text.Contains(char.ConvertFromUtf32(codePoint)))
				{
					throw new DecodeException(StringDecoder2.GetString(1581073569));
				}
			}
		}
		foreach (ushort code in prohibitedChars4)
		{
			if (text.IndexOf((char)code) != -1)
			{
				throw new DecodeException(StringDecoder2.GetString(1581074283));
			}
		}
		foreach (char c in text)
		{
			foreach (ushort[] range in prohibitedRanges2)
			{
				if (c >= range[0] && c <= range[1])
				{
					throw new DecodeException(StringDecoder2.GetString(1581074223));
				}
			}
		}
		foreach (ushort code in prohibitedChars5)
		{
			if (text.IndexOf((char)code) != -1)
			{
				throw new DecodeException(StringDecoder2.GetString(1581074391));
			}
		}
		foreach (ushort code in prohibitedChars6)
		{
			if (text.IndexOf((char)code) != -1)
			{
				throw new DecodeException(StringDecoder2.GetString(1581074344));
			}
		}
		foreach (ushort code in prohibitedChars7)
		{
			if (text.IndexOf((char)code) != -1)
			{
				throw new DecodeException(StringDecoder2.GetString(1581074035));
			}
		}
		foreach (int codePoint in prohibitedCodePoints2)
		{
			if (text.Contains(char.ConvertFromUtf32(codePoint)))
			{
				throw new DecodeException(StringDecoder2.GetString(1581074159));
			}
		}
	}

	/// <summary>
	/// Once any listed directional character is present, a character from any conflicting range
	/// rejects the whole text, wherever it sits.
	/// </summary>
	private void CheckBidi(StringBuilder builder)
	{
		string text = builder.ToString();
		foreach (ushort bidiCode in bidiChars)
		{
			// Only the first occurrence of each directional character is searched for, and finding
			// one triggers the start-and-end rule below.
			int index = text.IndexOf((char)bidiCode);
			if (index != -1)
			{
				foreach (ushort[] range in conflictingBidiRanges)
				{
					ushort first = range[0];
					// A one-element entry stands for a single character; the int ranges below
					// follow the same rule.
					ushort last = range.Length > 1 ? range[1] : range[0];
					foreach (char c in text)
					{
						if (c >= first && c <= last)
						{
							throw new DecodeException(StringDecoder2.GetString(1581074091));
						}
					}
				}
				foreach (int[] range in conflictingBidiCodePointRanges)
				{
					int first = range[0];
					int last = range.Length > 1 ? range[1] : range[0];
					for (int codePoint = first; codePoint <= last; codePoint++)
					{
						if (text.Contains(char.ConvertFromUtf32(codePoint)))
						{
							throw new DecodeException(StringDecoder2.GetString(1581074091));
						}
					}
				}
				// Text that contains a directional character must also start and end with one from
				// the same set, or it is rejected.
				if (index >= 0)
				{
					// The text cannot be empty here because a directional character was found in
					// it, so both end indexes are valid.
					char lastChar = text[text.Length - 1];
					bool endsWithBidi = false;
					bool startsWithBidi = false;
					foreach (ushort candidate in bidiChars)
					{
						if (lastChar == (char)candidate)
						{
							endsWithBidi = true;
						}
						if (text[0] == (char)candidate)
						{
							startsWithBidi = true;
						}
					}
					if (!endsWithBidi || !startsWithBidi)
					{
						throw new DecodeException(StringDecoder2.GetString(1581072767));
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns an empty array before Sanitize has run or when the output is empty;
	/// Encoding.UTF8.GetBytes writes no byte-order mark.
	/// </summary>
	public byte[] ToUtf8Bytes()
	{
		if (sanitizedText == null || sanitizedText.Length == 0)
		{
			return new byte[0];
		}
		return Encoding.UTF8.GetBytes(sanitizedText);
	}
}
