namespace DraneZo.Generator
{
	using System;
	using System.Drawing;
	
	/// <summary>
	/// Represents an abstract paragraph.
	/// </summary>
	public abstract class Paragraph
	{
		/// <summary>
		/// Public fields that default to 0; CopyTo does not copy them.
		/// </summary>
		public float FixedHeight;
		public float FixedWidth;

        /// <summary>
        /// Abstract method to create complete clone of the paragraph
        /// </summary>
        /// <returns>Return complete clone of the paragraph object</returns>
		public abstract object CompleteClone();

        /// <summary>
		/// Column flows around the paragraph.
		/// </summary>
		private bool		isColumnFloated = false;
		private bool		isFloatExistsLeft = false;
		private bool		isFloatExistsRight = false;
        private bool isFloatProcessed;
        private bool isBreakProcessed;
        private bool isRendered;

		/// <summary>
		/// Section in which a paragraph resides.
		/// </summary>
		private Section section = null;

        /// <summary>
        /// Parent cell for this paragraph.
        /// </summary>
        private Cell cell;

		/// <summary>
		/// Paragraph margin.
		/// </summary>
		private MarginInfo marginInfo = new MarginInfo();

        /// <summary>
        /// Width and the size fields below start at -1 rather than 0.
        /// </summary>
        private float width = -1;

        /// <summary>
        /// Field to keep HTML indent.
        /// </summary>
		private String htmlIndent = null;

        /// <summary>
        /// Height of the paragraph.
        /// </summary>
		private float height = -1;

        /// <summary>
        /// Real height of the paragraph.
        /// </summary>
		private float originalHeight = -1;

        /// <summary>
        /// Real width of the paragraph.
        /// </summary>
		private float originalWidth = -1;

        /// <summary>
        /// Field for bookmark level
        /// </summary>
        private int bookmarkLevel;

        /// <summary>
        /// Original bookmark level
        /// </summary>
        private int originalBookmarkLevel;

        /// <summary>
        /// Colun in which paragraph starts.
        /// </summary>
        private Paragraph startColumnParagraph;

        /// <summary>
        /// Paragraph which starts page.
        /// </summary>
        private Paragraph startPageParagraph;

        private String id;
        private Paragraph referenceParagraph;
        private bool isFirstParagraph;
        private bool isFirstParagraphInColumn;
        private bool isKeptTogether;
        private bool isKeptWithNext;
        private bool isInTable;
        private bool isInHeaderFooter;
        private bool isDisabled;
        private bool isInList;

        private BookmarkIncludeType bookmarkInclude;

        // For positioning content.
        internal Rectangle flowRegion1;

        private bool isOnOddPage;

        /// <summary>
        /// Calculated layout coordinates of the paragraph.
        /// </summary>
        internal float renderedLeft = -1f;
        /// <summary>
        /// Layout coordinates stay at -1 until layout sets them; CopyTo does not copy them.
        /// </summary>
        internal float renderedTop = -1f;
        internal float renderedWidth = -1f;
        internal float renderedHeight = -1f;
        internal float floatLeft = -1f;
        internal float floatTop = -1f;
        internal float floatWidth = -1f;
        internal float floatHeight = -1f;

        private PositioningType positionType;
        internal bool isForcedColumnStart = false;
        internal bool isForcedPageStart = false;
        internal bool isCloseToTop = false; // Workaround for image.
        private String referenceParagraphID;
        internal Paragraph copyOf;

        private bool isFirstEmbeddedParagraph;
        private bool isLastEmbeddedParagraph;

        internal bool isMarginCollapsed;

        /// <summary>
        /// Field for internal use-- to deal with margins overlapping.
        /// </summary>
        internal bool isFirstInHierarchy = true;

        internal bool isSplitFirstPart;
        internal bool isSplitLastPart;

        private float marginGranularity = 0f;

        internal ParagraphBoxCoords xPDFBox;

        /// <summary>
        /// A value type, so assigning it copies the fields, but the BorderInfo reference is shared.
        /// </summary>
        internal struct ParagraphBoxCoords
        {
            internal bool hasBox;
            internal float left;
            internal float top;
            internal BorderInfo border;
            internal float width;
            internal float height;
        }

        internal Paragraph parentEmbeddedParagraph;

        /// <summary>
        /// Initializes a new instance of the Paragraph class.
        /// </summary>
        public Paragraph()
        {
        }
		
		/// <summary>
		/// Gets the floater wrapping this paragraph.
		/// </summary>
		internal virtual IFloater IFloater
		{
			// Returns a new wrapper on every read, so two reads never give the same object.
			// Subclasses may override this.
			get 
			{
				return new RealParagraph(this);
			}
		}

        /// <summary>
		/// Gets or sets if column flows around the paragraph.
		/// </summary>
		internal bool IsColumnFloated
		{
			get { return this.isColumnFloated; }
			set { this.isColumnFloated = value; }
		}

