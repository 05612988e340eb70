/*
 * Holds a point's position together with its width and height as a value type, so each assignment
 * copies all three.
 */
using System.Diagnostics;
using System.Drawing;
namespace Aspose.Cells;
internal struct DataPoint2
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal PointF Position;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal float Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal float Height;

	internal DataPoint2(PointF position, float width, float height)
	{
		Position = position;
		Width = width;
		Height = height;
	}
}
