/*
 * Lists the compression filter choices; members have no explicit values, so Auto is 0.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;

internal enum CompressionFilter
{
    Auto,
    None,
    Rle,
    Flate,
    LzwBaselinePredictor,
    LzwOptimizedPredictor,
    Jpeg
}
