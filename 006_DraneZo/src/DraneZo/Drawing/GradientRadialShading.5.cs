/*
 * Describes a radial gradient shading by two points, two radii, two end colors and two extend
 * flags. Apart from the colors chosen by the constructors, every value starts at its default until
 * a property or an internal setter assigns it.
 */
namespace DraneZo.Drawing
{
	public class GradientRadialShading : PatternColorSpace
	{
		private Point startPoint;

		private Point endPoint;

		private Color startingColor;

		private Color endingColor;

		/// <summary>
		/// Both radii start at 0 unless StartingRadius or EndingRadius is assigned.
		/// </summary>
		private double startRadius;

		private double endRadius;

		private bool extendStart;

		private bool extendEnd;

		public Point Start
		{
			get
			{
				return startPoint;
			}
			set
			{
				startPoint = value;
			}
		}

		public Point End
		{
			get
			{
				return endPoint;
			}
			set
			{
				endPoint = value;
			}
		}

		public double StartingRadius
		{
			get
			{
				return startRadius;
			}
			set
			{
				startRadius = value;
			}
		}

		public double EndingRadius
		{
			get
			{
				return endRadius;
			}
			set
			{
				endRadius = value;
			}
		}

		public Color StartColor
		{
			get
			{
				return startingColor;
			}
			set
			{
				startingColor = value;
			}
		}

		public Color EndColor
		{
			get
			{
				return endingColor;
			}
			set
			{
				endingColor = value;
			}
		}

		/// <summary>
		/// The constructors write the color fields directly. The setters do nothing more than store
		/// the value, so this has the same effect as using the properties.
		/// </summary>
		public GradientRadialShading()
		{
			startingColor = Color.White;
			endingColor = Color.Black;
		}

		public GradientRadialShading(Color startColor, Color endColor)
		{
			startingColor = startColor;
			endingColor = endColor;
		}

		/// <summary>
		/// The extend flags default to false and are exposed only through these internal methods.
		/// </summary>
		internal bool GetExtendStart()
		{
			return extendStart;
		}

		internal void SetExtendStart(bool value)
		{
			extendStart = value;
		}

		internal bool GetExtendEnd()
		{
			return extendEnd;
		}

		internal void SetExtendEnd(bool value)
		{
			extendEnd = value;
		}
	}
}
