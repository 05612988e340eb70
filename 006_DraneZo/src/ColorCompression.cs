/// <summary>
/// Auto is 0, the default of the enum, so an unset field means Auto.
/// </summary>
internal enum ColorCompression{
Auto=0,
None=1,
// Simple RLE
Rle=2,
// Zlib compression
Flate=3,
// Lzw Baseline Predictor version
LzwBaselinePredictor=4,
// Lzw Optimized Predictor version
LzwOptimizedPredictor=5,
// Jpeg compression
Jpeg=6}
