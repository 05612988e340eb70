/// <summary>
/// Sizes for a DEFLATE-style Huffman coder: code lengths of at most 15 bits, 19 code-length codes,
/// 30 distance codes, and 286 literal/length codes (256 literals, one end code, 29 lengths).
/// </summary>
internal static class CompressionConstants
{
	internal static readonly int MaxBits = 15;

	internal static readonly int BitLengthCodeCount = 19;

	internal static readonly int DistanceCodeCount = 30;

	internal static readonly int ByteLiteralCount = 256;

	internal static readonly int LengthCodeCount = 29;

	internal static readonly int LiteralLengthCodeCount = ByteLiteralCount + 1 + LengthCodeCount;

	internal static readonly int BitLengthCodeBits = 7;

	internal static readonly int RepeatPreviousCode = 16;

	internal static readonly int RepeatZeroShortCode = 17;

	internal static readonly int RepeatZeroLongCode = 18;
}