		/// <summary>
		/// Gets or sets if there is start box.
		/// </summary>
		internal bool IsFloatExistsLeft
		{
            get { return this.isFloatExistsLeft; }
            set { this.isFloatExistsLeft = value; }
		}

		/// <summary>
		/// Gets or sets if there is end box.
		/// </summary>
		internal bool IsFloatExistsRight
		{
            get { return this.isFloatExistsRight; }
            set { this.isFloatExistsRight = value; }
		}

        /// <summary>
        /// Gets or sets whether floating around the paragraph has been processed.
        /// </summary>
        internal bool IsFloatProcessed
        {
            get { return this.isFloatProcessed; }
            set { this.isFloatProcessed = value; }
        }

        /// <summary>
        /// Gets or sets whether breaking of the paragraph has been processed.
        /// </summary>
        internal bool IsBreakProcessed
        {
            get { return this.isBreakProcessed; }
            set { this.isBreakProcessed = value; }
        }

        /// <summary>
        /// Gets or sets whether the paragraph has been rendered.
        /// </summary>
        internal bool IsRendered
        {
            get { return this.isRendered; }
            set { this.isRendered = value; }
        }

		/// <summary>
		/// Gets or sets the part of the document where the paragraph resides.
		/// </summary>
		internal Section Section
		{
            get { return this.section; }
            set { this.section = value; }
		}

        /// <summary>
        /// Gets or sets the parent cell for this paragraph.
        /// </summary>
        internal Cell Cell
        {
            get { return this.cell; }
            set { this.cell = value; }
        }

        /// <summary>
        /// Gets or sets paragraph margin.
        /// </summary>
        public MarginInfo Margin
        {
            get { return marginInfo; }
            set { marginInfo = value; }
        }

        /// <summary>
		/// Gets or sets the width of this paragraph.
		/// </summary>
		internal virtual float Width
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// Gets or sets the html indent of this paragraph.
		/// </summary>
		internal String HtmlIndent
		{
			get { return htmlIndent; }
			set { htmlIndent = value; }
		}

		/// <summary>
		/// Height of the paragraph relative to owner section or cell.
		/// </summary>
		internal float Height
		{
            get { return height; }
            set { height = value; }
		}

		/// <summary>
		/// Height of the paragraph relative to owner section or cell.
		/// </summary>
		internal float OriginalHeight
		{
			get { return originalHeight; }
			set { originalHeight = value; }
		}

		/// <summary>
		/// Width of the paragraph relative to owner section or cell.
		/// </summary>
		internal float OriginalWidth
		{
			get { return originalWidth; }
			set { originalWidth = value; }
		}

        /// <summary>
        /// Gets or sets the current bookmark level of this paragraph.
        /// </summary>
        internal int BookmarkLevel
        {
            // Inside a cell this returns the table's level and the stored value is ignored. The
            // explicit cast throws if the cell's table parent is not a Table.
            get
            {
                // Paragraphs in table cells take the bookmark level of the table
                if (this.Cell != null)
                {
                    return ((Table)this.Cell.RowParent.GetTableParent()).BookmarkLevel;
                }

                return bookmarkLevel;
            }
            set { bookmarkLevel = value; }
        }

        /// <summary>
        /// Gets or sets the original bookmark level of this paragraph.
        /// </summary>
        internal int OriginalBookmarkLevel
        {
            // Same as BookmarkLevel: inside a cell the table's value is returned.
            get
            {
                // Paragraphs in table cells take the bookmark level of the table
                if (this.Cell != null)
                {
                    return ((Table)this.Cell.RowParent.GetTableParent()).OriginalBookmarkLevel;
                }

                return this.originalBookmarkLevel;
            }
            set { this.originalBookmarkLevel = value; }
        }

        /// <summary>
        /// Gets or sets the starting column paragraph.
        /// </summary>
        /// <value></value>
        internal Paragraph StartColumnParagraph
        {
            get { return this.startColumnParagraph; }
            set { this.startColumnParagraph = value; }
        }

        /// <summary>
        /// Gets or sets the starting page paragraph.
        /// </summary>
        /// <value></value>
        internal Paragraph StartPageParagraph
        {
            get { return this.startPageParagraph; }
            set { this.startPageParagraph = value; }
        }

        /// <summary>
        /// Gets or sets an ID of this paragraph
        /// </summary>
        public String ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets a reference paragraph for this one.
        /// </summary>
        internal Paragraph ReferenceParagraph
        {
            get { return this.referenceParagraph; }
            set { this.referenceParagraph = value; }
        }

        /// <summary>
        /// Gets or sets a a value indicating whether paragraph is at the beginning of section.
        /// </summary>
        public bool IsFirstParagraph
        {
            get { return this.isFirstParagraph; }
            set { this.isFirstParagraph = value; }
        }

