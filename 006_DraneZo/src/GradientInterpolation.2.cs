/// <summary>
/// Picks linear colour interpolation in either sRGB or scRGB space, with sRGB as the default 0.
/// </summary>
internal enum GradientInterpolation
{
	SRgbLinearInterpolation,
	ScRgbLinearInterpolation
}
