/*
 * Five shift directions numbered 0 to 4; None is 2, so the default is Down.
 */
namespace Aspose.Cells
{
	public enum ShiftType
	{
		Down,
		Left,
		None,
		Right,
		Up
	}
}
