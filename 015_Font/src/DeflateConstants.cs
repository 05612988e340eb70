/// <summary>
/// Holds Deflate constants.
/// </summary>
internal static class DeflateConstants
{
	internal static readonly int MaxCodeLength = 15;

	internal static readonly int CodeLengthCodes = 19;

	internal static readonly int DistanceCodes = 30;

	internal static readonly int EndOfBlockCode = 256;

	internal static readonly int LengthCodes = 29;

	/// <summary>
	/// 256 literals, the end-of-block code and 29 length codes make 286 in all.
	/// </summary>
	internal static readonly int LiteralCodes = DeflateConstants.EndOfBlockCode + 1 + DeflateConstants.LengthCodes;

	internal static readonly int CodeLengthBits = 7;

	/// <summary>
	/// Deflate code-length symbols: 16 repeats the previous length 3–6 times, 17 repeats zero 3–10
	/// times, 18 repeats zero 11–138 times.
	/// </summary>
	internal static readonly int RepeatPreviousCode = 16;

	internal static readonly int RepeatZeroShort = 17;

	internal static readonly int RepeatZeroLong = 18;
}
