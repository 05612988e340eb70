/*
 * Holds four mutable integer margins with no range checks. TiffDevice copies them into
 * EncoderMargins each time it builds encoder options, so edits made between calls take effect on
 * the next Process call.
 */
namespace DraneZo.Devices
{
	public sealed class Margins
	{
		private int leftMargin;

		private int rightMargin;

		private int topMargin;

		private int bottomMargin;

		public Margins(int left, int right, int top, int bottom)
		{
			leftMargin = left;
			rightMargin = right;
			topMargin = top;
			bottomMargin = bottom;
		}

		public int Left
		{
			get
			{
				return leftMargin;
			}
			set
			{
				leftMargin = value;
			}
		}

		public int Right
		{
			get
			{
				return rightMargin;
			}
			set
			{
				rightMargin = value;
			}
		}

		public int Top
		{
			get
			{
				return topMargin;
			}
			set
			{
				topMargin = value;
			}
		}

		public int Bottom
		{
			get
			{
				return bottomMargin;
			}
			set
			{
				bottomMargin = value;
			}
		}
	}
}
