/*
 * Edits page layout and presentation of a loaded document. The properties only record settings:
 * zoom, rotation, target page size, alignment, a move offset, and transition and display timing.
 * Nothing touches the document until Save or ApplyChanges calls doWork. doWork runs
 * SetPageContents on each page in ProcessPages, or on every page when that array is null.
 * SetPageContents moves the page's content into a form XObject and draws it back through one
 * matrix that combines zoom, rotation, alignment and the move offset. It then resizes the page
 * boxes, moves annotations by the same matrix, and writes transition entries only for settings
 * whose dirty bit is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Forms;
using DraneZo.Operators;
using DraneZo.Annotations;

namespace DraneZo.Facades
{
	/// <summary>
	/// Page editor. This class is used for work with pages. 
	/// </summary>
	public sealed class PdfPageEditor : SaveableFacade
	{
		#region Transiton effects constant

		/// <summary>
		/// Transition codes accepted by TransitionType; PageTransition.BuildTransitionDictionary
		/// turns each code into the S, Dm, M and Di entries of the page's transition dictionary.
		/// </summary>
		public const int SPLITVOUT = 1;
		public const int SPLITHOUT = 2;

		public const int SPLITVIN = 3;
		public const int SPLITHIN = 4;

		public const int BLINDV = 5;
		public const int BLINDH = 6;

		public const int INBOX = 7;
		public const int OUTBOX = 8;

		public const int LRWIPE = 9;
		public const int RLWIPE = 10;
		public const int BTWIPE = 11;
		public const int TBWIPE = 12;

		public const int DISSOLVE = 13;

		public const int LRGLITTER = 14;
		public const int TBGLITTER = 15;
		public const int DGLITTER = 16; 

		#endregion

		#region Private Fields

		/// <summary>
		/// Bit flags combined into _dirty; nothing in this class clears them, so once a setter has
		/// run, every later doWork writes that entry to each processed page.
		/// </summary>
		private const int _TRANSITIONDURATION_DIRTY = 0x1;
		private const int _TRANSITION_DIRTY = 0x2;
		private const int _DISPLAYDURATION_DIRTY = 0x4;
		
		private int _dirty;

		/// <summary>
		/// Page number to rotation in degrees, consulted before the shared _rotation by
		/// GetRotationByPage.
		/// </summary>
		private Dictionary<int, int> _rotations = new Dictionary<int, int>();
		/// <summary>
		/// Null means every page is processed; an empty array means none are, which is the state
		/// ApplyChanges leaves behind.
		/// </summary>
		private int[] _pages;

		private int _transitionDuration;
		private int _transition;
		private int _displayDuration;

		private int _rotation;
		/// <summary>
		/// Used directly as a scale factor in SetPageContents, so 1 leaves the size unchanged and
		/// 0.5 draws content at half size.
		/// </summary>
		private float _zoom = 1;
		private PageSize _pageSize;

		private HorizontalAlignment _horizontalAlignment = HorizontalAlignment.Left;

		private VerticalAlignment _verticalAlignment = Pdf.VerticalAlignment.Bottom;

		/// <summary>
		/// Stays null until MovePosition is called, and SetPageContents adds it only when it is
		/// set.
		/// </summary>
		private Point movePoint;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfPageEditor"/> class.
		/// </summary>
		public PdfPageEditor()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfPageEditor"/> class.
		/// </summary>
		/// <param name="document"> Document implementation.</param>
		public PdfPageEditor(Document document) : base(document)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get or set duration of page transition.
		/// </summary>
		public int TransitionDuration
		{
			get
			{ 
				this.AssertDocument();
				return _transitionDuration; 
			}
			// Marks the value dirty even if it equals the current one, so assigning 0 still makes
			// doWork write a duration.
			set
			{
				this.AssertDocument();
				_dirty |= _TRANSITIONDURATION_DIRTY;
				_transitionDuration = value;
			}
		}
		
		/// <summary>
		/// Get or set transition type from <see cref="PdfPageEditor"/> predefined constants.
		/// </summary>
		public int TransitionType
		{
			get
			{ 
				this.AssertDocument();
				return _transition; 
			}
			// Setting any value marks the transition dirty; PageTransition maps unlisted codes to
			// an empty style name with no extra entries.
			set
			{
				this.AssertDocument();
				_dirty |= _TRANSITION_DIRTY;
				_transition = value;
			}
		}
		
		/// <summary>
		/// Get or set time to be page displayed.
		/// </summary>
		public int DisplayDuration
		{
			get
			{ 
				this.AssertDocument();
				return _displayDuration; 
			}
			// When dirty, the value is copied into each processed page's Duration property.
			set
			{
				this.AssertDocument();
				_dirty |= _DISPLAYDURATION_DIRTY;
				_displayDuration = value;
			}
		}

		/// <summary>
		/// Get or set edited pages array.
		/// </summary>
		public int[] ProcessPages
		{
			get
			{ 
				this.AssertDocument();
				return _pages; 
			}
			// Unlike the other setters this one does not call AssertDocument, so the pages can be
			// chosen before a document is bound.
			set
			{
				_pages = value;
			}
		}

		/// <summary>
		/// Get or set rotation for new document.
		/// </summary>
		public int Rotation
		{
			// A value that is not a multiple of 90 makes the getter re-read page 1's rotation and
			// store it; values set through the setter always pass validateRotation.
			get
			{
				this.AssertDocument();
				if (_rotation % 90 != 0)
				{
					this.AssertDocument();
					_rotation = Page.RotationToInt(this.Document.Pages[1].Rotate);
				}
				return _rotation;
			}
			set
			{
				this.AssertDocument();
				validateRotation(value);
				_rotation = value;
			}
		}

		/// <summary>
		/// Set or get page rotation for provided page.<para/>
		/// Key - page number, value - rotation for this page.
		/// </summary>
		public Dictionary<int, int> PageRotations
		{
			// Created lazily when null, so callers can add entries without assigning a dictionary
			// first.
			get
			{
				this.AssertDocument();
				if (_rotations == null)
				{
					_rotations = new Dictionary<int, int>();
				}
				return this._rotations;
			}
			set
			{
				// Every value is validated before the dictionary replaces the current one, so a
				// single non-multiple of 90 leaves the old dictionary in place.
				this.AssertDocument();
				validateRotation(value);
				this._rotations = value;
			}
		}

		/// <summary>
		/// Percent of page zoom.
		/// </summary>
		public float Zoom
		{
			get
			{ 
				this.AssertDocument();
				return _zoom;
			}
			set
			{
				_zoom = value;
			}
		}

		/// <summary>
		/// Page size instance that represented size of new document.
		/// </summary>
		public PageSize PageSize
		{
			// Lazily created as (-1, -1); once read, SetPageContents sees a non-null size, and
			// each -1 dimension falls back to that page's Rect.
			get
			{
				this.AssertDocument();
				if (_pageSize == null)
				{
					_pageSize = new PageSize(-1, -1);
				}
				return _pageSize;
			}
			set
			{
				this.AssertDocument();
				this._pageSize = value;
			}
		}

		/// <summary>
		/// Alignment of page(s).
		/// </summary>
		[Obsolete("Use HorizontalAlignment property")]
		public AlignmentType Alignment
		{
			// Maps the newer HorizontalAlignment enum back to AlignmentType; any value outside
			// Left, Center and Right throws PdfException.
			get
			{
				switch (HorizontalAlignment)
				{
					case HorizontalAlignment.Left:
						return AlignmentType.Left;
					case HorizontalAlignment.Center:
						return AlignmentType.Center;
					case HorizontalAlignment.Right:
						return AlignmentType.Right;
				}
				throw new PdfException("Unknown alignment setting");
			}
			// Matches on the enum's name, so only Center, Left and Right are accepted; anything
			// else throws NotSupportedException.
			set
			{
				switch (value.ToString())
				{
					case "Center" :
						HorizontalAlignment = HorizontalAlignment.Center;
						return;
					case "Left" :
						HorizontalAlignment = HorizontalAlignment.Left;
						return;
					case "Right" :
						HorizontalAlignment = HorizontalAlignment.Right;
						return;
				}
				throw new System.NotSupportedException("HorizontalAlignment type is not supported");
			}
		}

		/// <summary>
		/// Horizontal alignment.
		/// </summary>
		public HorizontalAlignment HorizontalAlignment
		{
			get
			{ 
				this.AssertDocument();
				return _horizontalAlignment; 
			}
			set
			{
				this.AssertDocument();
				_horizontalAlignment = value;
			}
		}

		/// <summary>
		/// Vertical alignment.
		/// </summary>
		[Obsolete("Use VerticalAlignment property")]
		public VerticalAlignmentType VerticalAlignment
		{
			// VerticalAlignment.None has no case here, so reading this after an unknown value was
			// set throws PdfException.
			get
			{
				switch (VerticalAlignmentType)
				{
					case Pdf.VerticalAlignment.Top:
						return Facades.VerticalAlignmentType.Top;
					case Pdf.VerticalAlignment.Center:
						return Facades.VerticalAlignmentType.Center;
					case Pdf.VerticalAlignment.Bottom:
						return Facades.VerticalAlignmentType.Bottom;
				}
				throw new PdfException("Unknown vertical alignment setting");
			}
			// Unlike the horizontal setter, an unrecognised name does not throw but selects
			// VerticalAlignment.None, which SetPageContents treats like Bottom (offset 0).
			set
			{
				switch (value.ToString())
				{
					case "Center" :
						VerticalAlignmentType = Pdf.VerticalAlignment.Center;
						return;
					case "Top" :
						VerticalAlignmentType = Pdf.VerticalAlignment.Top;
						return;
					case "Bottom" :
						VerticalAlignmentType = Pdf.VerticalAlignment.Bottom;
						return;
					default :
						VerticalAlignmentType = Pdf.VerticalAlignment.None;
						return;
				}
			}
		}

		/// <summary>
		/// Vertical alignment.
		/// </summary>
		public VerticalAlignment VerticalAlignmentType
		{
			get
			{ 
				this.AssertDocument();
				return _verticalAlignment; 
			}
			set
			{
				this.AssertDocument();
				this._verticalAlignment = value;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Replaces rather than accumulates the offset; it is added after alignment, so
		/// MovePosition(10, 20) with a centred X of 150 shifts the content to 160.
		/// </summary>
		public void MovePosition(float moveX, float moveY)
		{
			this.AssertDocument();
			movePoint = new Point(moveX, moveY);
		}

		/// <summary>
		/// Get count of pages.
		/// </summary>
		/// <returns>Count of pages.</returns>
		public int GetPages()
		{
			this.AssertDocument();
			return ((Document)this.Document).Pages.Count;
		}
		
		/// <summary>
		/// Get size of defined page.
		/// </summary>
		/// <param name="page">Number of page.</param>
		/// <returns>Size of page.</returns>
		public PageSize GetPageSize(int page)
		{
			this.AssertDocument();

			// The page's Rect is read here, but the size comes from the box chosen below.
			Rectangle rect = ((Document)this.Document).Pages[page].Rect;
            IDocumentModel pageModel = ((Document)this.Document).Pages[page].hidf.__n21826b8fab7fbfe4f3fe3ae9();
            IRectangleNode box = null;
            // The same preference order as GetRotatedBox: __n5ea19b486ceec4400a99e4ff wins
            // whenever both boxes are present.
            if (pageModel.__n5ea19b486ceec4400a99e4ff() != null)
                box = pageModel.__n5ea19b486ceec4400a99e4ff();
            else if (pageModel.__n8ca9a617169c9e4543445eee() != null)
                box = pageModel.__n8ca9a617169c9e4543445eee();
            else
                throw new ArgumentException("Unable to get page size!");
            // Math.Abs keeps each dimension positive whichever of the two coordinates is larger.
            double width = (double)Math.Abs(box.Yellow() - box.__n01e2dceec16482cba466335c());
            double height = (double)Math.Abs(box.Black() - box.Magenta());
			
			// Swaps once per 90 degrees, so a 612 x 792 box on a page rotated 90 or 270 returns
			// 792 x 612, and at 180 it swaps twice and returns the original size.
			for (int i = Page.RotationToInt(((Document)this.Document).Pages[page].Rotate); i > 0; i -= 90)
			{
				double temp = width;
				width = height;
				height = temp;
			}

			return new PageSize((float)width, (float)height);
		}

		/// <summary>
		/// Get rotation for defined page.
		/// </summary>
		/// <param name="page">Page number.</param>
		/// <returns>Page rotation.</returns>
		public int GetPageRotation(int page)
		{
			this.AssertDocument();
			return Page.RotationToInt(((Document)this.Document).Pages[page].Rotate);
		}

		/// <summary>
		/// pageBoxName must match one of the five names exactly, case included, so "cropbox" throws
		/// ArgumentException.
		/// </summary>
		public System.Drawing.Rectangle GetPageBoxSize(int page, string pageBoxName)
		{
			this.AssertDocument();
			switch(pageBoxName)
			{
				case "TrimBox":
					return this.RectangleToDrawingRectangle(((Document)this.Document).Pages[page].TrimBox);
				case "ArtBox":
					return this.RectangleToDrawingRectangle(((Document)this.Document).Pages[page].ArtBox);
				case "BleedBox":
					return this.RectangleToDrawingRectangle(((Document)this.Document).Pages[page].BleedBox);
				case "CropBox":
					return this.RectangleToDrawingRectangle(((Document)this.Document).Pages[page].CropBox);
				case "MediaBox":
					return this.RectangleToDrawingRectangle(((Document)this.Document).Pages[page].MediaBox);
				default:
					throw new ArgumentException(string.Format("Unknown box {0} is passed", pageBoxName));
			}
		}

		/// <summary>
		/// Save document to provided file.
		/// </summary>
		/// <param name="outputFile">Path to output file.</param>
		public override void Save(string outputFile)
		{
			// doWork runs on every Save, so saving twice with the same ProcessPages wraps those
			// pages a second time.
			this.doWork();
			base.Save(outputFile);
		}

		/// <summary>
		/// Save document to provided stream.
		/// </summary>
		/// <param name="outputStream">Destination stream.</param>
		public override void Save(Stream outputStream)
		{
			this.doWork();
			base.Save(outputStream);
		}

		/// <summary>
		/// Apply changes to selected pages.
		/// </summary>
		public void ApplyChanges()
		{
			// Applies the settings now, then empties the page list so a following Save writes the
			// document without transforming pages again.
			this.doWork();
			this._pages = new int[0];
		}
		#endregion

		#region Private Methods

		private void doWork()
		{
			this.AssertDocument();

			if (this._pages == null)
			{
				for (int i = 1; i <= ((Document)this.Document).Pages.Count; i++)
				{
					this.SetPageContents(i);
				}
			}
			else
			{
				foreach (int i in _pages)
				{
					this.SetPageContents(i);
				}
			}
		}
		
		/// <summary>
		/// A per-page entry overrides _rotation, and the result is reduced mod 360, so an entry of
		/// 450 yields 90.
		/// </summary>
		private int GetRotationByPage(int page)
		{
			int rotat = _rotation; 
			if (PageRotations.ContainsKey(page))
			{
				rotat = PageRotations[page];
			}
			return rotat % 360;
		}

		/// <summary>
		/// True when the named entry is present in the page's hidf collection; SetPageContents uses
		/// it so it only resets boxes the page already defines.
		/// </summary>
		internal static bool HasPageResource(Page page, string key)
		{
			return page.hidf.__n60ce7a6f460d0f6727ed136b()[key] != null;
		}

		/// <summary>
		/// Builds a Rectangle from the node's four values in a fixed order, passing true as the
		/// final argument.
		/// </summary>
		private static Rectangle RectReplaceByNonZero(IRectangleNode rect)
		{
			return new Rectangle(rect.__n01e2dceec16482cba466335c(), rect.Magenta(), rect.Yellow(), rect.Black(), true);
		}

		/// <summary>
		///Получения основной информации по странице. В итоге служит для получения boundingbox и дальнейшей работы с содержимым содержимым. 
		/// </summary>
		internal static Rectangle GetRotatedBox(Page page)
		{
			// The second check runs after the first and overwrites it, so
			// __n5ea19b486ceec4400a99e4ff takes priority when both are present.
			IRectangleNode rect = null;
			if(page.hidf.__n21826b8fab7fbfe4f3fe3ae9().__n8ca9a617169c9e4543445eee() != null)
			{
				rect = page.hidf.__n21826b8fab7fbfe4f3fe3ae9().__n8ca9a617169c9e4543445eee();
			}
			if(page.hidf.__n21826b8fab7fbfe4f3fe3ae9().__n5ea19b486ceec4400a99e4ff() != null)
			{
				rect = page.hidf.__n21826b8fab7fbfe4f3fe3ae9().__n5ea19b486ceec4400a99e4ff();
			}
			Rectangle boxOriginal=RectReplaceByNonZero(rect);
			
			// Rotating a box of the same size anchored at the origin shows how far the rotation
			// pushes it off the origin; subtracting that lower-left corner from E and F moves the
			// rotated result back to start at (0, 0).
			Matrix m2_forward = Matrix.Rotation(-Matrix.GetAngle(page.Rotate));
			Rectangle bMatM2=new Rectangle(0,0,boxOriginal.Width,boxOriginal.Height,true);
			bMatM2=m2_forward.Transform(bMatM2);
			m2_forward.E-=bMatM2.LowerLeftX;
			m2_forward.F-=bMatM2.LowerLeftY;
			boxOriginal=m2_forward.Transform(boxOriginal);
			return boxOriginal;
		}

		private void SetPageContents(int page)
		{
			// The page content becomes a form, and the form's own operators are wrapped in a
			// save/restore pair so its graphics state cannot leak into the operators appended
			// later.
			XForm pageForm = XForm.CreateNewForm(((Document)this.Document).Pages[page], (Document)this.Document);

			pageForm.Contents.Insert(1, new GSave());
			pageForm.Contents.Add(new GRestore());

			((Document)this.Document).Pages[page].Resources.Forms.Add(pageForm);


			// Read before MediaBox is replaced further down, so the form keeps the page's original
			// extent as its bounding box.
			pageForm.BBox = ((Document)this.Document).Pages[page].MediaBox;
			((Document)this.Document).Pages[page].higi();

			// Zoom only; the translation in E and F is filled in after rotation and alignment are
			// known.
			Matrix matrix = new Matrix(new double[]{_zoom, 0, 0, _zoom, 0,0 });

			// Negative degrees converted to radians, so a rotation of 90 turns the content by
			// -pi/2.
			int rot = this.GetRotationByPage(page);
			Matrix temp = Matrix.Rotation(Math.PI / 180 * -rot);
			matrix = temp.Multiply(matrix);

			Rectangle originalBox= GetRotatedBox(((Document)this.Document).Pages[page]);

			// bMat is rotated but unscaled and sizes the new page when no PageSize was read;
			// bScale is rotated and scaled, and its lower-left corner is cancelled so the drawn
			// content starts at the origin.
			Rectangle bMatOriginal=new Rectangle(originalBox.LowerLeftX,originalBox.LowerLeftY,originalBox.UpperRightX,originalBox.UpperRightY,true);
			Rectangle bMat=temp.Transform(bMatOriginal);
			Rectangle bScale=matrix.Transform(bMatOriginal);
			matrix.E=-bScale.LowerLeftX;
			matrix.F=-bScale.LowerLeftY;
			PageSize newPageSize;

			if(_pageSize != null)
			{
				newPageSize = new PageSize(_pageSize.Width, _pageSize.Height);
			}
			else
			{
				newPageSize = new PageSize((float)bMat.Width, (float)bMat.Height);
			}
			// -1 is the marker left by the PageSize getter; it is replaced by that page's own Rect
			// dimension.
			if (newPageSize.Width == -1)
			{
				newPageSize.Width =(float)((Document)this.Document).Pages[page].Rect.Width;
			}
			if (newPageSize.Height == -1)
			{
				newPageSize.Height = (float)((Document)this.Document).Pages[page].Rect.Height;
			}

			PageSize originalPageSize = new PageSize((float)bScale.Width, (float)bScale.Height);
			Point position = new Point(0,0);

			// Left and Bottom leave the offset at 0; for example, a new width of 600 with content
			// 300 wide gives X = 150 for Center and 300 for Right.
			switch (this._horizontalAlignment)
			{
				case HorizontalAlignment.Right:
					position.X = newPageSize.Width - originalPageSize.Width;
					break;
				case HorizontalAlignment.Center:
					position.X = (newPageSize.Width - originalPageSize.Width) / 2;
					break;
			}

			switch (this._verticalAlignment)
			{
				case Pdf.VerticalAlignment.Top:
					position.Y = newPageSize.Height - originalPageSize.Height;
					break;
				case Pdf.VerticalAlignment.Center:
					position.Y = (newPageSize.Height - originalPageSize.Height) / 2;
					break;
			}

			matrix.E =matrix.E+ position.X;
			matrix.F =matrix.F+ position.Y;
			if (movePoint != null)
			{
				matrix.E = matrix.E + movePoint.X;
				matrix.F = matrix.F + movePoint.Y;
			}

			// For pages displayed at 90 or 270 degrees, width and height are swapped before they
			// are stored in MediaBox.
			if (((Document)this.Document).Pages[page].Rotate == Pdf.Rotation.on270 || ((Document)this.Document).Pages[page].Rotate == Pdf.Rotation.on90)
			{
				newPageSize = new PageSize(newPageSize.Height, newPageSize.Width);
			}

			((Document)this.Document).Pages[page].MediaBox = 
				new Rectangle(0, 0, newPageSize.Width, newPageSize.Height, true);

			// Only boxes the page already has are reset to the new size; missing ones stay absent.
			if (HasPageResource(((Document)this.Document).Pages[page], "CropBox"))
			{
				((Document)this.Document).Pages[page].CropBox = 
					new Rectangle(0, 0, newPageSize.Width, newPageSize.Height, true);
			}

			if (HasPageResource(((Document)this.Document).Pages[page], "ArtBox"))
			{
				((Document)this.Document).Pages[page].ArtBox = 
					new Rectangle(0, 0, newPageSize.Width, newPageSize.Height, true);
			}

			if (HasPageResource(((Document)this.Document).Pages[page], "BleedBox"))
			{
				((Document)this.Document).Pages[page].BleedBox = 
					new Rectangle(0, 0, newPageSize.Width, newPageSize.Height, true);
			}

			if (HasPageResource(((Document)this.Document).Pages[page], "TrimBox"))
			{
				((Document)this.Document).Pages[page].TrimBox = 
					new Rectangle(0, 0, newPageSize.Width, newPageSize.Height, true);
			}
			
			// set transitions params
			if ((this._dirty & _TRANSITION_DIRTY) != 0)
			{
				// The duration is applied only if TransitionDuration was set; otherwise
				// PageTransition keeps its default of 1.
				PageTransition pageTransition = new PageTransition(this.Document, this.TransitionType);
				if ((this._dirty & _TRANSITIONDURATION_DIRTY) != 0)
				{
					pageTransition.SetDuration(TransitionDuration);
				}
				((Document)this.Document).Pages[page].hifr(pageTransition.BuildTransitionDictionary());
			}

			if ((this._dirty & _DISPLAYDURATION_DIRTY) != 0)
			{
				((Document)this.Document).Pages[page].Duration = DisplayDuration;
			}

			// Draws the form through the combined matrix inside its own save/restore pair,
			// appended after the existing page contents.
			List<Operator> operators = new List<Operator>();
			operators.Add(new GSave());
			operators.Add(new ConcatenateMatrix(matrix));
			operators.Add(new Do(pageForm.Name));
			operators.Add(new GRestore());


			
			((Document)this.Document).Pages[page].Contents.Add(operators);

            // Annotations are moved by the same matrix as the content, so they stay over the area
            // they covered before.
            foreach (Annotation annot in ((Document)this.Document).Pages[page].Annotations)
			{
				annot.Rect = matrix.Transform(annot.Rect);

				foreach (string s in annot.Appearance.Keys)
				{
					XForm form = annot.Appearance[s];
					var oldMatr = form.Matrix;
					
					if(oldMatr == null)
						oldMatr = new Matrix();
					
					form.hkxn.__n60ce7a6f460d0f6727ed136b().Contains("BBox");

					// Prepends the page matrix to each appearance form's existing matrix, using
					// identity when the form has none.
					form.Matrix = matrix.Multiply(oldMatr);
				}
			}

		}
		
		/// <summary>
		/// Accepts any multiple of 90, including negatives and values of 360 or more;
		/// GetRotationByPage reduces them later.
		/// </summary>
		private void validateRotation(int rot)
		{
			if (rot % 90 != 0)
			{
				throw new ArgumentException("Only 90 degree angle is supported");
			}
		}

		/// <summary>
		/// Every value must be a multiple of 90, and each key is also looked up in the document's
		/// pages.
		/// </summary>
		private void validateRotation(Dictionary<int, int> rotations)
		{
			int lPage;
			foreach (int page in rotations.Keys)
			{
				int rot = rotations[page];
				this.validateRotation(rot);

				lPage = page;
				Page checkedPage = ((Document)(this.Document)).Pages[lPage];
			}
		}

		/// <summary>
		/// The casts truncate toward zero, so a lower-left X of 612.7 becomes 612.
		/// </summary>
		private System.Drawing.Rectangle RectangleToDrawingRectangle(Rectangle rect)
		{
			return new System.Drawing.Rectangle((int)rect.LowerLeftX, (int)rect.LowerLeftY, (int)rect.Width, (int)rect.Height);
		}
		#endregion

		#region Inner class

		/// <summary>
		/// Holds the transition code and duration for one page and builds the transition dictionary
		/// that SetPageContents passes to hifr.
		/// </summary>
		private sealed class PageTransition
        {
			#region Fields

			public int TransitionStyle;
			public Document m_document;
			/// <summary>
			/// Used as the D entry whenever the caller does not call SetDuration.
			/// </summary>
			public int Duration = 1;

			#endregion

			#region Constructors

			public PageTransition(Document a_document, int a_transitionType)
			{
				this.TransitionStyle = a_transitionType;
				this.m_document = a_document;
			}
			#endregion

			#region Public methods

			public int GetDuration()
			{
				return this.Duration;
			}

			public void SetDuration(int a_duration)
			{
				this.Duration = a_duration;
			}

			public INamedNodeCollection BuildTransitionDictionary()
			{
				string type_name = string.Empty;
				// Every dictionary gets Type Trans, the duration as D, and S from the switch
				// below; an unlisted code leaves type_name at its initial empty value.
				PdfDictionary dictionary = new PdfDictionary((INodeContainer)this.m_document.coreDocument.__ncbd6926d3dff3920e619abe1());
				dictionary.Add("Type", new PdfName("Trans"));
				dictionary.Add("D", new PdfNumber((double)this.Duration));
				
				string transType = null;
				string direction = null;
				PdfNumber angle = null;
		switch (TransitionStyle)
		{
			case PdfPageEditor.SPLITVOUT:
				type_name = "Split";
				transType = "V";
				direction = "O";
				break;
			case PdfPageEditor.SPLITHOUT:
				type_name = "Split";
				transType = "H";
				direction = "O";
				break;
			case PdfPageEditor.SPLITVIN:
				type_name = "Split";
				transType = "V";
				direction = "I";
				break;
			case PdfPageEditor.SPLITHIN:
				type_name = "Split";
				transType = "H";
				direction = "I";
				break;
			case PdfPageEditor.BLINDV:
				type_name = "Blinds";
				transType = "V";
				break;
			case PdfPageEditor.BLINDH:
				type_name = "Blinds";
				transType = "H";
				break;
			case PdfPageEditor.INBOX:
				type_name = "Box";
				direction = "I";
				break;
			case PdfPageEditor.OUTBOX:
				type_name = "Box";
				direction = "O";
				break;
			case PdfPageEditor.LRWIPE:
				type_name = "Wipe";
				// Di angles follow the constant names: 0 for left to right, 90 for bottom to top,
				// 180 for right to left, 270 for top to bottom, and 315 for the diagonal glitter.
				angle = new PdfNumber(0d);
				break;
			case PdfPageEditor.RLWIPE:
				type_name = "Wipe";
				angle = new PdfNumber(180d);
				break;
			case PdfPageEditor.BTWIPE:
				type_name = "Wipe";
				angle = new PdfNumber(90d);
				break;
			case PdfPageEditor.TBWIPE:
				type_name = "Wipe";
				angle = new PdfNumber(270d);
				break;
			case PdfPageEditor.DISSOLVE:
				type_name = "Dissolve";
				break;
			case PdfPageEditor.LRGLITTER:
				type_name = "Glitter";
				angle = new PdfNumber(0d);
				break;
			case PdfPageEditor.TBGLITTER:
				type_name = "Glitter";
				angle = new PdfNumber(270d);
				break;
			case PdfPageEditor.DGLITTER:
				type_name = "Glitter";
				angle = new PdfNumber(315d);
				break;
		}
		dictionary.Add("S", new PdfName(type_name));
		// Each optional entry is added only when the chosen style set it, so Dissolve ends with
		// just Type, D and S.
		if (transType != null)
		{
			dictionary.Add("Dm", new PdfName(transType));	// dimension
		}
		if (direction != null)
		{
			dictionary.Add("M", new PdfName(direction));
		}
		if (angle != null)
		{
			dictionary.Add("Di", angle);	// direction of movement
		}
				return dictionary;
			}
			#endregion
		}
		#endregion
	}
}
