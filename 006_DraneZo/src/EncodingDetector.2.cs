using System.Collections.Generic;
using System.Text;

internal static class EncodingDetector
{
	private static readonly Dictionary<int, int> knownLanguages;
	private static readonly byte[] BYTES_ENCODING_DE;
	private static readonly byte[] BYTES_ENCODING_EN_GR;
	private static readonly byte[] BYTES_ENCODING_EN;
	private static readonly byte[] BYTES_ENCODING_ES;
	private static readonly byte[] BYTES_ENCODING_IT;
	private static readonly byte[] BYTES_ENCODING_PL;
	/// <summary>
	/// ENCODINGS and CHARSETS are matched by index.
	/// </summary>
	private static readonly byte[][] ENCODINGS;
	private static readonly Encoding[] CHARSETS;
	public static int TryLookup(int script, int defaultCode)
	{
		int code;
		if (knownLanguages.TryGetValue(script,out code))
		{
		return code;
		}
		return defaultCode;
	}
	/// <summary>
	/// The first matching mark wins, so a mark must come before any shorter mark it starts with. No
	/// match gives null with skipBytes 0.
	/// </summary>
	public static Encoding DetectEncoding(byte[] bytes, int length, out int skipBytes)
	{
		int i, j;
		Encoding result = null;
		skipBytes = 0;
		for (i = 0; (i<ENCODINGS.Length) && (result == null); i++)
		{
		byte[] encoding = ENCODINGS[i];
		int encodingLength = encoding.Length;
		if (encodingLength <= length) 
		{
		bool equal = true;
		for (j = 0; j < encodingLength; j++)
		{
		if (encoding[j] != bytes[j])
		{
		equal = false;
		break;
		}
		}
		if (equal) 
		{
		result = CHARSETS[i];
		skipBytes = encodingLength;
		}
		}
		}
		return result;
	}
	/// <summary>
	/// Returns the shared array, so callers must not change it.
	/// </summary>
	public static byte[] GetPreamble()
	{
		return EncodingDetector.BYTES_ENCODING_DE;
	}
}
