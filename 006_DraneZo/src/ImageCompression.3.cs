/// <summary>
/// Image compression options; Auto is zero, so it is the default value.
/// </summary>
internal enum ImageCompression
{
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
}
