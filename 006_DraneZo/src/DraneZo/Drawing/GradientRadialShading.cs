/*
 * Holds the settings of a radial gradient: a start and an end point, each with a radius, the
 * colours at each end, and whether the fill extends past either end. Both radii start at 0 until
 * set. The extend flags, reached only through internal get and set methods, default to false.
 */
namespace DraneZo.Drawing
{
	public class GradientRadialShading : PatternColorSpace
	{
		private Point start;

		private Point end;

		private Color startColor;

		private Color endColor;

		private double startingRadius;

		private double endingRadius;

		private bool extendStart;

		private bool extendEnd;

		/// <summary>
		/// The new modifier hides any inherited Start, so code holding this object as a
		/// PatternColorSpace sees the inherited member. End behaves the same way.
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

		public double StartingRadius
		{
			get
			{
				return startingRadius;
			}
			set
			{
				startingRadius = value;
			}
		}

		public double EndingRadius
		{
			get
			{
				return endingRadius;
			}
			set
			{
				endingRadius = value;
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

		public GradientRadialShading()
		{
			// The constructors assign the fields directly, and the parameterless one gives white
			// to black.
			startColor = Color.White;
			endColor = Color.Black;
		}

		public GradientRadialShading(Color startColor, Color endColor)
		{
			this.startColor = startColor;
			this.endColor = endColor;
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
