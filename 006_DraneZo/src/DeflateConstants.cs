/// <summary>
/// Deflate code limits. The literal/length alphabet is 256 literals, one end-of-block code and 29
/// lengths, which is 286.
/// </summary>
internal static class DeflateConstants {
	internal static readonly int MaxCodeBits = 15;
	internal static readonly int CodeLengthCodes = 19;
	internal static readonly int DistanceCodes = 30;
	internal static readonly int EndOfBlock = 256;
	internal static readonly int LengthCodes = 29;
	internal static readonly int LiteralLengthCodes = EndOfBlock + 1 + LengthCodes;
	internal static readonly int MaxCodeLengthBits = 7;
	/// <summary>
	/// Codes 16, 17 and 18 in the code-length alphabet repeat the previous length or a run of
	/// zeros.
	/// </summary>
	internal static readonly int RepeatPrevious = 16;
	internal static readonly int RepeatZeroShort = 17;
	internal static readonly int RepeatZeroLong = 18;
}
