/*
 * Shared static sizing values for legend keys and markers.
 */
namespace Aspose.Cells.Rendering
{
	internal class ChartConstantsChart2007
	{
		internal static int AutoLengendKeyLineLength = 28;

		internal static float SquareMarkerSizeRateInLegend = 0.5f;
	}
}
