/*
 * Base for shadings, holding a color and a bounds rectangle. It also keeps a separate flag that
 * SetBounds does not change, so callers must set that flag themselves.
 */
using System.Drawing;

namespace DraneZo.Drawing
{
	public abstract class PatternColorSpace
	{
		private Color color;

		private RectangleF bounds;

		private bool hasBounds;

		internal Color GetColor()
		{
			return color;
		}

		internal void SetColor(Color value)
		{
			color = value;
		}

		internal RectangleF GetBounds()
		{
			return bounds;
		}

		internal void SetBounds(RectangleF value)
		{
			bounds = value;
		}

		internal bool GetHasBounds()
		{
			return hasBounds;
		}

		internal void SetHasBounds(bool value)
		{
			hasBounds = value;
		}
	}
}
