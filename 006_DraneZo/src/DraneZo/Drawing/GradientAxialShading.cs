/*
 * Holds the settings of an axial gradient: start and end points, the colours at each end, and
 * whether the fill extends past either end. The extend flags are reached only through internal get
 * and set methods and default to false.
 */
namespace DraneZo.Drawing
{
	public class GradientAxialShading : PatternColorSpace
	{
		private Point start;

		private Point end;

		private Color startColor;

		private Color endColor;

		private bool extendStart;

		private bool extendEnd;

		/// <summary>
		/// The new modifier hides any inherited member named Start. Code holding this object as a
		/// PatternColorSpace reads the inherited member, not this field. End works the same way.
		/// </summary>
		public new Point Start
		{
			get
			{
				return start;
			}
			set
			{
				start = value;
			}
		}

		public new Point End
		{
			get
			{
				return end;
			}
			set
			{
				end = value;
			}
		}

		public Color StartColor
		{
			get
			{
				return startColor;
			}
			set
			{
				startColor = value;
			}
		}

		public Color EndColor
		{
			get
			{
				return endColor;
			}
			set
			{
				endColor = value;
			}
		}

		public GradientAxialShading()
		{
			// With no arguments the gradient runs from white to black.
			StartColor = Color.White;
			EndColor = Color.Black;
		}

		public GradientAxialShading(Color startColor, Color endColor)
		{
			StartColor = startColor;
			EndColor = endColor;
		}

		internal bool IsExtendStart()
		{
			return extendStart;
		}

		internal void SetExtendStart(bool value)
		{
			extendStart = value;
		}

		internal bool IsExtendEnd()
		{
			return extendEnd;
		}

		internal void SetExtendEnd(bool value)
		{
			extendEnd = value;
		}
	}
}
