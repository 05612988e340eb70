/// <summary>
/// Horizontal and vertical scale factors, each as a single-precision float.
/// </summary>
internal interface IScaleFactors
{
	float GetHorizontalScale();
	float GetVerticalScale();
}
