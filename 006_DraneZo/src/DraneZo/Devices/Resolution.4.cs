/*
 * Holds mutable X and Y values that the devices treat as pixels per 72 page units. The
 * single-value constructor sets both, so 150 gives X = Y = 150.
 */
namespace DraneZo.Devices
{
	public sealed class Resolution
	{
		private int resolutionX;

		private int resolutionY;

		public int X
		{
			get
			{
				return resolutionX;
			}
			set
			{
				resolutionX = value;
			}
		}

		public int Y
		{
			get
			{
				return resolutionY;
			}
			set
			{
				resolutionY = value;
			}
		}

		public Resolution(int value)
		{
			int x = value;
			int y = value;
			this.resolutionY = x;
			resolutionX = y;
		}

		public Resolution(int valueX, int valueY)
		{
			resolutionX = valueX;
			resolutionY = valueY;
		}
	}
}
