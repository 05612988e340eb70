using Aspose.Cells.Utility;


namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// A helper to record page information that are special for exporter.
	/// </summary>
	internal class PageElementInfo
	{
		/// <summary>
		/// A value of -1 means no sheet or no row applies.
		/// </summary>
		private int _sheetIndex = -1;

		private int _rowIndex = -1;

		private PageElementRoleType _elementType = PageElementRoleType.None;
		private string mAltText = null;
		public PageElementInfo(PageElementRoleType elementType, int sheetIndex, int rowIndex)
		{
			_elementType = elementType;
			_sheetIndex = sheetIndex;
			_rowIndex = rowIndex;
		}
		/// <summary>
		/// RowIndex is -1 for elements that are not tied to a row.
		/// </summary>
		public PageElementInfo(PageElementRoleType elementType, int sheetIndex) : this(elementType, sheetIndex, -1)
		{
		}
		public int SheetIndex
		{
			get
			{
				return _sheetIndex;
			}
		}
		public int RowIndex
		{
			get
			{
				return _rowIndex;
			}
		}
		public PageElementRoleType ElementType
		{
			get
			{
				return _elementType;
			}
		}
		public string AltText
		{
			get
			{
				return mAltText;
			}
			set
			{
				mAltText = value;
			}
		}
	}

	/// <summary>
	/// A helper used to store the text and the text width.
	/// </summary>
	internal class Textlayout
	{
		private float mWidth;

		private string mText;

		/// <summary>
		/// The width is stored as given and is not measured here.
		/// </summary>
		public Textlayout(string text, float width)
		{
			mText = text;
			mWidth = width;
		}

		public string Text {
			get {
				return mText;
			}
		}

		public float Width {
			get {
				return mWidth;
			}
		}
	}
}
