using Rectangle = DraneZo.Rectangle;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores basic settings for creating form field
	/// </summary>
	public abstract class FormFieldCreateOptions : FormFieldOptions
	{
		private int _pageNum;
		private Rectangle _rect;

		/// <summary>
		///     Initializes a new instance of the <see cref="FormFieldCreateOptions" /> class.
		/// </summary>
		/// <param name="pageNum">Page number on which to add field</param>
		/// <param name="rect">Rectangle for field placement</param>
		protected FormFieldCreateOptions(int pageNum, Rectangle rect)
		{
			// The page number and rectangle are stored as given, with no range or null checks.
			SetPageNumber(pageNum);
			SetRectangle(rect);
		}

		internal int GetPageNumber()
		{
			return _pageNum;
		}

		/// <summary>
		/// This is internal so library code can retarget a field after construction.
		/// </summary>
		internal void SetPageNumber(int pageNum)
		{
			_pageNum = pageNum;
		}

		internal Rectangle GetRectangle()
		{
			return _rect;
		}

		internal void SetRectangle(Rectangle rect)
		{
			_rect = rect;
		}
	}
}
