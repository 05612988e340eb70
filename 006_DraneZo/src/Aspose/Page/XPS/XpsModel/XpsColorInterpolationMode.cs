/*
 * Color interpolation modes. SRgbLinearInterpolation is 0 and so the default.
 */
namespace Aspose.Page.XPS.XpsModel;

internal enum XpsColorInterpolationMode
{
	SRgbLinearInterpolation,
	ScRgbLinearInterpolation
}
