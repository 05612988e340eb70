/// <summary>
/// Compression choices numbered 0 to 6, where Auto is zero and so the default value.
/// </summary>
internal enum CompressionFilter
{
  Auto = 0,
  None = 1,
  Rle = 2,
  Flate = 3,
  LzwBaselinePredictor = 4,
  LzwOptimizedPredictor = 5,
  Jpeg = 6,
}
