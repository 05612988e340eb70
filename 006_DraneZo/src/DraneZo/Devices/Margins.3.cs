namespace DraneZo.Devices
{
	/// <summary>
	/// Represents Margins Of The Sheet Or Other Page Instance
	/// </summary>
	public sealed class Margins
	{
		// Fields
		private int left;
		private int right;
		private int top;
		private int bottom;

		// Methods
		/// <summary>
		/// Initializes A New Instance Of The Margins Class.
		/// </summary>
		/// <param name="left">Distance From Left Edge Of The Page.</param>
		/// <param name="right">Distance From Right Edge Of The Page.</param>
		/// <param name="top">Distance From Top Edge Of The Page.</param>
		/// <param name="bottom">Distance From Bottom Edge Of The Page.</param>
		public Margins(int left, int right, int top, int bottom)
		{
			// Values are stored as given with no range check. TiffDevice reads them each time it
			// builds writer options, so a change made before Process takes effect.
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		// Properties
		/// <summary>
		/// Gets Distance From Left Edge Of The Page.
		/// </summary>
		public int Left
		{
			get { return left; }
			set { left = value; }
		}

		/// <summary>
		/// Gets Distance From Right Edge Of The Page.
		/// </summary>
		public int Right
		{
			get { return right; }
			set { right = value; }
		}

		/// <summary>
		/// Gets Distance From Top Edge Of The Page.
		/// </summary>
		public int Top
		{
			get { return top; }
			set { top = value; }
		}

		/// <summary>
		/// Gets Distance From Bottom Edge Of The Page.
		/// </summary>
		public int Bottom
		{
			get { return bottom; }
			set { bottom = value; }
		}
	}
}
