/// <summary>
/// Chooses linear interpolation in sRGB or scRGB; sRGB is zero and so the default.
/// </summary>
internal enum GradientInterpolation
{
    SRgbLinearInterpolation = 0,
    ScRgbLinearInterpolation = 1,
}
