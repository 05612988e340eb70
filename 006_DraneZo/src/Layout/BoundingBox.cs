/*
 * Read-only accessors over four floats inherited from LayoutElement, exposed as the left, top,
 * right and bottom edges of a box; nothing here checks their order, so each edge comes back
 * exactly as stored.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Layout
{
	internal class BoundingBox : LayoutElement
	{
		[System.Runtime.CompilerServices.SpecialName]
		internal float GetLeft()
		{
			return float_0;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal float GetTop()
		{
			return float_1;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal float GetRight()
		{
			return float_2;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal float GetBottom()
		{
			return float_3;
		}
	}
}
