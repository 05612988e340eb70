/*
 * Node in a chain reached through GetNext. Layout takes a RectangleF, a vue and a flag and returns
 * an spe, and IsComplete reports a bool.
 */
using System.Drawing;

interface ILayoutNode
{
	ILayoutNode GetNext();

	spe Layout(RectangleF p0, vue p1, bool p2);

	bool IsComplete();
}
