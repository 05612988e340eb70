/// <summary>
/// Names the compression choices for encoded output; Auto is first, so it is the zero and default
/// value.
/// </summary>
internal enum CompressionKind
{
    Auto,
    None,
    Rle,
    Flate,
    LzwBaselinePredictor,
    LzwOptimizedPredictor,
    Jpeg,
    Ccitt3,
    Ccitt4
}
