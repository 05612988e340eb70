/*
 * Direction in which an arc is swept; Counterclockwise is zero and so the default.
 */
namespace Aspose.Cells.Ods.DataInfo
{
	internal enum SweepDirection
	{
		Counterclockwise,
		Clockwise
	}
}
