/*
 * Enumerates seven compression choices, Auto through Jpeg, with explicit values 0 to 6.
 */
using DraneZo;

internal enum CompressionType3
{
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6
}
