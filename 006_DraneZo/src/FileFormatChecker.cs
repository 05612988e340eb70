/*
 * Rejects input either by file extension or by a text signature found in a stream's opening bytes,
 * with both literals looked up in the string table. A null path or null stream is always allowed.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

internal static class FileFormatChecker
{
	private static readonly Regex signaturePattern;

	static FileFormatChecker()
	{
		// The looked-up signature is escaped, so it is matched as literal text rather than as a
		// pattern.
		signaturePattern = global::DraneZo.Text.RegexManager.CreateRegex(Regex.Escape(StringTable5.Lookup(-844302458)), RegexOptions.Compiled);
	}

	internal static bool IsPathAllowed(string path)
	{
		if (path == null)
		{
			return true;
		}
		return !Path.GetExtension(path).Equals(StringTable5.Lookup(-844304320), StringComparison.OrdinalIgnoreCase);
	}

	internal static bool IsStreamAllowed(Stream stream)
	{
		if (stream == null)
		{
			return true;
		}
		return !MatchesHeader(stream, signaturePattern, 1000, true);
	}

	private static bool MatchesHeader(Stream stream, Regex pattern, int maxBytes, bool stripPattern)
	{
		// Reads at most 1000 bytes, so a 300-byte stream gives a 300-byte buffer.
		int count = (int)Math.Min((long)maxBytes, stream.Length);
		byte[] buffer = new byte[count];
		stream.Read(buffer, 0, count);
		string text = Encoding.UTF8.GetString(buffer);
		if (stripPattern)
		{
			text = global::DraneZo.Text.RegexManager.ReplacePattern(text, StringTable5.Lookup(-844701978), string.Empty, RegexOptions.Compiled);
		}
		// The stream is rewound to position 0 so the caller can read it from the start after the
		// check, which needs a seekable stream.
		stream.Position = 0L;
		return pattern.IsMatch(text);
	}
}
