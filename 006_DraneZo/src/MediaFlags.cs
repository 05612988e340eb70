/// <summary>
/// Combinable ulong bit flags for transparency, matte, negative and black-and-white media.
/// </summary>
[System.Flags]
internal enum MediaFlags : ulong
{
    Transparency = 1ul,
    Matte = 2ul,
    MediaNegative = 4ul,
    MediaBlackAndWhite = 8ul,
}
