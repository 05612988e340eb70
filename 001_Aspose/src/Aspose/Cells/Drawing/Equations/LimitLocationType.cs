/*
 * Names two placements for limits, UndOvr and SubSup, numbered 0 and 1.
 */
namespace Aspose.Cells.Drawing.Equations
{
	public enum LimitLocationType
	{
		UndOvr,
		SubSup
	}
}
