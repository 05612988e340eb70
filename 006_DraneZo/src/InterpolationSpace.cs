/// <summary>
/// Two-member enum; SRgbLinearInterpolation is zero and therefore the default value.
/// </summary>
internal enum InterpolationSpace
{
	SRgbLinearInterpolation,
	ScRgbLinearInterpolation
}
