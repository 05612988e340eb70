using System;
using System.Collections;

namespace DraneZo.Generator
{
	/// <summary>
	/// Represents a section of the document.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class Section
	{
		#region fields
		private PageSetup mPageInfo;
		private string mBreakParaText;
		private PageSetup mFirstPageInfo;
		private Pdf mPdf;
		private bool mIsPositioned;
		internal bool isStartPageSet;
		internal float positionY;
		private Paragraphs mParagraphs;
		private HeaderFooter mOddHeader;
		private HeaderFooter mEvenHeader;
		private HeaderFooter mOddFooter;
		private HeaderFooter mEvenFooter;
		private int mFirstLineIndent;
		private bool mIsSpaced;
		private string mID;
		private bool mIsDisabled;
		internal bool isWidowOrphanControlSet;
		private int mStartPage;
		private int mEndPage;
		private bool mIsCompleted;
		private int mCurrentColumn;
		private string mBackgroundImageFile;
		private Color mBackgroundColor;
		private bool mIsLandscape;
		private HeaderFooter mAdditionalOddFooter;
		private HeaderFooter mAdditionalEvenFooter;
		private HeaderFooter mAdditionalOddHeader;
		private HeaderFooter mAdditionalEvenHeader;
		private float mBackgroundImageFixedWidth;
		private bool mIsBackgroundImageBlackWhite;
		private bool mIsStarted;
		private int mPageRotatingAngle;
		private bool mHasColumnLine;
		internal int pageCount;
		private bool mIsPageNumberRestarted;
		internal bool isRendered;
		private HeaderFooter mCurrentHeaderFooter;
		internal bool isContinued;
		private int mPageCountSetting;
		private bool mIsAutoHyphenated = true;
		private TextInfo mTextInfo = new TextInfo();
		private GraphInfo mGraphInfo = new GraphInfo();
		private bool mIsWidowOrphanControlEnabled = true;
		private ImageFileType mBackgroundImageType = ImageFileType.Unknown;
		private bool mIsNewPage = true;
		private ColumnInfo mColumnInfo = new ColumnInfo();
		/// <summary>
		/// Stays -1 until AddParagraph records the 1-based index of the page the section starts on.
		/// </summary>
		internal int startPageIndex = -1;
		private bool mIsNewColumn = true;
		private int mStartingPageNumber = 1;
		/// <summary>
		/// Starts at 1e7 (10,000,000); Clone and CompleteClone copy it over.
		/// </summary>
		internal float maxHeight = 1e+07f;
		internal float lastPositionY = -1f;
		#endregion fields

		#region constructors
		/// <summary>
		/// initializes a new instance of Section class with default settings
		/// </summary>
		public Section()
		{
			mPageInfo = new PageSetup(this);
			this.PageInfo.Margin.Left = 90f;
			this.PageInfo.Margin.Right = 90f;
			this.PageInfo.Margin.Bottom = 72f;
			this.PageInfo.Margin.Top = 72f;
			// Border margins are half the page margins: 90/2 = 45 at the sides and 72/2 = 36 at
			// top and bottom.
			this.PageInfo.PageBorderMargin.Left = 45f;
			this.PageInfo.PageBorderMargin.Right = 45f;
			this.PageInfo.PageBorderMargin.Top = 36f;
			this.PageInfo.PageBorderMargin.Bottom = 36f;
			this.PageInfo.PageHeight = PageSize.A4Height;
			this.PageInfo.PageWidth = PageSize.A4Width;
			this.TextInfo.Alignment = AlignmentType.Left;
			this.TextInfo.CharSpace = 0f;
			this.TextInfo.FontEncoding = Strings.Get(1640816224);
			this.TextInfo.IsFontEmbedded = false;
			this.TextInfo.FontSize = 12f;
			this.TextInfo.IsTrueTypeFontBold = false;
			this.TextInfo.IsTrueTypeFontItalic = false;
			this.TextInfo.IsOverline = false;
			this.TextInfo.RenderingMode = RenderingMode.FillText;
			this.TextInfo.IsStrikeOut = false;
			this.TextInfo.IsUnderline = false;
			this.TextInfo.WordSpace = 0f;
			this.TextInfo.LineSpacing = 0f;
			this.TextInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			this.TextInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			this.GraphInfo.LineWidth = 1f;
			this.GraphInfo.DashLengthInBlack = 0f;
			this.GraphInfo.DashLengthInWhite = 0f;
			this.GraphInfo.IsFilled = false;
			this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
			FirstLineIndent = 0;
			IsSpaced = false;
			// Both constructors end with an empty, non-null paragraph list.
			this.Paragraphs = new Paragraphs();
		}

		/// <summary>
		/// initializes a new instance of Section class taking the settings of the document
		/// </summary>
		/// <param name="pdf">the owner document</param>
		public Section(Pdf pdf)
		{
			mPageInfo = new PageSetup(this);
			// pdf must not be null, because its PageSetup, TextInfo and GraphInfo are read
			// straight away.
			this.PageInfo.Margin.Left = pdf.PageSetup.Margin.Left;
			this.PageInfo.Margin.Right = pdf.PageSetup.Margin.Right;
			this.PageInfo.Margin.Bottom = pdf.PageSetup.Margin.Bottom;
			this.PageInfo.Margin.Top = pdf.PageSetup.Margin.Top;
			// Border margins are half the document margins: a left margin of 72 gives a left
			// border margin of 36. This is the same ratio as the defaults in the other
			// constructor.
			this.PageInfo.PageBorderMargin.Left = pdf.PageSetup.Margin.Left / 2f;
			this.PageInfo.PageBorderMargin.Right = pdf.PageSetup.Margin.Right / 2f;
			this.PageInfo.PageBorderMargin.Top = pdf.PageSetup.Margin.Top / 2f;
			this.PageInfo.PageBorderMargin.Bottom = pdf.PageSetup.Margin.Bottom / 2f;
			this.PageInfo.PageHeight = pdf.PageSetup.PageHeight;
			this.PageInfo.PageWidth = pdf.PageSetup.PageWidth;
			this.TextInfo.Alignment = pdf.TextInfo.Alignment;
			this.TextInfo.CharSpace = pdf.TextInfo.CharSpace;
			this.TextInfo.FontEncoding = pdf.TextInfo.FontEncoding;
			this.TextInfo.IsUnicode = pdf.TextInfo.IsUnicode;
			this.TextInfo.TruetypeFontFileName = pdf.TextInfo.TruetypeFontFileName;
			this.TextInfo.IsFontEmbedded = pdf.TextInfo.IsFontEmbedded;
			this.TextInfo.FontSize = pdf.TextInfo.FontSize;
			this.TextInfo.FontName = pdf.TextInfo.FontName;
			this.TextInfo.TruetypeFontFileName = pdf.TextInfo.TruetypeFontFileName;
			this.TextInfo.IsUnicode = pdf.TextInfo.IsUnicode;
			this.TextInfo.IsTrueTypeFontBold = pdf.TextInfo.IsTrueTypeFontBold;
			this.TextInfo.IsTrueTypeFontItalic = pdf.TextInfo.IsTrueTypeFontItalic;
			this.TextInfo.IsOverline = pdf.TextInfo.IsOverline;
			this.TextInfo.RenderingMode = pdf.TextInfo.RenderingMode;
			this.TextInfo.IsStrikeOut = pdf.TextInfo.IsStrikeOut;
			this.TextInfo.IsUnderline = pdf.TextInfo.IsUnderline;
			this.TextInfo.WordSpace = pdf.TextInfo.WordSpace;
			this.TextInfo.LineSpacing = pdf.TextInfo.LineSpacing;
			// Runs after the field-by-field copy above, so whatever it writes wins over those
			// assignments.
			TextInfoHelper.CopyFrom(this.TextInfo, pdf.TextInfo);
			GraphInfoHelper.CopyFrom(this.GraphInfo, pdf.GraphInfo, pdf.GraphInfo.IsFilled);
			FirstLineIndent = pdf.FirstLineIndent;
			IsSpaced = pdf.IsSpaced;
			IsPageNumberRestarted = pdf.IsPageNumberRestarted;
			IsLandscape = pdf.IsLandscape;
			// Sets the owner so AddParagraph can reach the document's writer and pages.
			ParentDocument(pdf);
			this.Paragraphs = new Paragraphs();
		}
		#endregion constructors

		#region properties
		/// <summary>
		/// Gets and sets whether the text of the section is hyphenated automatically
		/// </summary>
		public bool IsAutoHyphenated
		{
			get{return mIsAutoHyphenated;}
			set{mIsAutoHyphenated = value;}
		}

		/// <summary>
		/// Gets and sets the page setup of the section
		/// </summary>
		public PageSetup PageInfo
		{
			get{return mPageInfo;}
			set{mPageInfo = value;}
		}

		/// <summary>
		/// Gets and sets the text shown where a paragraph breaks
		/// </summary>
		public string BreakParaText
		{
			get{return mBreakParaText;}
			set{mBreakParaText = value;}
		}

		/// <summary>
		/// Gets and sets the page setup of the first page of the section
		/// </summary>
		public PageSetup FirstPageInfo
		{
			get{return mFirstPageInfo;}
			set{mFirstPageInfo = value;}
		}

		/// <summary>
		/// Gets and sets the default text format of the section
		/// </summary>
		public TextInfo TextInfo
		{
			get{return mTextInfo;}
			set{mTextInfo = value;}
		}

		/// <summary>
		/// Gets and sets the default graph format of the section
		/// </summary>
		public GraphInfo GraphInfo
		{
			get{return mGraphInfo;}
			set{mGraphInfo = value;}
		}

		/// <summary>
		/// Gets and sets the paragraphs of the section
		/// </summary>
		public Paragraphs Paragraphs
		{
			get{return mParagraphs;}
			set{mParagraphs = value;}
		}

		/// <summary>
		/// Gets and sets the header of odd pages
		/// </summary>
		public HeaderFooter OddHeader
		{
			get{return mOddHeader;}
			set{mOddHeader = value;}
		}

		/// <summary>
		/// Gets and sets the header of even pages
		/// </summary>
		public HeaderFooter EvenHeader
		{
			get{return mEvenHeader;}
			set{mEvenHeader = value;}
		}

		/// <summary>
		/// Gets and sets the footer of odd pages
		/// </summary>
		public HeaderFooter OddFooter
		{
			get{return mOddFooter;}
			set{mOddFooter = value;}
		}

		/// <summary>
		/// Gets and sets the footer of even pages
		/// </summary>
		public HeaderFooter EvenFooter
		{
			get{return mEvenFooter;}
			set{mEvenFooter = value;}
		}

		/// <summary>
		/// Gets and sets the indent of the first line of paragraphs
		/// </summary>
		public int FirstLineIndent
		{
			get{return mFirstLineIndent;}
			set{mFirstLineIndent = value;}
		}

		/// <summary>
		/// Gets and sets whether the paragraphs are spaced
		/// </summary>
		public bool IsSpaced
		{
			get{return mIsSpaced;}
			set{mIsSpaced = value;}
		}

		/// <summary>
		/// Gets and sets the ID of the section
		/// </summary>
		public string ID
		{
			get{return mID;}
			set{mID = value;}
		}

		/// <summary>
		/// Gets and sets whether the section is disabled
		/// </summary>
		public bool IsDisabled
		{
			get{return mIsDisabled;}
			set{mIsDisabled = value;}
		}

		/// <summary>
		/// Gets and sets whether widow and orphan control is enabled
		/// </summary>
		public bool IsWidowOrphanControlEnabled
		{
			get{return mIsWidowOrphanControlEnabled;}
			set
			{
				mIsWidowOrphanControlEnabled = value;
				// Marks an explicit set even when the value equals the current one, so a caller's
				// choice can be told apart from the default of true.
				isWidowOrphanControlSet = true;
			}
		}

		/// <summary>
		/// Gets and sets the background image file of the section
		/// </summary>
		public string BackgroundImageFile
		{
			get{return mBackgroundImageFile;}
			set{mBackgroundImageFile = value;}
		}

		/// <summary>
		/// Gets and sets the background color of the section
		/// </summary>
		public Color BackgroundColor
		{
			get{return mBackgroundColor;}
			set{mBackgroundColor = value;}
		}

		/// <summary>
		/// Gets and sets the type of the background image
		/// </summary>
		public ImageFileType BackgroundImageType
		{
			get{return mBackgroundImageType;}
			set{mBackgroundImageType = value;}
		}

		/// <summary>
		/// Gets and sets whether the pages are in landscape
		/// </summary>
		public bool IsLandscape
		{
			get{return mIsLandscape;}
			set{mIsLandscape = value;}
		}

		/// <summary>
		/// Gets and sets the additional footer of odd pages
		/// </summary>
		public HeaderFooter AdditionalOddFooter
		{
			get{return mAdditionalOddFooter;}
			set{mAdditionalOddFooter = value;}
		}

		/// <summary>
		/// Gets and sets the additional footer of even pages
		/// </summary>
		public HeaderFooter AdditionalEvenFooter
		{
			get{return mAdditionalEvenFooter;}
			set{mAdditionalEvenFooter = value;}
		}

		/// <summary>
		/// Gets and sets the additional header of odd pages
		/// </summary>
		public HeaderFooter AdditionalOddHeader
		{
			get{return mAdditionalOddHeader;}
			set{mAdditionalOddHeader = value;}
		}

		/// <summary>
		/// Gets and sets the additional header of even pages
		/// </summary>
		public HeaderFooter AdditionalEvenHeader
		{
			get{return mAdditionalEvenHeader;}
			set{mAdditionalEvenHeader = value;}
		}

		/// <summary>
		/// Gets and sets the fixed width of the background image
		/// </summary>
		public float BackgroundImageFixedWidth
		{
			get{return mBackgroundImageFixedWidth;}
			set{mBackgroundImageFixedWidth = value;}
		}

		/// <summary>
		/// Gets and sets whether the background image is black and white
		/// </summary>
		public bool IsBackgroundImageBlackWhite
		{
			get{return mIsBackgroundImageBlackWhite;}
			set{mIsBackgroundImageBlackWhite = value;}
		}

		/// <summary>
		/// Gets and sets whether the section starts on a new page
		/// </summary>
		public bool IsNewPage
		{
			get{return mIsNewPage;}
			set{mIsNewPage = value;}
		}

		/// <summary>
		/// Gets and sets the rotating angle of the pages
		/// </summary>
		public int PageRotatingAngle
		{
			get{return mPageRotatingAngle;}
			set{mPageRotatingAngle = value;}
		}

		/// <summary>
		/// Gets and sets whether a line is drawn between columns
		/// </summary>
		public bool HasColumnLine
		{
			get{return mHasColumnLine;}
			set{mHasColumnLine = value;}
		}

		/// <summary>
		/// Gets and sets the column settings of the section
		/// </summary>
		public ColumnInfo ColumnInfo
		{
			get{return mColumnInfo;}
			set{mColumnInfo = value;}
		}

		/// <summary>
		/// Gets and sets whether the page numbering restarts in this section
		/// </summary>
		public bool IsPageNumberRestarted
		{
			get{return mIsPageNumberRestarted;}
			set{mIsPageNumberRestarted = value;}
		}

		/// <summary>
		/// Gets and sets whether the section starts on a new column
		/// </summary>
		public bool IsNewColumn
		{
			get{return mIsNewColumn;}
			set{mIsNewColumn = value;}
		}

		/// <summary>
		/// Gets and sets the starting page number of the section
		/// </summary>
		public int StartingPageNumber
		{
			get{return mStartingPageNumber;}
			set{mStartingPageNumber = value;}
		}

		/// <summary>
		/// Gets the page count of the section
		/// </summary>
		public int PageCount
		{
			get{return pageCount;}
			// The getter returns pageCount while the setter writes mPageCountSetting, so reading
			// PageCount after setting it does not give back the value that was set.
			set{mPageCountSetting = value;}
		}
		#endregion properties

		#region internal members
		/// <summary>
		/// Width and height are compared as exact floats, together with the landscape flag.
		/// Rotation and margins are not compared.
		/// </summary>
		internal bool IsSamePageSize(Section section)
		{
			if(section.PageInfo.PageWidth != this.PageInfo.PageWidth)
				return false;
			if(section.PageInfo.PageHeight != this.PageInfo.PageHeight)
				return false;
			if(section.IsLandscape != IsLandscape)
				return false;
			return true;
		}

		/// <summary>
		/// gets the parent document
		/// </summary>
		internal Pdf ParentDocument()
		{
			return mPdf;
		}

		/// <summary>
		/// sets the parent document
		/// </summary>
		internal void ParentDocument(Pdf pdf)
		{
			mPdf = pdf;
		}

		internal bool IsPositioned()
		{
			return mIsPositioned;
		}

		internal void IsPositioned(bool value)
		{
			mIsPositioned = value;
		}

		internal int StartPage()
		{
			return mStartPage;
		}

		internal void StartPage(int value)
		{
			mStartPage = value;
		}

		internal int EndPage()
		{
			return mEndPage;
		}

		internal void EndPage(int value)
		{
			mEndPage = value;
		}

		internal bool IsCompleted()
		{
			return mIsCompleted;
		}

		internal void IsCompleted(bool value)
		{
			mIsCompleted = value;
		}

		internal int CurrentColumn()
		{
			return mCurrentColumn;
		}

		internal void CurrentColumn(int value)
		{
			mCurrentColumn = value;
		}

		internal bool IsStarted()
		{
			return mIsStarted;
		}

		internal void IsStarted(bool value)
		{
			mIsStarted = value;
		}

		internal HeaderFooter CurrentHeaderFooter()
		{
			return mCurrentHeaderFooter;
		}

		internal void CurrentHeaderFooter(HeaderFooter headerFooter)
		{
			mCurrentHeaderFooter = headerFooter;
		}

		/// <summary>
		/// adds the section and all objects with an ID to the table
		/// </summary>
		internal void CollectObjects(Hashtable table)
		{
			// The section's own ID is added only if it is not already present. An earlier entry
			// with the same ID is kept, and Hashtable.Add does not throw.
			if(ID != null && !table.Contains(ID))
				table.Add(ID, this);
			if(this.Paragraphs != null)
				this.Paragraphs.CollectObjects(table);
			if(OddHeader != null)
				OddHeader.Paragraphs.CollectObjects(table);
			if(EvenHeader != null)
				EvenHeader.Paragraphs.CollectObjects(table);
			if(OddFooter != null)
				OddFooter.Paragraphs.CollectObjects(table);
			if(EvenFooter != null)
				EvenFooter.Paragraphs.CollectObjects(table);
			if(AdditionalOddHeader != null)
				AdditionalOddHeader.Paragraphs.CollectObjects(table);
			if(AdditionalEvenHeader != null)
				AdditionalEvenHeader.Paragraphs.CollectObjects(table);
			if(AdditionalOddFooter != null)
				AdditionalOddFooter.Paragraphs.CollectObjects(table);
			if(AdditionalEvenFooter != null)
				AdditionalEvenFooter.Paragraphs.CollectObjects(table);
		}

		/// <summary>
		/// returns true if the section holds no paragraph other than empty texts
		/// </summary>
		internal bool IsBlank()
		{
			// A missing or empty paragraph list counts as blank.
			if(this.Paragraphs == null || this.Paragraphs.Count == 0)
				return true;

			foreach(Paragraph para in this.Paragraphs)
			{
				// Any paragraph that is not a Text or Heading makes the section non-blank at once.
				if(!(para is Text || para is Heading))
					return false;

				Text text = para as Text;
				if(!text.IsEmpty())
					return false;
			}
			return true;
		}
		#endregion internal members

		#region methods
		/// <summary>
		/// Adds a paragraph to the section while the document is being built
		/// </summary>
		/// <param name="para">paragraph to add</param>
		public void AddParagraph(Paragraph para)
		{
			// The start page is recorded once. It is taken only when the section opens on a new
			// page or the document has no page yet. Otherwise it stays unset and is tried again on
			// the next call. The index is 1-based: with 3 pages already written it becomes 4.
			if(!isStartPageSet)
			{
				// ParentDocument() must be set here. A section made by the parameterless
				// constructor gets one only through Sections.Add or ParentDocument(pdf).
				if(IsNewPage || ParentDocument().CurrentPageCount() == 0)
				{
					startPageIndex = ParentDocument().CurrentPageCount() + 1;
					isStartPageSet = true;
				}
			}

			Pdf pdf = ParentDocument();
			DocumentWriter writer = pdf.GetWriter();
			// The writer's page size is set once per document. It is taken from the first section
			// in the list rather than from this one, with A4 when the list is empty.
			if(!pdf.isPageSizeSet)
			{
				if(pdf.Sections != null && pdf.Sections.Count > 0)
				{
					Section firstSection = pdf.Sections[0];
					writer.SetPageSize(firstSection.PageInfo.PageWidth, firstSection.PageInfo.PageHeight);
				}
				else
					writer.SetPageSize(PageSize.A4Width, PageSize.A4Height);
				pdf.isPageSizeSet = true;
			}
			pdf.AttachWriter(writer);

			// Even after the writer is attached, having no current page object means building
			// cannot go on.
			if(ParentDocument().CurrentPageObject() == null)
				throw new System.ApplicationException(Strings.Get(1640736282));

			// BeginSection runs once, before the first paragraph; later calls only add paragraphs.
			if(!IsStarted())
			{
				SectionBuilder.BeginSection(ParentDocument(), this, ParentDocument().CurrentPage());
				IsStarted(true);
			}
			SectionBuilder.AddParagraph(this, para);
		}

		/// <summary>
		/// Inserts a header of the specified type
		/// </summary>
		/// <param name="type">type of the header</param>
		/// <returns>the inserted header</returns>
		public HeaderFooter InsertHeader(HeaderFooterType type)
		{
			// Any type other than Odd, Even or Both leaves the key empty, and it is passed to the
			// builder as is.
			string key = string.Empty;
			if(type == HeaderFooterType.Odd)
				key = Strings.Get(1640814419);
			else if(type == HeaderFooterType.Even)
				key = Strings.Get(1640814373);
			else if(type == HeaderFooterType.Both)
				key = Strings.Get(1640799555);
			return HeaderFooterBuilder.InsertHeader(this, key);
		}

		/// <summary>
		/// Inserts a footer of the specified type
		/// </summary>
		/// <param name="type">type of the footer</param>
		/// <returns>the inserted footer</returns>
		public HeaderFooter InsertFooter(HeaderFooterType type)
		{
			// Uses the same key choice as InsertHeader.
			string key = string.Empty;
			if(type == HeaderFooterType.Odd)
				key = Strings.Get(1640814419);
			else if(type == HeaderFooterType.Even)
				key = Strings.Get(1640814373);
			else if(type == HeaderFooterType.Both)
				key = Strings.Get(1640799555);
			return HeaderFooterBuilder.InsertFooter(this, key);
		}

		/// <summary>
		/// Gets the object with the specified ID in the section
		/// </summary>
		/// <param name="ID">ID of the object</param>
		/// <returns>the object found or null</returns>
		public object GetObjectByID(string ID)
		{
			// A null ID finds nothing, rather than matching a section whose ID is also null.
			if(ID == null)
				return null;

			object obj = null;
			// CompareTo compares under the current culture, unlike the invariant comparison in the
			// Sections string indexer. The search order is the section itself, then its body, then
			// headers and footers; the first hit is returned.
			if(this.ID != null && this.ID.CompareTo(ID) == 0)
				obj = this;
			else if(this.Paragraphs != null)
				obj = this.Paragraphs.FindObject(ID);

			if(obj == null && OddHeader != null)
				obj = OddHeader.Paragraphs.FindObject(ID);
			if(obj == null && EvenHeader != null)
				obj = EvenHeader.Paragraphs.FindObject(ID);
			if(obj == null && OddFooter != null)
				obj = OddFooter.Paragraphs.FindObject(ID);
			if(obj == null && EvenFooter != null)
				obj = EvenFooter.Paragraphs.FindObject(ID);
			if(obj == null && AdditionalOddHeader != null)
				obj = AdditionalOddHeader.Paragraphs.FindObject(ID);
			if(obj == null && AdditionalEvenHeader != null)
				obj = AdditionalEvenHeader.Paragraphs.FindObject(ID);
			if(obj == null && AdditionalOddFooter != null)
				obj = AdditionalOddFooter.Paragraphs.FindObject(ID);
			if(obj == null && AdditionalEvenFooter != null)
				obj = AdditionalEvenFooter.Paragraphs.FindObject(ID);
			return obj;
		}

		/// <summary>
		/// Clones the section settings without its paragraphs
		/// </summary>
		public object Clone()
		{
			// Starts from the parameterless defaults (A4, 90/72 margins) and overwrites them. The
			// parent document, BreakParaText, FirstPageInfo, IsNewColumn and the run state are not
			// copied and keep those defaults. The run state covers start and end page, started,
			// completed and positioned. Paragraphs stay empty.
			Section section = new Section();
			section.mIsAutoHyphenated = mIsAutoHyphenated;
			if(AdditionalEvenFooter != null)
				section.AdditionalEvenFooter = AdditionalEvenFooter.CompleteClone() as HeaderFooter;
			if(AdditionalEvenHeader != null)
				section.AdditionalEvenHeader = AdditionalEvenHeader.CompleteClone() as HeaderFooter;
			if(AdditionalOddFooter != null)
				section.AdditionalOddFooter = AdditionalOddFooter.CompleteClone() as HeaderFooter;
			if(AdditionalOddHeader != null)
				section.AdditionalOddHeader = AdditionalOddHeader.CompleteClone() as HeaderFooter;
			if(EvenFooter != null)
				section.EvenFooter = EvenFooter.CompleteClone() as HeaderFooter;
			if(EvenHeader != null)
				section.EvenHeader = EvenHeader.CompleteClone() as HeaderFooter;
			if(OddFooter != null)
				section.OddFooter = OddFooter.CompleteClone() as HeaderFooter;
			if(OddHeader != null)
				section.OddHeader = OddHeader.CompleteClone() as HeaderFooter;
			if(BackgroundImageFile != null)
				section.BackgroundImageFile = BackgroundImageFile;
			if(BackgroundColor != null)
				section.BackgroundColor = (Color)BackgroundColor.DeepClone();
			section.BackgroundImageFixedWidth = BackgroundImageFixedWidth;
			section.BackgroundImageType = BackgroundImageType;
			section.FirstLineIndent = FirstLineIndent;
			section.IsNewPage = IsNewPage;
			section.PageRotatingAngle = PageRotatingAngle;
			section.IsPageNumberRestarted = IsPageNumberRestarted;
			section.ColumnInfo = this.ColumnInfo.DeepClone() as ColumnInfo;
			section.PageCount = PageCount;
			section.HasColumnLine = HasColumnLine;
			// The PageCount assignment above lands in mPageCountSetting; this line carries over
			// the pageCount that the getter reads.
			section.pageCount = pageCount;
			section.maxHeight = maxHeight;
			section.StartingPageNumber = StartingPageNumber;
			if(this.GraphInfo != null)
				section.GraphInfo = this.GraphInfo.Clone() as GraphInfo;
			if(ID != null)
				section.ID = ID;
			section.IsBackgroundImageBlackWhite = IsBackgroundImageBlackWhite;
			section.IsDisabled = IsDisabled;
			section.IsLandscape = IsLandscape;
			section.IsSpaced = IsSpaced;
			if(this.PageInfo != null)
				section.PageInfo = this.PageInfo.Clone() as PageSetup;
			if(this.TextInfo != null)
				section.TextInfo = this.TextInfo.Clone() as TextInfo;
			// The setter marks isWidowOrphanControlSet as true, so the next line must run after it
			// to restore the source's flag. Swapping the two lines would make every clone look
			// explicitly set.
			section.IsWidowOrphanControlEnabled = IsWidowOrphanControlEnabled;
			section.isWidowOrphanControlSet = isWidowOrphanControlSet;
			return section;
		}

		/// <summary>
		/// Clones the section together with its paragraphs
		/// </summary>
		public object CompleteClone()
		{
			// Copies the same settings as Clone, but takes headers and footers by CompleteCloneAll
			// and copies the body paragraphs too. The parent document is not set on the copy.
			Section section = new Section();
			if(ID != null)
				section.ID = ID;
			section.mIsAutoHyphenated = mIsAutoHyphenated;
			if(AdditionalEvenFooter != null)
				section.AdditionalEvenFooter = AdditionalEvenFooter.CompleteCloneAll() as HeaderFooter;
			if(AdditionalEvenHeader != null)
				section.AdditionalEvenHeader = AdditionalEvenHeader.CompleteCloneAll() as HeaderFooter;
			if(AdditionalOddFooter != null)
				section.AdditionalOddFooter = AdditionalOddFooter.CompleteCloneAll() as HeaderFooter;
			if(AdditionalOddHeader != null)
				section.AdditionalOddHeader = AdditionalOddHeader.CompleteCloneAll() as HeaderFooter;
			if(EvenFooter != null)
				section.EvenFooter = EvenFooter.CompleteCloneAll() as HeaderFooter;
			if(EvenHeader != null)
				section.EvenHeader = EvenHeader.CompleteCloneAll() as HeaderFooter;
			if(OddFooter != null)
				section.OddFooter = OddFooter.CompleteCloneAll() as HeaderFooter;
			if(OddHeader != null)
				section.OddHeader = OddHeader.CompleteCloneAll() as HeaderFooter;
			if(BackgroundImageFile != null)
				section.BackgroundImageFile = BackgroundImageFile;
			if(BackgroundColor != null)
				section.BackgroundColor = (Color)BackgroundColor.DeepClone();
			section.ColumnInfo = this.ColumnInfo.DeepClone() as ColumnInfo;
			section.PageCount = PageCount;
			section.HasColumnLine = HasColumnLine;
			section.pageCount = pageCount;
			section.maxHeight = maxHeight;
			section.StartingPageNumber = StartingPageNumber;
			section.BackgroundImageFixedWidth = BackgroundImageFixedWidth;
			section.BackgroundImageType = BackgroundImageType;
			section.FirstLineIndent = FirstLineIndent;
			if(this.GraphInfo != null)
				section.GraphInfo = this.GraphInfo.Clone() as GraphInfo;
			if(ID != null)
				section.ID = ID;
			section.IsBackgroundImageBlackWhite = IsBackgroundImageBlackWhite;
			section.IsDisabled = IsDisabled;
			section.IsLandscape = IsLandscape;
			section.IsSpaced = IsSpaced;
			section.IsNewPage = IsNewPage;
			section.PageRotatingAngle = PageRotatingAngle;
			section.IsPageNumberRestarted = IsPageNumberRestarted;
			if(this.PageInfo != null)
				section.PageInfo = this.PageInfo.Clone() as PageSetup;
			if(this.TextInfo != null)
				section.TextInfo = this.TextInfo.Clone() as TextInfo;
			section.IsWidowOrphanControlEnabled = IsWidowOrphanControlEnabled;
			section.isWidowOrphanControlSet = isWidowOrphanControlSet;
			if(this.Paragraphs != null)
				section.Paragraphs = new Paragraphs();

			if(this.Paragraphs != null)
			foreach(Paragraph para in this.Paragraphs)
			{
				// Heading is tested first, so a Heading is cloned as a Heading even if it would
				// also pass the Text test.
				if(para is Heading)
				{
					Heading heading = para as Heading;
					section.Paragraphs.Add(heading.CompleteClone() as Heading);
				}
				else if(para is Text && !para.IsAutoGenerated())
				{
					Text text = para as Text;
					section.Paragraphs.Add(text.CompleteClone() as Text);
				}
				else if(para is Graph)
				{
					Graph graph = para as Graph;
					section.Paragraphs.Add(graph.CompleteClone() as Graph);
				}
				else if(para is Image)
				{
					Image image = para as Image;
					section.Paragraphs.Add(image.CompleteClone() as Image);
				}
				else if(para is Table)
				{
					Table table = para as Table;
					section.Paragraphs.Add(table.CompleteClone() as Table);
				}
				else if(para is FloatingBox)
				{
					FloatingBox box = para as FloatingBox;
					section.Paragraphs.Add(box.CompleteClone() as FloatingBox);
				}
			}
			return section;
		}
		#endregion methods
	}

