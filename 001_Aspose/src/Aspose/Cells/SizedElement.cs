/*
 * Drawable container with a size in points, lock and visibility flags, and a limited set of
 * allowed child kinds. Visitors get a call before and after the base traversal of the element. The
 * text dump writes an opening line, the size, each child's own dump and a closing line.
 */
using System.Drawing;
using System.IO;

namespace Aspose.Cells
{
	internal sealed class SizedElement : ctj
	{
		private bool locked;

		private SizeF size;

		private bool visible;

		public SizedElement(SizeF size)
		{
			this.size = size;
		}

		/// <summary>
		/// Leaves the size at zero width and height with both flags false.
		/// </summary>
		public SizedElement()
		{
		}

		public SizedElement(float width, float height) : this(new SizeF(width, height))
		{
		}

		public SizeF GetSize()
		{
			return size;
		}

		public void SetSize(SizeF value)
		{
			size = value;
		}

		public float GetWidth()
		{
			return size.Width;
		}

		public float GetHeight()
		{
			return size.Height;
		}

		public int GetWidthPixels()
		{
			// Width is held in points and converted to whole pixels by rounding.
			return UnitConverter2.PointsToPixelsRounded((double)GetWidth());
		}

		public int GetHeightPixels()
		{
			return UnitConverter2.PointsToPixelsRounded((double)GetHeight());
		}

		public override void AcceptVisitor(ShapeVisitor visitor)
		{
			// The enter call comes before the base traversal and the leave call after it, so a
			// visitor sees children nested between them.
			visitor.psc(this);
			base.AcceptVisitor(visitor);
			visitor.psd(this);
		}

		/// <summary>
		/// Only the five listed child kinds are accepted; any other drawable is rejected.
		/// </summary>
		protected override bool IsSupportedChild(IDrawable2 child)
		{
			if (child is TextDecoration)
			{
				return true;
			}
			if (child is FilledShape)
			{
				return true;
			}
			if (child is DrawingElement)
			{
				return true;
			}
			if (child is RenderRequest)
			{
				return true;
			}
			if (child is TextElement)
			{
				return true;
			}
			return false;
		}

		internal bool IsLocked()
		{
			return locked;
		}

		internal void SetLocked(bool value)
		{
			locked = value;
		}

		public bool IsVisible()
		{
			return visible;
		}

		public void SetVisible(bool value)
		{
			visible = value;
		}

		public override void WriteText(TextWriter writer)
		{
			writer.WriteLine(StringTable.xjd(-301238623));
			writer.WriteLine(StringTable.xjd(-301238639) + GetSize().ToString() + StringTable.xjd(-301238656));
			foreach (object child in ahql())
			{
				((IDrawable2)child).WriteText(writer);
			}
			writer.WriteLine(StringTable.xjd(-301238538));
		}
	}
}
