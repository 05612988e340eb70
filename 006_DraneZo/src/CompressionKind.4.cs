/// <summary>
/// None is zero, so a default-initialised value means no compression.
/// </summary>
internal enum CompressionKind
{
None,
RunLength,
Lzw,
Flate
} // END enum
