/*
 * Three print sizes numbered 0 to 2; Full is the zero default.
 */
namespace Aspose.Cells
{
	public enum PrintSizeType
	{
		Full,
		Fit,
		Custom
	}
}
