/// <summary>
/// Two interpolation modes; SRgbLinearInterpolation is 0, so it is the default value.
/// </summary>
internal enum ColorInterpolationMode
{
    SRgbLinearInterpolation,

    ScRgbLinearInterpolation,
}
