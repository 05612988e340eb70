/*
 * Names four justification choices, numbered 0 to 3 from Center.
 */
namespace Aspose.Cells.Drawing.Equations
{
	public enum JustificationType
	{
		Center,
		CenterGroup,
		Left,
		Right
	}
}
