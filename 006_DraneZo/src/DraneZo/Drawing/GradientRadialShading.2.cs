/*
 * Holds the settings of a radial gradient: two centre points with a radius each, the colour at the
 * start and at the end, and whether the fill extends past either circle. Only storage happens
 * here: unless they are set, the radii stay 0 and the extend flags false.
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

		public Point Start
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

		public Point End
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

		public GradientRadialShading()
		{
			startColor = Color.White;
			endColor = Color.Black;
		}

		/// <summary>
		/// These constructors assign the fields directly rather than through the properties; the
		/// effect is the same because the setters only store the value.
		/// </summary>
		public GradientRadialShading(Color startColor, Color endColor)
		{
			this.startColor = startColor;
			this.endColor = endColor;
		}
	}
}