	/// <summary>
	/// Represent a collection of sections in the document.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]	
	public class Sections : System.Collections.CollectionBase
	{
		#region fields
		/// <summary>
		/// the parent Pdf instance which is owner of this collection
		/// </summary>
		private	Pdf	mPdf;
		#endregion fields

		/// <summary>
		/// initializes a new instance of Sections class
		/// </summary>
		public Sections() {}

		/// <summary>
		/// Adds a section to the collection
		/// </summary>
		/// <param name="section">section to be added to the collection.</param>
		public void Add(Section section)
		{
			//Don't convert this to 'Add()' 
			List.Add( section );

			// The parent is shared both ways. A section without a parent takes the collection's,
			// and a collection without one adopts the section's.
			if(section.ParentDocument() == null && ParentDocument() != null)
				section.ParentDocument(ParentDocument());

			if(ParentDocument() == null && section.ParentDocument() != null)
				ParentDocument(section.ParentDocument());
			// Positioning happens only when the added section is first in the list and the
			// document already has a current page.
			if(ParentDocument() != null && ParentDocument().CurrentPageObject() != null && IndexOf(section)==0)
				SectionBuilder.PositionSection(ParentDocument());
		}

		/// <summary>
		/// Creates a new section, adds it in collection and return.  
		/// </summary>
		/// <returns></returns>
		public Section Add()
		{
			// Create a new section
			Section  objSection = null;

			// With a parent, the new section copies the document's page, text and graph settings;
			// without one, it gets the built-in defaults.
			if(ParentDocument() != null)
			{
				objSection = new Section(this.ParentDocument());
				Add(objSection);

				//this will make sure that ability to create multiple section is not offered
				 objSection.ParentDocument(ParentDocument());

				if(ParentDocument().CurrentPageObject() != null && IndexOf(objSection) == 0)
					SectionBuilder.PositionSection(ParentDocument());
			}
			else
			{
				objSection  = new Section();
				Add(objSection);
			}

			return  objSection;
		}

