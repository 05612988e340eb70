/*
 * Plain mutable gradient settings; the style starts as Unknown and the repeat count starts at 1.
 */
using Aspose.Cells.Drawing;

internal sealed class GradientFillSettings
{
	internal GradientColorType GradientColor;

	internal GradientStyleType GradientStyle = GradientStyleType.Unknown;

	internal double Angle;

	internal int Repeat = 1;
}
