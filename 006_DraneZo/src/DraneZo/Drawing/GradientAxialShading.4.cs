/*
 * Describes an axial gradient shading: a start and end point, the color at each end, and two
 * extend flags. The type only stores these values, and the flags are reachable only through
 * internal accessor methods.
 */
namespace DraneZo.Drawing
{
	public class GradientAxialShading : PatternColorSpace
	{
		private Point startPoint;

		private Point endPoint;

		private Color startingColor;

		private Color endingColor;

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
		/// With no arguments the gradient runs from white to black. The points keep their default
		/// values, and both extend flags start false.
		/// </summary>
		public GradientAxialShading()
		{
			StartColor = Color.White;
			EndColor = Color.Black;
		}

		public GradientAxialShading(Color startColor, Color endColor)
		{
			StartColor = startColor;
			EndColor = endColor;
		}

		/// <summary>
		/// Both extend flags have no public property, so code outside the assembly cannot read or
		/// change them.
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