		/// <summary>
		/// gets and sets the parent document
		/// </summary>
		internal Pdf ParentDocument()
		{
			return mPdf;
		}

		/// <summary>
		/// for internal use only!
		/// </summary>
		/// <param name="pdf"></param>
		internal void ParentDocument(Pdf pdf)
		{
			mPdf = pdf;
		}

		/// <summary>
		/// Inserts a section at a specified index in the collection
		/// </summary>
		/// <param name="index">Index where the section should be inserted</param>
		/// <param name="section">Section to insert</param>
		public void Insert(int index,Section section)
		{
			// Inserting is refused once the document has a current page object, since building has
			// started. Unlike Add, Insert does not attach the parent document to the section.
			if(this.ParentDocument() != null && this.ParentDocument().CurrentPageObject() != null)
				throw new System.ApplicationException("any modification operation on this section is not allow, since part of Pdf build");

			List.Insert(index,section);
		}

		/// <summary>
		/// inserts a new section after a specified section in the collection
		/// </summary>
		/// <param name="sectionToInsertAfter">Section to insert after</param>
		/// <param name="newSection">New section to insert</param>
		public void Insert(Section sectionToInsertAfter,  Section newSection)
		{
			if(this.ParentDocument() != null && this.ParentDocument().CurrentPageObject() != null)
				throw new System.ApplicationException("any modification operation on this section is not allow, since part of Pdf build");
		
			// If sectionToInsertAfter is not in the list, IndexOf gives -1 and the new section
			// goes to index 0.
			int intIndex = List.IndexOf(sectionToInsertAfter);
			List.Insert(intIndex+1, newSection);
		}

