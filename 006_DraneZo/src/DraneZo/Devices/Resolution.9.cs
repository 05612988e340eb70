/*
 * Stores horizontal and vertical dots per inch. The one-value constructor sets both, and devices
 * use X for widths and Y for heights.
 */
namespace DraneZo.Devices
{
	public sealed class Resolution
	{
		private int x;

		private int y;

		public Resolution(int value)
		{
			y = x = value;
		}

		public Resolution(int valueX, int valueY)
		{
			x = valueX;
			y = valueY;
		}

		public int X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}

		public int Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}
	}
}
