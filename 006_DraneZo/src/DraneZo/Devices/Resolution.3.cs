using DrawingSystem = System.Drawing;

namespace DraneZo.Devices
{
	/// <summary>
	/// It Is A Resolution Settings
	/// </summary>
	public sealed class Resolution
	{
		// Fields
		private int x;
		private int y;

		// Methods
		/// <summary>
		/// Initializes A New Instance Of The Resolution Class.
		/// </summary>
		/// <param name="value">Sets Resolution In Pixels Per Inch (ppi)</param>
		public Resolution(int value)
		{
			// One value sets both axes, so new Resolution(150) matches new Resolution(150, 150).
			y = value;
			x = value;
		}

		/// <summary>
		/// Initializes A New Instance Of The Resolution Class.
		/// </summary>
		/// <param name="valueX">Sets Horizontal Resolution In Pixels Per Inch (ppi)</param>
		/// <param name="valueY">Sets Vertical Resolution In Pixels Per Inch (ppi)</param>
		public Resolution(int valueX, int valueY)
		{
			x = valueX;
			y = valueY;
		}

		// Properties
		/// <summary>
		/// Gets Horizontal Resolution In Pixels Per Inch (ppi)
		/// </summary>
		public int X
		{
			get { return x; }
			// The setters change the instance in place. Devices hold it by reference, so one
			// Resolution shared by several devices changes all of them.
			set { x = value; }
		}

		/// <summary>
		/// Gets Vertical Resolution In Pixels Per Inch (ppi)
		/// </summary>
		public int Y
		{
			get { return y; }
			set { y = value; }
		}
	}
}
