/*
 * Contract for an object that duplicates itself, lays itself out within RectangleF bounds given an
 * Expression and a measure-only flag, and reports whether it is empty.
 */
using System.Drawing;

internal interface IDuplicable2
{
	IDuplicable2 Duplicate();

	ILayoutResult Layout(RectangleF bounds, Expression expression, bool measureOnly);

	bool IsEmpty();
}
