/*
 * Fixed defaults: a 1024 by 1024 rectangle at the origin, and a size whose height is -1024.
 */
using System.Drawing;
namespace Aspose.Cells
{
internal sealed class DefaultSizes
	{
		private DefaultSizes()
		{
		}

		public static RectangleF GetDefaultBounds()
		{
			return new RectangleF(0f, 0f, 1024f, 1024f);
		}

		public static SizeF GetDefaultSize()
		{
			return new SizeF(1024f, -1024f);
		}
	}
}
