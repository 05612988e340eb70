/*
 * Compression choices; Auto is 0, so a default value selects Auto rather than None.
 */
#nullable disable
internal enum ImageCompression
{
  Auto = 0,
  None = 1,
  Rle = 2,
  Flate = 3,
  LzwBaselinePredictor = 4,
  LzwOptimizedPredictor = 5,
  Jpeg = 6,
  Ccitt3 = 7,
  Ccitt4 = 8,
}
