/*
 * Holds where one formatting run sits inside a rendered line: its offsets, width, height and
 * baseline. The shorter constructors leave the vertical fields and height at zero.
 */
using Aspose.Cells.OpenXML;


namespace Aspose.Cells.PdfFD;

internal class SegInLine
{
	internal DataFormatRun dfr;

	internal float xOffset;

	internal float yOffset;

	internal float width;

	internal float height;

	internal float baseline;

	internal SegInLine(DataFormatRun d, float x, float y, float width, float height, float baseline)
	{
		dfr = d;
		xOffset = x;
		yOffset = y;
		this.baseline = baseline;
		this.width = width;
		this.height = height;
	}

	internal SegInLine(DataFormatRun d, float x, float w)
	{
		dfr = d;
		xOffset = x;
		width = w;
	}

	internal SegInLine(DataFormatRun d)
	{
		dfr = d;
		xOffset = 0f;
		width = 0f;
	}
}
