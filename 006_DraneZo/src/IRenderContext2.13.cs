/*
 * Supplies bounds for a Script, a style per node, and a named Matrix2D transform.
 */
using System.Drawing;

internal interface IRenderContext2
{
	RectangleF GetBounds(Script size);

	IFlushable GetStyle(NodeRef p0);

	Matrix2D GetTransform(tqr source, IFlushable node, string name);
}
