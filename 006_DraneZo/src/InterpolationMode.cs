/// <summary>
/// Two interpolation modes, sRGB linear as 0 and scRGB linear as 1.
/// </summary>
internal enum InterpolationMode
{
    SRgbLinearInterpolation = 0,
    ScRgbLinearInterpolation = 1,
}
