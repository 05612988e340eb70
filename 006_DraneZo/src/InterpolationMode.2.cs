/// <summary>
/// Chooses colour interpolation in linear sRGB or linear scRGB space.
/// </summary>
internal enum InterpolationMode
{
    SRgbLinearInterpolation = 0,
    ScRgbLinearInterpolation = 1,
}
