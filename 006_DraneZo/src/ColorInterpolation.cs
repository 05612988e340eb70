/// <summary>
/// Two linear color interpolation modes, sRGB or scRGB, with SRgbLinearInterpolation as the default
/// zero.
/// </summary>
enum ColorInterpolation
{
    SRgbLinearInterpolation,
    ScRgbLinearInterpolation
}
