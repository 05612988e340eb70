/// <summary>
/// Fixed sizes and symbol values of the DEFLATE format: codes of up to 15 bits, 19 code-length
/// symbols of at most 7 bits, 30 distance codes, and 256 + 1 + 29 = 286 literal/length symbols; 16,
/// 17 and 18 are the repeat symbols.
/// </summary>
internal static class DeflateConstants
{
    internal static readonly int MaxBits = 15;

    internal static readonly int CodeLengthAlphabetSize = 19;

    internal static readonly int DistanceCodeCount = 30;

    internal static readonly int LiteralByteCount = 256;

    internal static readonly int LengthCodeCount = 29;

    internal static readonly int LiteralLengthCodeCount = LiteralByteCount + 1 + LengthCodeCount;

    internal static readonly int MaxCodeLengthBits = 7;

    internal static readonly int RepeatPreviousCode = 16;

    internal static readonly int RepeatZeroShortCode = 17;

    internal static readonly int RepeatZeroLongCode = 18;
}
