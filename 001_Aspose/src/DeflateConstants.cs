/*
 * Holds fixed numbers for a deflate-style coder: the size of each code alphabet, the end-of-block
 * literal and the code-length repeat symbols. It also holds a UTC Unix epoch and a default text
 * encoding, all set once when the type is first used.
 */
using System;
using System.Text;

internal static class DeflateConstants
{
    internal static readonly int MaxDistanceBits = 15;
    internal static readonly int BitLengthCodeCount = 19;
    internal static readonly int DistanceCodeCount = 30;
    internal static readonly int LiteralEndBlock = 256;
    internal static readonly int LengthCodeCount = 29;
    internal static readonly int LiteralCodeCount;
    internal static readonly int MaxBitLengthBits;
    internal static readonly int RepeatPrevious;
    internal static readonly int RepeatZeroShort;
    internal static readonly int RepeatZeroLong;
    internal static readonly DateTime UnixEpoch;
    internal static readonly Encoding DefaultEncoding;
    static DeflateConstants()
    {
        // Field initializers run before this body, so this is 256 + 1 + 29 = 286.
        LiteralCodeCount = LiteralEndBlock + 1 + LengthCodeCount;
        MaxBitLengthBits = 7;
        RepeatPrevious = 16;
        RepeatZeroShort = 17;
        RepeatZeroLong = 18;
        UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Encoding.GetEncoding throws if the named encoding is not available, and a throw here
        // fails the whole type initializer.
        DefaultEncoding = Encoding.GetEncoding(StringTable.xjd(-301938642));
    }
}