		/// <summary>
		/// Removes a section from the collection
		/// </summary>
		/// <param name="sectionToRemove">Section to remove</param>
		public void Remove(Section sectionToRemove)
		{
			// Unlike Insert, there is no check on whether building has started.
			List.Remove( sectionToRemove );
		}

		/// <summary>
		/// Copies the elements of the current collection to a one-dimensional
		/// System.Array instance, starting at the specified index of the target
		/// array.
		/// </summary>
		/// <param name="secArray">Destination Array</param>
		/// <param name="index">Index in Detination Array to start</param>
		public void CopyTo(Section[] secArray, int index)
		{
			List.CopyTo(secArray, index);
		}

		/// <summary>
		/// Gets the index of the specified section in the current
		/// collection
		/// </summary>
		/// <param name="section">Section whose index to find</param>
		/// <returns>index of the specified section in collection</returns>
		public int IndexOf(Section section)
		{
			return( List.IndexOf(section) );
		}

		/// <summary>
		/// Gets and sets the indexed element of the collection
		/// </summary>
		public Section this[int index]
		{
			get
			{
				// Out-of-range indexes throw ArgumentException, not ArgumentOutOfRangeException.
				if( index >= 0 && index < this.Count )
					return (Section)List[index];
				else
					throw new System.ArgumentException("invalid section index "+index);
			}
			set
			{
				// The setter only replaces an existing slot; it cannot append.
				if( index >= 0 && index < this.Count )
					List[index] = value;
				else
					throw new System.ArgumentException("invalid section index "+index);
			}
		}