        /// <summary>
        /// Gets or sets a a value indicating whether paragraph is at the beginning of column.
        /// </summary>
        public bool IsFirstParagraphInColumn
        {
            get { return this.isFirstParagraphInColumn; }
            set { this.isFirstParagraphInColumn = value; }
        }

        /// <summary>
        /// Gets or sets whether to keep paragraph in a column boundaries.
        /// </summary>
        public bool IsKeptTogether
        {
            get { return this.isKeptTogether; }
            set { this.isKeptTogether = value; }
        }

        /// <summary>
        /// Gets or sets whether to keep the paragraph on the same page with next.
        /// </summary>
        public bool IsKeptWithNext
        {
            get { return this.isKeptWithNext; }
            set { this.isKeptWithNext = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the paragraph belongs to a table.
        /// </summary>
        internal bool IsInTable
        {
            get { return this.isInTable; }
            set { this.isInTable = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the paragraph belongs to a header or footer.
        /// </summary>
        internal bool IsInHeaderFooter
        {
            get { return this.isInHeaderFooter; }
            set { this.isInHeaderFooter = value; }
        }

        ///<summary>
        /// Gets or sets a value indicating whether the paragraph should be rendered/exported
        ///</summary>
        public bool IsDisabled
        {
            get { return this.isDisabled; }
            set { this.isDisabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the paragraph is included in table of contents 
        /// generated by DraneZo.Generator.
        /// </summary>
        public bool IsInList
        {
            get { return this.isInList; }
            set { this.isInList = value; }
        }

        /// <summary>
        /// Gets or sets a value that specifies if this paragraph is included in bookmaks list.
        /// </summary>
        public BookmarkIncludeType Bookmarked
        {
            get { return this.bookmarkInclude; }
            set { this.bookmarkInclude = value; }
        }

        /// <summary>
		/// Gets or sets whether the paragraph is shown on odd page.
		/// </summary>
		public bool IsOnOddPage
		{
			get { return this.isOnOddPage; }
			set { this.isOnOddPage = value; }
		}

        /// <summary>
        /// Gets or sets the X-coordinate of the paragraph to align it absolutely.
        /// in inches.
        /// </summary>
        public float Left { get; set; } = -1f;

        /// <summary>
        /// Gets or sets the Y-coordinate of the paragraph to align it absolutely.
        /// in inches.
        /// </summary>
        public float Top { get; set; } = -1f;

        /// <summary>
        /// Gets or sets the positioning of the paragraph.
        /// </summary>
        public PositioningType PositioningType
        {
            get { return positionType; }
            set { positionType = value; }
        }

        /// <summary>
        /// Gets or sets the ID of paragraph 
        /// which current paragraph is absolutely positioned around.
        /// </summary>
        public String ReferenceParagraphID
        {
            get { return referenceParagraphID; }
            set { referenceParagraphID = value; }
        }

        internal bool IsFirstEmbeddedParagaraph
        {
            get { return this.isFirstEmbeddedParagraph; }
            set { this.isFirstEmbeddedParagraph = value; }
        }

        internal bool IsLastEmbeddedParaagraph
        {
            get { return this.isLastEmbeddedParagraph; }
            set { this.isLastEmbeddedParagraph = value; }
        }

        #region - Some Properties -

        internal float MarginGranularity
        {
            get { return marginGranularity; }
            set { marginGranularity = value; }
        }
        #endregion

        #region - CopyTo Method -


        /// <summary>
        /// Copies param-the copy.
        /// </summary>
        /// <param name="par">param-the copy.</param>
        public void CopyTo(Paragraph par)
        {
            par.IsFirstEmbeddedParagaraph = this.IsFirstEmbeddedParagaraph;
            par.IsFirstParagraphInColumn = this.IsFirstParagraphInColumn;
            par.IsFirstParagraph = this.IsFirstParagraph;
            par.IsKeptTogether = this.IsKeptTogether;
            par.IsKeptWithNext = this.IsKeptWithNext;
            par.IsLastEmbeddedParaagraph = this.IsLastEmbeddedParaagraph;
            par.IsOnOddPage = this.IsOnOddPage;
            par.IsInList = this.IsInList;
            par.Left = this.Left;
            // Cloned so that the two paragraphs do not share one MarginInfo. A null Margin throws
            // here.
            par.Margin = (MarginInfo)this.Margin.Clone();
            // This goes through the getter, so a paragraph inside a cell passes on its table's
            // level.
            par.BookmarkLevel = this.BookmarkLevel;
            par.MarginGranularity = this.MarginGranularity;
            par.OriginalBookmarkLevel = this.OriginalBookmarkLevel;
            par.OriginalHeight = this.OriginalHeight;
            par.OriginalWidth = this.OriginalWidth;
            par.PositioningType = this.PositioningType;
            par.Width = this.Width;
            par.Height = this.Height;
            par.HtmlIndent = this.HtmlIndent;
            par.Top = this.Top;
            par.xPDFBox = this.xPDFBox;
        }

        #endregion
    }
}
