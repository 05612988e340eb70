/// <summary>
/// Selects a compression kind from 0 to 6, with default value 0 being Auto.
/// </summary>
internal enum CompressionKind : int
{
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6
}
