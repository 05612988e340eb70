/*
 * Percent-encodes and decodes URL text. The four CharPredicate fields choose how much to encode.
 * Each wider predicate calls the narrower one and adds characters: non-printable, then unsafe,
 * then reserved, then everything. EncodeCodePoint turns each encoded character's bytes, taken from
 * EncodingProvider, into %XX triples, and DecodePercent reverses that on raw bytes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;


internal static class UrlEncoder
{
	internal static readonly CharPredicate IsNonPrintable = IsNonPrintable2;

	internal static readonly CharPredicate IsUnsafeCharacter = IsUnsafe;

	internal static readonly CharPredicate IsReserved = IsReserved2;

	internal static readonly CharPredicate AcceptAll = AcceptAll2;

	/// <summary>Get the hex output for a byte, preceded with '%'. Returns hex string with prefix "%".</summary>
	internal static string EncodeByte(byte value)
	{
		// The builder comes from BuilderPool and is returned after ToString, so no reference to it
		// is kept.
		StringBuilder builder = BuilderPool.Acquire();
		builder.Append('%');
		builder.Append(HexFormatter.ToHex(value));
		string result = builder.ToString();
		BuilderPool.Release(builder);
		return result;
	}

	/// <summary>Decodes the percent-encoded sequences in a list of bytes.</summary>
	internal static List<byte> DecodePercent(List<byte> bytes)
	{
		List<byte> list = new List<byte>();
		for (int i = 0; i < bytes.Count; i++)
		{
			// 37 is '%'; any other byte is copied through unchanged.
			if (bytes[i] != 37)
			{
				list.Add(bytes[i]);
				continue;
			}
			// A '%' needs two hex digits after it. Otherwise it is copied literally, so "%4" at
			// the end of the input stays as it is.
			if (i + 2 >= bytes.Count || !CharClassifier.IsHexDigit(bytes[i + 1]) || !CharClassifier.IsHexDigit(bytes[i + 2]))
			{
				list.Add(bytes[i]);
				continue;
			}
			char[] chars = EncodingProvider.GetEncoding().GetChars(new byte[2] { bytes[i + 1], bytes[i + 2] });
			// For "%41", the value is 4*16+1 = 65. Then i += 2, together with the loop increment,
			// skips both digits.
			list.Add((byte)(CharClassifier.HexValue(chars[0]) * 16 + CharClassifier.HexValue(chars[1])));
			i += 2;
		}
		return list;
	}

	/// <summary>Encodes a character to the escaped hex notation for each byte of it. Constructs a string of hex representations for each byte of the given character.</summary>
	internal static string EncodeCodePoint(int codePoint, CharPredicate mustEncode)
	{
		// A character the predicate accepts comes back as its plain string and is never encoded.
		if (!mustEncode(codePoint))
		{
			return char.ConvertFromUtf32(codePoint);
		}
		// There is one %XX triple for each byte the provider's encoding produces, so a multi-byte
		// character gives several triples.
		byte[] bytes = EncodingProvider.GetEncoding().GetBytes(char.ConvertFromUtf32(codePoint));
		StringBuilder builder = BuilderPool.Acquire();
		foreach (byte value in bytes)
		{
			builder.Append(EncodeByte(value));
		}
		string result = builder.ToString();
		BuilderPool.Release(builder);
		return result;
	}

	internal static bool AcceptAll2(int codePoint)
	{
		return true;
	}

	internal static bool IsNonPrintable2(int codePoint)
	{
		if (CharClassifier.IsControl(codePoint))
		{
			return true;
		}
		// Anything past 126 ('~'), such as non-ASCII, counts as non-printable.
		return codePoint > 126;
	}

	internal static bool IsUnsafe(int codePoint)
	{
		if (IsNonPrintable2(codePoint))
		{
			return true;
		}
		if (codePoint == 32)
		{
			return true;
		}
		if (codePoint == 34)
		{
			return true;
		}
		// 35 '#', 60 '<', 62 '>', 63 '?', 96 '`', 123 '{' and 125 '}' are also unsafe, along with
		// space (32) and '"' (34) above.
		switch (codePoint)
		{
		case 35:
		case 60:
		case 62:
		case 63:
		case 96:
		case 123:
		case 125:
			return true;
		default:
			return false;
		}
	}

	internal static bool IsReserved2(int codePoint)
	{
		if (IsUnsafe(codePoint))
		{
			return true;
		}
		if (codePoint == 47)
		{
			return true;
		}
		if (codePoint == 58)
		{
			return true;
		}
		// These add ';', '=', '@', '[', '\\', ']', '^' and '|' to '/' and ':', which are already
		// reserved.
		if (codePoint == 59 || codePoint == 61 || codePoint == 64 || codePoint == 91 || codePoint == 92 || codePoint == 93 || codePoint == 94 || codePoint == 124)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when the code point must be percent-encoded.
	/// </summary>
	internal delegate bool CharPredicate(int codePoint);
}
