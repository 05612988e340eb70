internal enum ImageFilter
{
    /// <summary>
    /// Automatically select the best used filter.
    /// </summary>
    Auto,
    /// <summary>
    /// None, no filter, is 1; Auto is 0 and therefore the default.
    /// </summary>
    None,
    Rle,
    Flate,
    LzwBaselinePredictor,
    LzwOptimizedPredictor,
    Jpeg,
    Ccitt3,
    Ccitt4
}
