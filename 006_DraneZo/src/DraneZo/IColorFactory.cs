/*
 * Creates a named brush handle from a string and a System.Drawing Color.
 */
using System.Drawing;

namespace DraneZo
{
	internal interface IColorFactory
	{
		IBrushHandle CreateBrush(string p0, Color p1);
	}
}
