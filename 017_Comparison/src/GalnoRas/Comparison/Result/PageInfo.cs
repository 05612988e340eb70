namespace GalnoRas.Comparison.Result
{
	/// <summary>
	/// This class represents page information.
	/// </summary>
	public class PageInfo
	{
		/// <summary>
		/// Integer sizes, unlike the double-valued DraneZo.PageInfo read by ComparisonPageStyle.
		/// </summary>
		private int width;

		private int height;
		private int pageNumber;

		/// <summary>
		/// Initializes a new instance of the <see cref="PageInfo"/> class.
		/// </summary>
		/// <param name="pageNumber">The page number.</param>
		/// <param name="width">The page width.</param>
		/// <param name="height">The page height.</param>
		public PageInfo(int pageNumber, int width, int height)
		{
			// Arguments are page number, width, height in that order; none is range-checked, so
			// zero or negative values are stored.
			this.PageNumber = pageNumber;
			this.Width = width;
			this.Height = height;
		}

		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>The width.</value>
		public int Width
		{
			get { return this.width; }
			set { this.width = value; }
		}

		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>The height.</value>
		public int Height
		{
			get { return this.height; }
			set { this.height = value; }
		}

		/// <summary>
		/// Gets or sets the page number.
		/// </summary>
		/// <value>The page number.</value>
		public int PageNumber
		{
			get { return this.pageNumber; }
			set { this.pageNumber = value; }
		}
	}
}
