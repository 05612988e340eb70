/// <summary>
/// Selects whether colors blend linearly in sRGB or in scRGB space.
/// </summary>
internal enum ColorInterpolationMode : int {
    SRgbLinearInterpolation = 0,
    ScRgbLinearInterpolation = 1,
}
