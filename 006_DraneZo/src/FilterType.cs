/*
 * Enumerates nine filter choices with explicit values 0 to 8; the first seven names and values
 * match CompressionType3, and Ccitt3 and Ccitt4 are added after them.
 */
using DraneZo;

internal enum FilterType
{
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
    Ccitt3 = 7,
    Ccitt4 = 8
}
