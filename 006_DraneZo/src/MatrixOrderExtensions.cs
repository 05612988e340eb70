/*
 * Maps MatrixOrder3 values to GDI+ matrix order: Scale appends and every other value prepends.
 */
using System.Drawing.Drawing2D;


internal static class MatrixOrderExtensions
{
	internal static MatrixOrder ToMatrixOrder(this MatrixOrder3 action)
	{
		MatrixOrder order;
		if(action == MatrixOrder3.Scale)
		{
			order = MatrixOrder.Append;
		}
		else
		{
			order = MatrixOrder.Prepend;
		}
		return order;
	}
}
