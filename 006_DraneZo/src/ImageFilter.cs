/// <summary>
/// Image compression choices: Auto, None, RLE, Flate, two LZW predictor variants and JPEG.
/// </summary>
enum ImageFilter
{
    Auto,
    None,
    Rle,
    Flate,
    LzwBaselinePredictor,
    LzwOptimizedPredictor,
    Jpeg
}
