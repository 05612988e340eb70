/*
 * Names two shape choices for equation delimiters: Centered and Match.
 */
namespace Aspose.Cells.Drawing.Equations
{
	public enum DelimiterShapeType
	{
		Centered,
		Match
	}
}
