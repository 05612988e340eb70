/*
 * Base for one piece of a header/footer line: its size, its baseline height, and drawing at a
 * baseline origin.
 */
using System.Drawing;

using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.PdfFD
{
    internal abstract class HFSection{
		internal float Height = 0.0f;
		internal float Width = 0.0f;
		internal float BaselineHeight = 0.0f;
		[JavaThrows(true)]
		public abstract void Render(GarmenixCanvas page, PointF origin);
	}
}