		/// <summary>
		/// Gets and sets the indexed element of the collection with the specified tag/ID
		/// </summary>
		public Section this[string sectionID]
		{
			get
			{
				Section section = null;
				foreach(Section sec in this)
				{
					// The match is case-sensitive and culture-invariant. string.Compare treats two
					// nulls as equal, so a null sectionID matches the first section with no ID.
					// With duplicate IDs, the first one wins.
					if(string.Compare(sec.ID,sectionID,false,System.Globalization.CultureInfo.InvariantCulture)==0)
					{
						section = sec;
						break;
					}
				}

				if(section != null)
					return section;
				else
					throw new System.ArgumentException("invalid section id "+sectionID);
			}
			set
			{
				Section section = null;
				foreach(Section sec in this)
				{
					if(string.Compare(sec.ID,sectionID,false,System.Globalization.CultureInfo.InvariantCulture)==0)
					{
						section = sec;
						break;
					}
				}

				// Replaces the slot of the first match; the new section's ID need not equal
				// sectionID.
				if(section != null)
					List[List.IndexOf(section)] = value;
				else
					throw new System.ArgumentException("invalid section id "+sectionID);
			}
		}

	}



	/// <summary>
	/// Security
	/// security options of the document
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]	
	public class Security
	{
		#region fields
		/// <summary>
		/// boolean value of whether the document is encrypted by 128 bits
		/// </summary>
		private bool m_bIs128BitsEncrypted = true;

		/// <summary>
		/// User password of the encrypted document
		/// </summary>
		private string    m_strUserPassword     = null;	

		/// <summary>
		/// Master/owner password of the encrypted document 
		/// </summary>
		private string    m_strMasterPassword   = null;	

		/// <summary>
		/// Every permission starts allowed. Setting IsDefaultAllAllowed to false is the only path
		/// here that clears them together.
		/// </summary>
		private bool	m_isPrintingAllowed    = true;
		private bool    m_isContentsModifyingAllowed = true;
		private bool    m_isCopyingAllowed = true;
		private bool    m_isAnnotationsModifyingAllowed = true;
		private bool    m_isFormFillingAllowed = true;
		private bool    m_isScreenReadersAllowed = true;
		private bool    m_isDocumentAssemblyingAllowed = true;
		private bool    m_isDegradedPrintingAllowed = true;
		private bool	m_isDefaultAllAllowed = true;
		#endregion fields
		
		#region constructor
		/// <summary>
		/// Defaults are 128-bit encryption, no passwords and all permissions allowed.
		/// </summary>
		public Security()
		{
		}
		#endregion constructor	
		
		#region properties
		/// <summary>
		/// Gets and sets whether the PDF document will be encrypted by
		/// 128 bits or not. true means encrypted by 128 bits, otherwise
		/// 40bits.
		/// </summary>
		public bool Is128BitsEncrypted
		{
			get{return m_bIs128BitsEncrypted;}
			set{m_bIs128BitsEncrypted = value;}
		}

		/// <summary>
		/// Gets and sets the password of the user.  When the document
		/// is opened, the password need to be typed correctly to open the file
		/// </summary>
		public string UserPassword 
		{
			get{ return m_strUserPassword; }
			set{ m_strUserPassword = value; }
		}

		/// <summary>
		/// Gets and sets the password of the master/owner. Certain 
		/// digital signature actions require the password.  If this field is not set then
		/// anyone can access these features.
		/// </summary>
		public string MasterPassword 
		{
			get{ return m_strMasterPassword; }
			set{ m_strMasterPassword = value; }
		}

		/// <summary>
		/// Gets and sets whether to allow anyone printing this choosed
		/// member document. True means allowed any printing operation to this document,
		/// otherwise prohibited.
		/// </summary>
		public bool IsPrintingAllowed
		{
			get {return m_isPrintingAllowed;}
			set {m_isPrintingAllowed = value;}
		}

		/// <summary>
		/// Gets and sets whether to allow modifying the choosed member
		/// document. True means allowed any printing modification to the document,
		/// otherwise prohibited.
		/// </summary>
		public bool IsContentsModifyingAllowed
		{
			get {return m_isContentsModifyingAllowed;}
			set {m_isContentsModifyingAllowed = value;}
		}

		/// <summary>
		/// Gets and sets whether to allow copy any contents of the choosed
		/// member document. True means allowed any copying to the document, 
		/// otherwise prohibited.
		/// </summary>
		public bool IsCopyingAllowed
		{
			get{return m_isCopyingAllowed;}
			set{m_isCopyingAllowed = value;}
		}

		/// <summary>
		/// Gets and sets whether anyone is allowed modifying annotations
		/// of the choosed document. True means annotation modification allowed to 
		/// the document, otherwise prohibited.
		/// </summary>
		public bool IsAnnotationsModifyingAllowed 
		{
			get {return m_isAnnotationsModifyingAllowed;}
			set {m_isAnnotationsModifyingAllowed = value;}
		}

		/// <summary>
		/// Gets and sets whether to allow filling any forms of the choosed
		/// member document. True means allowed any form filling to the document,
		/// prohibited otherwise.
		/// </summary>
		public bool IsFormFillingAllowed 
		{
			get {return m_isFormFillingAllowed;}
			set {m_isFormFillingAllowed = value;}
		}

		/// <summary>
		/// Gets and sets whether the screen reader device is able to
		/// display the document to blind. True means allowed that the screen device
		/// can do that, false otherwise.
		/// </summary>
		public bool IsScreenReadersAllowed
		{
			get {return m_isScreenReadersAllowed;}
			set {m_isScreenReadersAllowed = value;}
		}


		/// <summary>
		/// Gets and sets whether anyone is allowed inserting or removing
		/// pages or altering bookmarks of the document. True means any operation
		/// to assemble the document is allowed, false otherwise.
		/// </summary>
		public bool IsDocumentAssemblyingAllowed 
		{
			get {return m_isDocumentAssemblyingAllowed;}
			set {m_isDocumentAssemblyingAllowed = value;}
		}

		/// <summary>
		/// Gets and sets whether anyone is able to print the document
		/// by a degraded (but less secure) manner. Ture means allowed to print with 
		/// less secure way, otherwise strictly restricted.
		/// </summary>
		public bool IsDegradedPrintingAllowed
		{
			get {return m_isDegradedPrintingAllowed;}
			set {m_isDegradedPrintingAllowed = value;}
		}

		/// <summary>
		/// Gets and sets whether anyone(including owners) is allowed to print, modify
		/// and copy the document. If initial value is set to true, then all members is 
		/// allowed, including copying, modifying and so on. If it set to false so all members
		/// are also set to false which means contrary to previous operation.
		/// </summary>
		public bool IsDefaultAllAllowed
		{
			get{return m_isDefaultAllAllowed;}
			set
			{
				// Setting false clears all eight permission switches at once. Setting true only
				// stores the flag and turns none of them back on. To allow only a few permissions,
				// set this to false first and then enable those switches, because the reverse
				// order wipes them.
				m_isDefaultAllAllowed = value;
				if(!m_isDefaultAllAllowed)
				{
					m_isCopyingAllowed = false;
					m_isDegradedPrintingAllowed = false;
					m_isDocumentAssemblyingAllowed = false;
					m_isFormFillingAllowed = false;
					m_isAnnotationsModifyingAllowed = false;
					m_isContentsModifyingAllowed = false;
					m_isPrintingAllowed = false;
					m_isScreenReadersAllowed = false;
				}
			}
		}
		#endregion properties
	}
}
