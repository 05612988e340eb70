/*
 * Holds the settings of an axial gradient: the start and end points, the colour at each end, and
 * whether the fill extends past either end. The class only stores these values; the extend flags
 * are internal and start as false, and the parameterless constructor sets up a white-to-black
 * gradient.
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
	}
}
