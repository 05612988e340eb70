/*
 * Holds a text and a PointF location. Accept with a ShapeVisitor passes this object to the
 * visitor's psc method, while Accept with a TextWriter writes nothing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Aspose.Cells
{
	internal sealed class TextAtPoint : IDrawable2
	{
		private PointF location;

		private string text;

		public TextAtPoint(PointF c, string e)
		{
			location = c;
			text = e;
		}

		public override void Accept(ShapeVisitor c)
		{
			c.psc(this);
		}

		public PointF GetLocation()
		{
			return location;
		}

		public string GetText()
		{
			return text;
		}

		public override void Accept(TextWriter c)
		{
		}
	}
}
