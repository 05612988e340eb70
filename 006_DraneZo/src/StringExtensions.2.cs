/*
 * String helpers that measure encoded size, convert to bytes, fill blank ids and force a file
 * extension. They also strip, remove or blank out characters.
 */
using System;
using System.Linq;
using System.Text;

internal static class StringExtensions
{
	internal static double GetUnicodeSize(this string text)
	{
		return text.GetEncodedSize(Encoding.Unicode);
	}

	internal static double GetEncodedSize(this string text, Encoding encoding)
	{
		// Encoding is checked before text, so when both are null the encoding error is thrown.
		if (encoding == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844311903));
		}
		if (text == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844311882));
		}
		if (string.IsNullOrEmpty(text))
		{
			return 0.0;
		}
		// The encoded byte count is converted by PdfUtilities.BytesToMegabytes. An empty string
		// returns 0 without encoding.
		return PdfUtilities.BytesToMegabytes(encoding.GetByteCount(text));
	}

	internal static byte[] ToUtf8Bytes(this string text)
	{
		return text.ToBytes(Encoding.UTF8);
	}

	internal static byte[] ToBytes(this string text, Encoding encoding)
	{
		if (encoding == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844311877));
		}
		if (text == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844311744));
		}
		return encoding.GetBytes(text);
	}

	internal static string OrNewGuid(this string text)
	{
		// Null, empty or whitespace-only text is replaced by a new GUID string on every call.
		if (string.IsNullOrWhiteSpace(text))
		{
			return Guid.NewGuid().ToString();
		}
		return text;
	}

	internal static string AppendText(this string text, string suffix)
	{
		// Null text concatenates as empty, so the result is just the suffix.
		return text + suffix;
	}

	internal static string EnsureFirstExtension(this string text)
	{
		// The check ignores case, so an existing suffix in any case is kept as is. Otherwise the
		// last extension is removed and the suffix appended.
		if (text.EndsWith(StringTable5.Lookup(-845114666), StringComparison.OrdinalIgnoreCase))
		{
			return text;
		}
		return text.StripExtension() + StringTable5.Lookup(-845114666);
	}

	internal static string EnsureSecondExtension(this string text)
	{
		if (text.EndsWith(StringTable5.Lookup(-845115977), StringComparison.OrdinalIgnoreCase))
		{
			return text;
		}
		return text.StripExtension() + StringTable5.Lookup(-845115977);
	}

	internal static string StripExtension(this string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		int num = text.LastIndexOf('.');
		// The test is greater than 0, so a leading dot is kept, as in ".cfg". "a.b.c" becomes
		// "a.b", and text with no dot is returned unchanged.
		if (num > 0)
		{
			return text.Substring(0, num);
		}
		return text;
	}

	public static string RemoveInvalidChars(this string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		// Each of the three looked-up strings is removed everywhere it occurs, one after another.
		return new StringBuilder(text).Replace(StringTable5.Lookup(-844702103), string.Empty).Replace(StringTable5.Lookup(-844753817), string.Empty).Replace(StringTable5.Lookup(-844753847), string.Empty)
			.ToString();
	}

	internal static string ReplaceInvalidCharsWithSpace(this string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		StringBuilder stringBuilder = new StringBuilder(text.Length);
		string source = text;
		foreach (char c in source)
		{
			// Characters that MathHelper.apcp rejects become spaces, so the output length always
			// equals the input length.
			if (MathHelper.apcp(c))
			{
				stringBuilder.Append(c);
			}
			else
			{
				stringBuilder.Append(' ');
			}
		}
		return stringBuilder.ToString();
	}
}
