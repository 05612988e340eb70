/*
 * Detects a text encoding from a byte-order preamble and maps integer codes through a lookup
 * table. DetectEncoding compares each entry of preambles with the start of the data and returns
 * the Encoding at the same index in encodings, reporting the matched preamble's length. MapCode
 * returns the caller's default for codes that are not in the map.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
internal static class EncodingDetector
{
	private static readonly IDictionary<int, int> codeMap;

	private static readonly byte[] defaultPreamble;

	private static readonly byte[] preamble1;

	private static readonly byte[] preamble2;

	private static readonly byte[] preamble3;

	private static readonly byte[] preamble4;

	private static readonly byte[] preamble5;

	private static readonly byte[][] preambles;

	private static readonly Encoding[] encodings;

	public static int MapCode(int code, int defaultCode)
	{
		if (!codeMap.ContainsKey(code))
		{
			return defaultCode;
		}
		return codeMap[code];
	}

	public static Encoding DetectEncoding(byte[] data, int length, out int preambleLength)
	{
		Encoding result = null;
		preambleLength = 0;
		// Arrays of two bytes or fewer return null without any preamble being compared.
		if (data.Length <= 2)
		{
			return null;
		}
		// The loop stops at the first match. A longer preamble that begins with a shorter one must
		// therefore come earlier in the array to be found.
		for (int i = 0; i < preambles.Length && result == null; i++)
		{
			byte[] preamble = preambles[i];
			int count = preamble.Length;
			// Preambles longer than the valid length are skipped, so no comparison goes beyond
			// length.
			if (count > length)
			{
				continue;
			}
			bool matches = true;
			for (int j = 0; j < count; j++)
			{
				if (preamble[j] != data[j])
				{
					matches = false;
					break;
				}
			}
			if (matches)
			{
				result = encodings[i];
				preambleLength = count;
			}
		}
		return result;
	}

	public static byte[] GetDefaultPreamble()
	{
		return defaultPreamble;
	}
}
