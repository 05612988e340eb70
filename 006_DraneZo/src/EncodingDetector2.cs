/*
 * Matches the start of a byte buffer against a table of encoding preambles to pick an encoding,
 * and maps integer keys through a static table with a fallback value.
 */
using System.Collections.Generic;
using System.Text;

internal static class EncodingDetector2
{
	public static int MapOrDefault(int key, int defaultValue)
	{
		int result;
		if (!EncodingDetector2.indexMap.TryGetValue(key, out result))
		{
			return defaultValue;
		}
		return result;
	}

	/// <summary>
	/// Preambles are tried in order and the first full match wins, with its length returned.
	/// Preambles longer than length are skipped, and no match gives null and 0.
	/// </summary>
	public static Encoding DetectEncoding(byte[] data, int length, out int preambleLength)
	{
		Encoding encoding = null;
		preambleLength = 0;
		for (int i = 0; i < EncodingDetector2.preambles.Length; i++)
		{
			if (encoding != null)
			{
				break;
			}
			byte[] preamble = EncodingDetector2.preambles[i];
			int size = preamble.Length;
			if (size <= length)
			{
				bool matches = true;
				for (int j = 0; j < size; j++)
				{
					if (preamble[j] != data[j])
					{
						matches = false;
						break;
					}
				}
				if (matches)
				{
					encoding = EncodingDetector2.encodings[i];
					preambleLength = size;
				}
			}
		}
		return encoding;
	}

	/// <summary>
	/// Returns the shared array itself, so writes to it change it for every caller.
	/// </summary>
	public static byte[] GetPreamble()
	{
		return EncodingDetector2.firstPreamble;
	}

	private static readonly Dictionary<int, int> indexMap;

	private static readonly byte[] firstPreamble;

	private static readonly byte[] secondPreamble;

	private static readonly byte[] thirdPreamble;

	private static readonly byte[] fourthPreamble;

	private static readonly byte[] fifthPreamble;

	private static readonly byte[] sixthPreamble;

	private static readonly byte[][] preambles;

	private static readonly Encoding[] encodings;
}
