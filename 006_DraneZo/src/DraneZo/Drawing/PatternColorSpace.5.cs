/*
 * Base class for the gradient shadings, holding a base colour, a bounds rectangle and an active
 * flag through internal get and set pairs; nothing here reads them, and they start at their type
 * defaults.
 */
namespace DraneZo.Drawing
{
	public abstract class PatternColorSpace
	{
		private Color baseColor;

		private System.Drawing.RectangleF bounds;

		private bool isActive;

		internal Color GetBaseColor()
		{
			return baseColor;
		}

		internal void SetBaseColor(Color value)
		{
			baseColor = value;
		}

		internal System.Drawing.RectangleF GetBounds()
		{
			return bounds;
		}

		internal void SetBounds(System.Drawing.RectangleF value)
		{
			bounds = value;
		}

		internal bool IsActive()
		{
			return isActive;
		}

		internal void SetActive(bool value)
		{
			isActive = value;
		}
	}
}
