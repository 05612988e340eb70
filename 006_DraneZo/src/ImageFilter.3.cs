/// <summary>
/// Image compression choices from automatic and none through RLE, Flate, two LZW predictor
/// variants, JPEG and CCITT, valued 0 to 8.
/// </summary>
internal enum ImageFilter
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
