/// <summary>
/// Chooses whether gradient colors are interpolated linearly in sRGB (0) or in scRGB (1).
/// </summary>
internal enum GradientInterpolation
{
    SRgbLinearInterpolation = 0,
    ScRgbLinearInterpolation = 1,
}
