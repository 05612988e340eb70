/*
 * Holds four mutable integer sides, which TiffDevice copies into PageMargins when it builds save
 * options.
 */
namespace DraneZo.Devices
{
	public sealed class Margins
	{
		private int left;

		private int right;

		private int top;

		private int bottom;

		public int Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
			}
		}

		public int Right
		{
			get
			{
				return right;
			}
			set
			{
				right = value;
			}
		}

		public int Top
		{
			get
			{
				return top;
			}
			set
			{
				top = value;
			}
		}

		public int Bottom
		{
			get
			{
				return bottom;
			}
			set
			{
				bottom = value;
			}
		}

		/// <summary>
		/// Argument order is left, right, top, bottom, not the clockwise left, top, right, bottom.
		/// </summary>
		public Margins(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
	}
}
