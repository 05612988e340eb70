/*
 * A line spacing setting made of a size type and an integer value, which default to percentage and
 * 0.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed class LineSpacing
{
	internal LineSpaceSizeType sizeType;

	internal int spaceValue;

	internal LineSpacing()
	{
		sizeType = LineSpaceSizeType.Percentage;
	}

	internal void CopyFrom(LineSpacing other)
	{
		sizeType = other.sizeType;
		spaceValue = other.spaceValue;
	}
}
