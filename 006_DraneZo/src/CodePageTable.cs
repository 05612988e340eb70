/*
 * Static lookup helpers: one maps an integer code to a code page with a caller-supplied fallback,
 * the other names a text encoding by matching leading bytes against a list of signatures, where
 * signatures[i] is paired with encodings[i].
 */
using System.Collections.Generic;
using System.Text;

internal static class CodePageTable
{
	private static readonly Dictionary<int, int> codePageMap;

	private static readonly byte[] preamble;

	private static readonly byte[] signature1;

	private static readonly byte[] signature2;

	private static readonly byte[] signature3;

	private static readonly byte[] signature4;

	private static readonly byte[] signature5;

	private static readonly byte[][] signatures;

	private static readonly Encoding[] encodings;

	/// <summary>
	/// Returns defaultValue when featureCode has no entry, so callers never see a missing-key
	/// exception.
	/// </summary>
	public static int MapCodePage(int featureCode, int defaultValue)
	{
		if (!codePageMap.TryGetValue(featureCode, out var featureValue))
		{
			return defaultValue;
		}
		return featureValue;
	}

	public static Encoding DetectEncoding(byte[] access, int startIndex, out int signatureLength)
	{
		Encoding encoding = null;
		signatureLength = 0;
		int i = 0;
		int num = signatures.Length;
		// The loop stops at the first match, so when two signatures share a prefix the earlier one
		// in signatures wins.
		while (i < num && encoding == null)
		{
			byte[] signature = signatures[i];
			int num2 = signature.Length;
			if (num2 <= startIndex)
			{
				bool ok = true;
				for (int j = 0; j < num2; j++)
				{
					if (signature[j] != access[j])
					{
						ok = false;
						break;
					}
				}
				if (ok)
				{
					encoding = encodings[i];
					signatureLength = num2;
				}
			}
			i++;
		}
		return encoding;
	}

	public static byte[] GetPreamble()
	{
		return preamble;
	}
}
