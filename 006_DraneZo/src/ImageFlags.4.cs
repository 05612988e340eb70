using System;

/// <summary>
/// Combinable ulong bit flags for transparency, matte, negative media and black-and-white media.
/// </summary>
[Flags]
internal enum ImageFlags : ulong
{
    Transparency = 1,
    Matte = 2,
    MediaNegative = 4,
    MediaBlackAndWhite = 8
}
