/*
 * Layout node contract: clone, emptiness test, and layout into RectangleF bounds with a context
 * and a flag.
 */
using System.Drawing;

internal interface ILayoutNode2
{
	ILayoutNode2 Clone();
	ade Layout(RectangleF bounds, LayoutContext context, bool flag);
	bool IsEmpty();
}
