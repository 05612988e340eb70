/*
 * Static helpers that convert between bytes and text and search one byte array inside another;
 * ContainsSequence and ContainsPattern both rely on MatchesAt.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class ByteMatcher
{
	public static string DecodeAsciiText(byte[] pattern)
	{
	    var asciiEncoder = Encoding.ASCII;

		var pat = asciiEncoder.GetString(pattern).Replace(StringDecoder.GetString(1905184843), StringDecoder.GetString(1905184851));
		pat = Regex.Replace(pat, StringDecoder.GetString(1905184856), StringDecoder.GetString(1905194657));
		pat = Regex.Replace(pat, StringDecoder.GetString(1905184877), StringDecoder.GetString(1905194657));

	    return pat;
	}
	
	public static string ToLatin1String(byte[] pattern)
	{
		// Each byte becomes the char with the same code, so every char is in 0-255 and
		// ToLatin1Bytes gives the bytes back.
		char[] res = new char[pattern.Length];
		for (int i = 0; i < pattern.Length; i++)
		{
			res[i] = (char)pattern[i];
		}
		
		return new string(res);
	}
	
	public static byte[] ToLatin1Bytes(string str)
	{
		byte[] res = new byte[str.Length];
		for (int i = 0; i < str.Length; i++)
		{
			// The cast keeps only the low 8 bits, so a char above 255 such as U+0141 becomes 0x41.
			res[i] = (byte)str[i];
		}
		
		return res;
	}
	
	public static bool ContainsSequence(byte[] array1, byte[] array2)
	{
		// With equal lengths only position 0 passes MatchesAt's bounds check, so this amounts to
		// an equality test; two empty arrays give false because the loop never runs.
		if (array1.Length != array2.Length)
			return false;
		
		for (int i = 0; i < array1.Length; i++)
		{
			if (MatchesAt(array1, i, array2))
				return true;
		}
		
		return false;
	}
	
	// Partial match test
	
	public static bool ContainsPattern(byte[] array1, byte[] array2)
	{
		// An empty array2 matches at 0 whenever array1 is non-empty; an empty array1 always gives
		// false.
		for (int i = 0; i < array1.Length; i++)
		{
			if (MatchesAt(array1, i, array2))
				return true;
		}
		
		return false;
	}
	
	// Exact match test
	
	public static bool MatchesAt(byte[] array1, int position, byte[] array2)
	{
		if (position + array2.Length > array1.Length)
			return false;
		
		for (int i = position; i < position + array2.Length; i++)
		{
			if (array1[i] != array2[i - position])
				return false;
		}
		
		return true;
	}
}
