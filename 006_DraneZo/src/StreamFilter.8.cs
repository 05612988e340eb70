/// <summary>
/// Filter choices numbered 0 to 6, with Auto first so that it is the default value.
/// </summary>
internal enum StreamFilter
{
    Auto,
    None,
    Rle,
    Flate,
    LzwBaselinePredictor,
    LzwOptimizedPredictor,
    Jpeg
}
