/*
 * Enumerates four compression choices; None is zero, so it is the default value.
 */
#nullable disable
internal enum Compression2
{
  None,
  Rle,
  Lzw,
  Flate,
}
