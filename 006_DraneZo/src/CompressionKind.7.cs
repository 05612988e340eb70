/// <summary>
/// Numbers nine compression choices, from 0 (Auto) through 8 (Ccitt4).
/// </summary>
internal enum CompressionKind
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
