/*
 * A GDI+ path paired with flags saying whether to stroke it and whether to fill it.
 */
namespace Aspose.Cells.Rendering
{
	internal class GraphicsPathData
	{
		internal System.Drawing.Drawing2D.GraphicsPath path;

		internal bool showStroke = false;

		internal bool showFill = false;
	}
}
