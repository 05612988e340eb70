/// <summary>
/// Lists the compression filters a caller can choose from, and Auto is zero, so an unset value
/// defaults to it.
/// </summary>
internal enum CompressionFilter
{
    Auto = 0,
    None = 1,
    RunLength = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
}
