/// <summary>
/// Holds ten static readonly integer values. TotalLength is derived as ByteRange + 1 +
/// TrailerLength, that is 256 + 1 + 29 = 286.
/// </summary>
internal static class SizeLimits
{
    internal static readonly int KeyLengthA = 15; internal static readonly int KeyLengthB = 19;
    internal static readonly int KeyLengthC = 30; internal static readonly int ByteRange = 256;
    internal static readonly int TrailerLength = 29; internal static readonly int TotalLength = ByteRange + 1 + TrailerLength;
    internal static readonly int FlagSeven = 7;
    internal static readonly int TagSixteen = 16; internal static readonly int TagSeventeen = 17;
    internal static readonly int TagEighteen = 18;
}
