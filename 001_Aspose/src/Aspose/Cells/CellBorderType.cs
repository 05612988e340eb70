/*
 * Names border line styles with fixed integer codes 0 through 13, so reordering members never
 * changes any value.
 */
namespace Aspose.Cells
{
	public enum CellBorderType
	{
		DashDot = 9,
		DashDotDot = 11,
		Dashed = 3,
		Dotted = 4,
		Double = 6,
		Hair = 7,
		MediumDashDot = 10,
		MediumDashDotDot = 12,
		MediumDashed = 8,
		None = 0,
		Medium = 2,
		SlantedDashDot = 13,
		Thick = 5,
		Thin = 1
	}
}
