/// <summary>
/// Stream encoding choices: Auto, None, RLE, Flate, two LZW predictor variants and JPEG.
/// </summary>
internal enum StreamFilter2
{
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
}
