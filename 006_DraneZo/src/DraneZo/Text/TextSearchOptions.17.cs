using DraneZo.Text;
using System;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents advanced options for searching text.
	/// </summary>
	public sealed class TextSearchOptions : TextOptions
	{
		/// <summary>
		/// Flag indicating that search query is a regular expression 
		/// (default search algorithm looks for the exact text sequence provided)
		/// </summary>
		private bool _isRegularExpressionUsed; // no need to initialize with default behaviour

		/// <summary>
		/// Initializes a new instance of TextSearchOptions class
		/// </summary>
		/// <param name="isRegularExpressionUsed">Shows whether the text query is a regular expression or not.</param>
		public TextSearchOptions(bool isRegularExpressionUsed)
		{
			_isRegularExpressionUsed = isRegularExpressionUsed;
			// Every constructor sets the rectangle, turns graphics search on and sets the graphics
			// cap to 250 itself. The field initializers give false and 0 for those two, so a
			// constructor that skipped them would start with those values.
			this.rectangle_ = Rectangle.Empty;
			this.SearchForTextRelatedGraphics = true;

			this.storedGraphicElementsMaxCount = 250;
		}

		/// <summary>
		/// Initializes a new instance of TextSearchOptions class
		/// </summary>
		/// <param name="rectangle"></param>
		public TextSearchOptions(Rectangle rectangle)
		{
			_isRegularExpressionUsed = false;
			this.rectangle_ = rectangle;
			this.SearchForTextRelatedGraphics = true;

			this.storedGraphicElementsMaxCount = 250;
		}

		/// <summary>
		/// Initializes a new instance of TextSearchOptions class
		/// </summary>
		/// <param name="rectangle"></param>
		/// <param name="isRegularExpressionUsed">Shows whether the text query is a regular expression or not.</param>
		public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
			: this(rectangle)
		{
			// Runs after the chained constructor has set the flag to false, so this argument
			// decides the final value.
			_isRegularExpressionUsed = isRegularExpressionUsed;
		}

		/// <summary>
		/// Shows whether the given text is a regular expression or not.
		/// </summary>
		public bool IsRegularExpressionUsed
		{
			get
			{
				return _isRegularExpressionUsed;
			}
			set
			{
				// Can be changed after construction, overriding the constructor argument.
				_isRegularExpressionUsed = value;
			}
		}

		/// <summary>
		/// Property to search that will be limited with page bounds only
		/// </summary>
		private bool limitToBounds_ = false;
		/// <summary>
		/// Defaults to false for every constructor.
		/// </summary>
		public bool LimitToPageBounds
		{
			get
			{
				return this.limitToBounds_;
			}
			set
			{
				this.limitToBounds_ = value;
			}
		}

		/// <summary>
		/// Gets zone to search text within
		/// </summary>
		private Rectangle rectangle_;
		public Rectangle Rectangle
		{
			get
			{
				return this.rectangle_;
			}
			set
			{
				this.rectangle_ = value;
			}
		}

		/// <summary>
		/// Array of rectangles kept with the options
		/// </summary>
		private Rectangle[] rectangles_;
		/// <summary>
		/// Gets the array of rectangles kept with the options
		/// </summary>
		/// <returns></returns>
		internal Rectangle[] GetRectangles()
		{
			// Returns the stored array itself, not a copy, so element changes made by the caller
			// show up here. Null until SetRectangles is called.
			return this.rectangles_;
		}

		/// <summary>
		/// Sets the array of rectangles kept with the options
		/// </summary>
		/// <param name="value"></param>
		internal void SetRectangles(Rectangle[] value)
		{
			// Keeps the caller's array reference without copying; null is accepted.
			this.rectangles_ = value;
		}

		private bool _useFontEngineEncoding = false;
		public bool UseFontEngineEncoding
		{
			get
			{
				return this._useFontEngineEncoding;
			}
			set
			{
				this._useFontEngineEncoding = value;
			}
		}

		private bool _ignoreShadowText = false;
		public bool IgnoreShadowText
		{
			get
			{
				return this._ignoreShadowText;
			}
			set
			{
				this._ignoreShadowText = value;
			}
		}

		private bool _logTextExtractionErrors = false;
		public bool LogTextExtractionErrors
		{
			get
			{
				return this._logTextExtractionErrors;
			}
			set
			{
				this._logTextExtractionErrors = value;
			}
		}

		private bool _ignoreResourceFontErrors = false;
		public bool IgnoreResourceFontErrors
		{
			get
			{
				return this._ignoreResourceFontErrors;
			}
			set
			{
				this._ignoreResourceFontErrors = value;
			}
		}

		private bool _searchForTextRelatedGraphics = false;
		public bool SearchForTextRelatedGraphics
		{
			get
			{
				return _searchForTextRelatedGraphics;
			}
			set
			{
				_searchForTextRelatedGraphics = value;
			}
		}

		private int storedGraphicElementsMaxCount = 0;
		public int StoredGraphicElementsMaxCount
		{
			get
			{
				return this.storedGraphicElementsMaxCount;
			}
			set
			{
				// No range check; zero or negative values are stored as given.
				this.storedGraphicElementsMaxCount = value;
			}
		}

		private bool _searchInAnnotations = false;
		public bool SearchInAnnotations
		{
			get
			{
				return _searchInAnnotations;
			}
			set
			{
				_searchInAnnotations = value;
			}
		}

		/// <summary>
		/// Value which shows whether the graphics search is suppressed.
		/// </summary>
		private bool suppressGraphicsSearch_ = false;
		/// <summary>
		/// Defaults to false and no constructor changes it; only SetSuppressGraphicsSearch writes
		/// this field.
		/// </summary>
		internal bool GetSuppressGraphicsSearch()
		{
			return this.suppressGraphicsSearch_;
		}

		/// <summary>
		/// Sets the value which shows whether the graphics search is suppressed.
		/// </summary>
		/// <param name="value"></param>
		internal void SetSuppressGraphicsSearch(bool value)
		{
			this.suppressGraphicsSearch_ = value;
		}

		/// <summary>
		/// Stored count value.
		/// </summary>
		private int storedCountValue_ = 0;
		/// <summary>
		/// Defaults to 0 and no constructor sets it; only SetStoredCountValue writes this field.
		/// </summary>
		internal int GetStoredCountValue()
		{
			return this.storedCountValue_;
		}

		/// <summary>
		/// Sets the stored count value.
		/// </summary>
		/// <param name="value"></param>
		internal void SetStoredCountValue(int value)
		{
			this.storedCountValue_ = value;
		}

		/// <summary>
		/// Shared flag value.
		/// </summary>
		private bool sharedFlag_ = false;
		/// <summary>
		/// Defaults to false; only SetSharedFlag writes this field.
		/// </summary>
		internal bool GetSharedFlag()
		{
			return this.sharedFlag_;
		}

		/// <summary>
		/// Sets the shared flag value.
		/// </summary>
		/// <param name="value"></param>
		internal void SetSharedFlag(bool value)
		{
			this.sharedFlag_ = value;
		}
	}
}
