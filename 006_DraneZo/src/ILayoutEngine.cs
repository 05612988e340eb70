/*
 * Measures a PathDocument into an array of ResizableBox, optionally against a given SizeF.
 */
using System.Drawing;

internal interface ILayoutEngine
{
	ResizableBox[] Measure(PathDocument p0);

	ResizableBox[] Measure(PathDocument p0, SizeF p1);
}
