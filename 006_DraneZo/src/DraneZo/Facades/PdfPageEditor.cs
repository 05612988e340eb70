/*
 * Applies layout and presentation edits to the pages of a bound document. Properties only record
 * zoom, a global or per-page rotation, a target size, alignment, an offset and transition or
 * display timing. Nothing changes on a page until ApplyChanges or Save calls ApplyToPages. For
 * each selected page, ProcessPage turns the current content into an XForm and resets the page. It
 * then draws the form once through a single matrix built from zoom, rotation, alignment and
 * offset, resizes the page boxes, and moves the annotations with the same matrix. Most accessors
 * call AssertDocument first, so a document must be bound before use.
 */
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
namespace DraneZo.Facades
{
	public sealed class PdfPageEditor : SaveableFacade
	{
		/// <summary>
		/// Transition effect codes for TransitionType. BuildDictionary handles codes 1 to 16 by
		/// name; any other code keeps only the default effect value and adds no direction or angle
		/// entries.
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

		/// <summary>
		/// Bit flags recording which timing setters ran: 1 for TransitionDuration, 2 for
		/// TransitionType and 4 for DisplayDuration. Bits are only ever ORed in, so once set, a
		/// property is written by every later apply.
		/// </summary>
		private int changedProperties;

		private int displayDuration;

		private int transitionType;

		private int transitionDuration;

		/// <summary>
		/// A null value means every page from 1 to Pages.Count. ApplyChanges replaces it with an
		/// empty array, so later applies touch no page until this is set again.
		/// </summary>
		private int[] processPages;

		private int rotation;

		/// <summary>
		/// Per-page overrides keyed by 1-based page number. GetRotationAngle uses an entry here in
		/// place of the global rotation.
		/// </summary>
		private Dictionary<int, int> pageRotations = new Dictionary<int, int>();

		private float zoom = 1f;

		/// <summary>
		/// When null, ProcessPage sizes the page from the rotated content bounds. A width or height
		/// of -1 means that the page Rect's dimension is used instead.
		/// </summary>
		private PageSize targetPageSize;

		private HorizontalAlignment horizontalAlignment = DraneZo.HorizontalAlignment.Left;

		private VerticalAlignment verticalAlignment = DraneZo.VerticalAlignment.Bottom;

		private Point offset;

		/// <summary>
		/// Builds one page's transition dictionary from an effect code and a duration. The duration
		/// stays at 1 unless TransitionDuration was set.
		/// </summary>
		private sealed class TransitionWriter
		{
			public int EffectCode;

			public Document SourceDocument;

			public int DurationSeconds = 1;

			public TransitionWriter(Document document, int effectCode)
			{
				EffectCode = effectCode;
				SourceDocument = document;
			}

			public int GetDuration()
			{
				return DurationSeconds;
			}

			public void SetDuration(int seconds)
			{
				DurationSeconds = seconds;
			}

			/// <summary>
			/// Two fixed entries are written first, then one effect entry, then optional extras
			/// chosen by the code. Codes 1 to 4 add two extra entries, 5 and 6 add only the first,
			/// and 7 and 8 add only the second. Codes 9 to 12 and 14 to 16 add an angle. For
			/// example, code 10 shares its effect name with 9, 11 and 12 and adds an angle of 180.
			/// </summary>
			public INamedValueMap BuildDictionary()
			{
				DictionaryNode dictionary = new DictionaryNode(
					(DocumentContext)SourceDocument.rawDocument.GetContext());
				dictionary.SetChild(MessageLookup.GetString(1580725613),
					new PathReference(MessageLookup.GetString(1580232095)));
				dictionary.SetChild(MessageLookup.GetString(1580717241),
					new NumericValue4((double)DurationSeconds));
				string value = string.Empty;
				string text = null;
				string text2 = null;
				NumericValue4 angle = null;
				switch (EffectCode)
				{
				case 1:
					value = MessageLookup.GetString(1581095749);
					text = MessageLookup.GetString(1580565914);
					text2 = MessageLookup.GetString(1580565986);
					break;
				case 2:
					value = MessageLookup.GetString(1581095749);
					text = MessageLookup.GetString(1580565810);
					text2 = MessageLookup.GetString(1580565986);
					break;
				case 3:
					value = MessageLookup.GetString(1581095749);
					text = MessageLookup.GetString(1580565914);
					text2 = MessageLookup.GetString(1580727643);
					break;
				case 4:
					value = MessageLookup.GetString(1581095749);
					text = MessageLookup.GetString(1580565810);
					text2 = MessageLookup.GetString(1580727643);
					break;
				case 5:
					value = MessageLookup.GetString(1581095789);
					text = MessageLookup.GetString(1580565914);
					break;
				case 6:
					value = MessageLookup.GetString(1581095789);
					text = MessageLookup.GetString(1580565810);
					break;
				case 7:
					value = MessageLookup.GetString(1580287559);
					text2 = MessageLookup.GetString(1580727643);
					break;
				case 8:
					value = MessageLookup.GetString(1580287559);
					text2 = MessageLookup.GetString(1580565986);
					break;
				case 9:
					value = MessageLookup.GetString(1581095802);
					angle = new NumericValue4(0.0);
					break;
				case 10:
					value = MessageLookup.GetString(1581095802);
					angle = new NumericValue4(180.0);
					break;
				case 11:
					value = MessageLookup.GetString(1581095802);
					angle = new NumericValue4(90.0);
					break;
				case 12:
					value = MessageLookup.GetString(1581095802);
					angle = new NumericValue4(270.0);
					break;
				case 13:
					value = MessageLookup.GetString(1581095701);
					break;
				case 14:
					value = MessageLookup.GetString(1581095722);
					angle = new NumericValue4(0.0);
					break;
				case 15:
					value = MessageLookup.GetString(1581095722);
					angle = new NumericValue4(270.0);
					break;
				case 16:
					value = MessageLookup.GetString(1581095722);
					angle = new NumericValue4(315.0);
					break;
				}
				dictionary.SetChild(MessageLookup.GetString(1580566002), new PathReference(value));
				if (text != null)
				{
					dictionary.SetChild(MessageLookup.GetString(1581182575), new PathReference(text));
				}
				if (text2 != null)
				{
					dictionary.SetChild(MessageLookup.GetString(1580565970), new PathReference(text2));
				}
				if (angle != null)
				{
					dictionary.SetChild(MessageLookup.GetString(1581182566), angle);
				}
				return dictionary;
			}
		}

		public PdfPageEditor()
		{
		}

		public PdfPageEditor(Document document)
			: base(document)
		{
		}

		/// <summary>
		/// Written to pages only when TransitionType was also set, because ProcessPage checks bit 2
		/// before it looks at bit 1.
		/// </summary>
		public int TransitionDuration
		{
			get
			{
				AssertDocument();
				return transitionDuration;
			}
			set
			{
				AssertDocument();
				changedProperties |= 1;
				transitionDuration = value;
			}
		}

		public int TransitionType
		{
			get
			{
				AssertDocument();
				return transitionType;
			}
			set
			{
				AssertDocument();
				changedProperties |= 2;
				transitionType = value;
			}
		}

		/// <summary>
		/// Copied into page.Duration during apply once it has been set, without depending on any
		/// transition setting.
		/// </summary>
		public int DisplayDuration
		{
			get
			{
				AssertDocument();
				return displayDuration;
			}
			set
			{
				AssertDocument();
				changedProperties |= 4;
				displayDuration = value;
			}
		}

		public int[] ProcessPages
		{
			get
			{
				AssertDocument();
				return processPages;
			}
			set
			{
				processPages = value;
			}
		}

		public int Rotation
		{
			get
			{
				AssertDocument();
				// A negative multiple of 90, such as -90, passes validation and is returned as set.
				// Only a value that is not a multiple of 90 is replaced by the rotation of Pages[1].
				if (rotation % 90 != 0)
				{
					AssertDocument();
					rotation = Page.RotationToInt(Document.Pages[1].Rotate);
				}
				return rotation;
			}
			set
			{
				AssertDocument();
				// Throws for angles that are not multiples of 90. Values such as -90 or 450 pass,
				// and GetRotationAngle later reduces them modulo 360.
				ValidateRotation(value);
				rotation = value;
			}
		}

		public Dictionary<int, int> PageRotations
		{
			get
			{
				AssertDocument();
				if (pageRotations == null)
				{
					pageRotations = new Dictionary<int, int>();
				}
				return pageRotations;
			}
			set
			{
				AssertDocument();
				// Validates every value and indexes Document.Pages with every key, so a bad angle,
				// or whatever the Pages indexer does with a bad page number, surfaces here rather
				// than during apply.
				ValidateRotations(value);
				pageRotations = value;
			}
		}

		public float Zoom
		{
			get
			{
				AssertDocument();
				return zoom;
			}
			set
			{
				zoom = value;
			}
		}

		public PageSize PageSize
		{
			get
			{
				AssertDocument();
				// Reading this property creates a (-1, -1) size. That switches ProcessPage from
				// using the rotated content bounds to using the page Rect for both dimensions.
				if (targetPageSize == null)
				{
					targetPageSize = new PageSize(-1f, -1f);
				}
				return targetPageSize;
			}
			set
			{
				AssertDocument();
				targetPageSize = value;
			}
		}

		[Obsolete("Use HorizontalAlignment property")]
		public AlignmentType Alignment
		{
			get
			{
				// Any HorizontalAlignment other than Left, Center or Right throws a PdfException.
				switch (HorizontalAlignment)
				{
				case HorizontalAlignment.Left:
					return AlignmentType.Left;
				case HorizontalAlignment.Center:
					return AlignmentType.Center;
				case HorizontalAlignment.Right:
					return AlignmentType.Right;
				default:
					throw new PdfException(MessageLookup.GetString(1581216479));
				}
			}
			set
			{
				// The enum's name is compared with three looked-up strings, and a name that
				// matches none of them throws NotSupportedException.
				string text = value.ToString();
				if (text == MessageLookup.GetString(1581227037))
				{
					HorizontalAlignment = HorizontalAlignment.Center;
					return;
				}
				if (text == MessageLookup.GetString(1581166661))
				{
					HorizontalAlignment = HorizontalAlignment.Left;
					return;
				}
				if (text == MessageLookup.GetString(1581166686))
				{
					HorizontalAlignment = HorizontalAlignment.Right;
					return;
				}
				throw new NotSupportedException(MessageLookup.GetString(1581216482));
			}
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				AssertDocument();
				return horizontalAlignment;
			}
			set
			{
				AssertDocument();
				horizontalAlignment = value;
			}
		}

		[Obsolete("Use VerticalAlignment property")]
		public VerticalAlignmentType VerticalAlignment
		{
			get
			{
				switch (VerticalAlignmentType)
				{
				case DraneZo.VerticalAlignment.Top:
					return DraneZo.Facades.VerticalAlignmentType.Top;
				case DraneZo.VerticalAlignment.Center:
					return DraneZo.Facades.VerticalAlignmentType.Center;
				case DraneZo.VerticalAlignment.Bottom:
					return DraneZo.Facades.VerticalAlignmentType.Bottom;
				default:
					throw new PdfException(MessageLookup.GetString(1581216479));
				}
			}
			set
			{
				// Unlike the horizontal variant, an unmatched name does not throw; it falls back
				// to None. ProcessPage then leaves the vertical shift at 0, just as for Bottom.
				string text = value.ToString();
				if (text == MessageLookup.GetString(1581218582))
				{
					VerticalAlignmentType = DraneZo.VerticalAlignment.Top;
				}
				else if (text == MessageLookup.GetString(1581168514))
				{
					VerticalAlignmentType = DraneZo.VerticalAlignment.Bottom;
				}
				else if (text == MessageLookup.GetString(1581227037))
				{
					VerticalAlignmentType = DraneZo.VerticalAlignment.Center;
				}
				else
				{
					VerticalAlignmentType = DraneZo.VerticalAlignment.None;
				}
			}
		}

		public VerticalAlignment VerticalAlignmentType
		{
			get
			{
				AssertDocument();
				return verticalAlignment;
			}
			set
			{
				AssertDocument();
				verticalAlignment = value;
			}
		}

		/// <summary>
		/// The offset is added to the translation after alignment, and the x and y shifts are
		/// independent.
		/// </summary>
		public void MovePosition(float moveX, float moveY)
		{
			AssertDocument();
			offset = new Point(moveX, moveY);
		}

		public int GetPages()
		{
			AssertDocument();
			return Document.Pages.Count;
		}

		/// <summary>
		/// Uses the TrimBox when present and otherwise the MediaBox, throwing ArgumentException if
		/// neither exists. Width and height are swapped once for every 90 degrees of page rotation.
		/// For example, a 595 by 842 box on a 90-degree page gives 842 by 595, while 180 degrees
		/// swaps twice and gives 595 by 842.
		/// </summary>
		public PageSize GetPageSize(int page)
		{
			AssertDocument();
			_ = Document.Pages[page].Rect;
			Page page2 = Document.Pages[page];
			IAxisRange rectangle = null;
			if (page2.PageObject.GetBoxes().TrimBox() != null)
			{
				rectangle = page2.PageObject.GetBoxes().TrimBox();
			}
			else
			{
				if (page2.PageObject.GetBoxes().MediaBox() == null)
				{
					throw new ArgumentException(MessageLookup.GetString(1581036560));
				}
				rectangle = page2.PageObject.GetBoxes().MediaBox();
			}
			double num = Math.Abs(rectangle.GetRight() - rectangle.GetLeft());
			double num2 = Math.Abs(rectangle.GetBottom() - rectangle.GetTop());
			for (int num3 = Page.RotationToInt(Document.Pages[page].Rotate); num3 > 0; num3 -= 90)
			{
				double num4 = num;
				num = num2;
				num2 = num4;
			}
			return new PageSize((float)num, (float)num2);
		}

		public int GetPageRotation(int page)
		{
			AssertDocument();
			return Page.RotationToInt(Document.Pages[page].Rotate);
		}

		public System.Drawing.Rectangle GetPageBoxSize(int page, string pageBoxName)
		{
			AssertDocument();
			// Five names are compared by exact string equality. An unknown name throws
			// ArgumentException with the name formatted into the message.
			if (pageBoxName == MessageLookup.GetString(1581036736))
			{
				return ToDrawingRectangle(Document.Pages[page].TrimBox);
			}
			if (pageBoxName == MessageLookup.GetString(1580659766))
			{
				return ToDrawingRectangle(Document.Pages[page].ArtBox);
			}
			if (pageBoxName == MessageLookup.GetString(1581036757))
			{
				return ToDrawingRectangle(Document.Pages[page].BleedBox);
			}
			if (pageBoxName == MessageLookup.GetString(1580412785))
			{
				return ToDrawingRectangle(Document.Pages[page].CropBox);
			}
			if (pageBoxName == MessageLookup.GetString(1580438140))
			{
				return ToDrawingRectangle(Document.Pages[page].MediaBox);
			}
			throw new ArgumentException(string.Format(
				                            MessageLookup.GetString(1581036777), pageBoxName));
		}

		/// <summary>
		/// Applies pending edits first but keeps processPages as it is, unlike ApplyChanges.
		/// </summary>
		public override void Save(string outputFile)
		{
			ApplyToPages();
			base.Save(outputFile);
		}

		public override void Save(Stream outputStream)
		{
			ApplyToPages();
			base.Save(outputStream);
		}

		public void ApplyChanges()
		{
			ApplyToPages();
			// Clearing the selection keeps a following Save from wrapping and transforming the
			// same pages a second time.
			processPages = new int[0];
		}

		private void ApplyToPages()
		{
			AssertDocument();
			if (processPages == null)
			{
				for (int i = 1; i <= Document.Pages.Count; i++)
				{
					ProcessPage(i);
				}
				return;
			}
			int[] array = processPages;
			foreach (int pageNumber in array)
			{
				ProcessPage(pageNumber);
			}
		}

		/// <summary>
		/// A per-page entry beats the global rotation. C# remainder keeps the sign, so 450 gives 90
		/// and -90 stays -90.
		/// </summary>
		private int GetRotationAngle(int pageNumber)
		{
			int result = rotation;
			if (PageRotations.ContainsKey(pageNumber))
			{
				result = PageRotations[pageNumber];
			}
			return result % 360;
		}

		/// <summary>
		/// Tests the raw page dictionary entry, so only boxes that are explicitly present on the
		/// page count.
		/// </summary>
		internal static bool HasPageEntry(Page page, string key)
		{
			return page.PageObject.GetDictionary()[key] != null;
		}

		private static DraneZo.Rectangle ToRectangle(IAxisRange range)
		{
			return new DraneZo.Rectangle(range.GetLeft(),
            range.GetTop(), range.GetRight(),
            range.GetBottom(), true);
		}

		/// <summary>
		/// The TrimBox wins over the MediaBox because it is assigned second. An origin-anchored box
		/// the size of that range is rotated by the negative page rotation. The matrix translation
		/// is then reduced by that box's rotated lower-left corner, and the real box is transformed
		/// with the result. For example, a 600 by 800 box on a 90-degree page comes out 800 by 600.
		/// </summary>
		internal static DraneZo.Rectangle GetRotatedBounds(Page page)
		{
			IAxisRange range = null;
			if (page.PageObject.GetBoxes().MediaBox()
			    != null)
			{
				range = page.PageObject.GetBoxes()
				              .MediaBox();
			}
			if (page.PageObject.GetBoxes().TrimBox() 
			    != null)
			{
				range = page.PageObject.GetBoxes()
				              .TrimBox();
			}
			DraneZo.Rectangle rectangle = ToRectangle(range);
			Matrix matrix = Matrix.Rotation(0.0 - Matrix.GetAngle(page.Rotate));
			DraneZo.Rectangle rectangle2 = new DraneZo.Rectangle(0.0, 0.0,
                rectangle.Width, rectangle.Height, true);
			rectangle2 = matrix.Transform(rectangle2);
			matrix.E -= rectangle2.LLX;
			matrix.F -= rectangle2.LLY;
			rectangle = matrix.Transform(rectangle);
			return rectangle;
		}

		private void ProcessPage(int pageNumber)
		{
			Page page = Document.Pages[pageNumber];
			// The form is built and registered before ResetContents, so the page's drawing is kept
			// in the form. Its BBox is taken from the MediaBox while that still holds the original
			// box.
			XForm xForm = XForm.CreateNewForm(page, Document);
			((BaseOperatorCollection)xForm.Contents).Insert(1, new GSave());
			((BaseOperatorCollection)xForm.Contents).Add(new GRestore());
			page.Resources.Forms.Add(xForm);
			xForm.BBox = page.MediaBox;
			page.ResetContents();
			Matrix matrix = new Matrix(new double[6]
			{
				zoom,
				0.0,
				0.0,
				zoom,
				0.0,
				0.0
			});
			int num = GetRotationAngle(pageNumber);
			// Degrees become negative radians, so 90 becomes -π/2.
			Matrix matrix2 = Matrix.Rotation(Math.PI * (double)(-num) / 180.0);
			Matrix matrix3 = matrix2.Multiply(matrix);
			DraneZo.Rectangle rectangle = GetRotatedBounds(page);
			DraneZo.Rectangle rectangle2 = new DraneZo.Rectangle(rectangle.LLX,
            rectangle.LLY, rectangle.URX, rectangle.URY, true);
			// Rotation alone, without zoom, gives the default target size. Rotation combined with
			// zoom gives the size of the drawn content.
			DraneZo.Rectangle rectangle3 = matrix2.Transform(rectangle2);
			matrix = matrix3;
			DraneZo.Rectangle rectangle4 = matrix.Transform(rectangle2);
			// Translation moves the zoomed and rotated content so that its lower-left corner sits
			// at the origin before alignment is added.
			matrix.E = (0.0 - rectangle4.LLX);
			matrix.F = (0.0 - rectangle4.LLY);
			PageSize pageSize;
			if (targetPageSize != null)
			{
				pageSize = new PageSize(targetPageSize.Width, targetPageSize.Height);
			}
			else
			{
				pageSize = new PageSize((float)rectangle3.Width,
                (float)rectangle3.Height);
			}
			if (pageSize.Width == -1f)
			{
				pageSize.Width = (float)page.Rect.Width;
			}
			if (pageSize.Height == -1f)
			{
				pageSize.Height = (float)page.Rect.Height;
			}
			PageSize pageSize2 = new PageSize((float)rectangle4.Width,
            (float)rectangle4.Height);
			// Left and Bottom, as well as None, leave a shift of 0. For example, with a page width
			// of 600 and content 300 wide, Center gives 150 and Right gives 300. Content larger
			// than the page gives a negative shift.
			Point point = new Point(0.0, 0.0);
			if (horizontalAlignment == HorizontalAlignment.Right)
			{
				point.X = pageSize.Width - pageSize2.Width;
			}
			else if (horizontalAlignment == HorizontalAlignment.Center)
			{
				point.X = (pageSize.Width - pageSize2.Width) / 2f;
			}
			if (verticalAlignment == DraneZo.VerticalAlignment.Top)
			{
				point.Y = pageSize.Height - pageSize2.Height;
			}
			else if (verticalAlignment == DraneZo.VerticalAlignment.Center)
			{
				point.Y = (pageSize.Height - pageSize2.Height) / 2f;
			}
			matrix.E += point.X;
			matrix.F += point.Y;
			if (offset != null)
			{
				matrix.E += offset.X;
				matrix.F += offset.Y;
			}
			// For pages whose Rotate is 90 or 270, width and height are swapped before the boxes
			// are written.
			if (page.Rotate == DraneZo.Rotation.on270
			    || page.Rotate == DraneZo.Rotation.on90)
			{
				pageSize = new PageSize(pageSize.Height, pageSize.Width);
			}
			page.MediaBox = new DraneZo.Rectangle(0.0, 0.0, pageSize.Width,
            pageSize.Height, true);
			// Crop, art, bleed and trim boxes are reset to the new size only when the page
			// dictionary already has them.
			if (HasPageEntry(page, MessageLookup.GetString(1580231701)))
			{
				page.CropBox = new DraneZo.Rectangle(0.0, 0.0, pageSize.Width,
                pageSize.Height, true);
			}
			if (HasPageEntry(page, MessageLookup.GetString(1580232162)))
			{
				page.ArtBox = new DraneZo.Rectangle(0.0, 0.0, pageSize.Width,
                pageSize.Height, true);
			}
			if (HasPageEntry(page, MessageLookup.GetString(1580232159)))
			{
				page.BleedBox = new DraneZo.Rectangle(0.0, 0.0, pageSize.Width,
                pageSize.Height, true);
			}
			if (HasPageEntry(page, MessageLookup.GetString(1580232172)))
			{
				page.TrimBox = new DraneZo.Rectangle(0.0, 0.0, pageSize.Width,
                pageSize.Height, true);
			}
			if ((changedProperties & 2) != 0)
			{
				TransitionWriter transitionWriter = new TransitionWriter(Document, TransitionType);
				if ((changedProperties & 1) != 0)
				{
					transitionWriter.SetDuration(TransitionDuration);
				}
				page.SetTransition(transitionWriter.BuildDictionary());
			}
			if ((changedProperties & 4) != 0)
			{
				page.Duration = DisplayDuration;
			}
			// The form is drawn inside a saved graphics state, so the matrix does not leak into
			// anything appended later.
			List<Operator> list = new List<Operator>();
			list.Add(new GSave());
			list.Add(new ConcatenateMatrix(matrix));
			list.Add(new Do(xForm.Name));
			list.Add(new GRestore());
			page.Contents.Add(list);
			// Each annotation rectangle is moved with the page matrix, and each appearance form's
			// matrix is combined with that same matrix, so annotations follow the relocated
			// content.
			foreach (Annotation annotation in page.Annotations)
			{
				annotation.Rect = matrix.Transform(annotation.Rect);
				string[] array = annotation.Appearance.Keys.ToArray();
				foreach (string key in array)
				{
					XForm xForm2 = annotation.Appearance[key];
					Matrix matrix4 = xForm2.Matrix;
					if (matrix4 == null)
					{
						matrix4 = new Matrix();
					}
					xForm2.FormObject.GetDictionary().ContainsKey(
						MessageLookup.GetString(1580232462));
					xForm2.Matrix = matrix.Multiply(matrix4);
				}
			}
		}

		private void ValidateRotation(int angle)
		{
			// C# remainder makes -90, 0 and 270 pass, while 45 throws.
			if (angle % 90 != 0)
			{
				throw new ArgumentException(MessageLookup.GetString(1581036681));
			}
		}

		private void ValidateRotations(Dictionary<int, int> rotations)
		{
			foreach (int key in rotations.Keys)
			{
				int value = rotations[key];
				ValidateRotation(value);
				_ = Document.Pages[key];
			}
		}

		private System.Drawing.Rectangle ToDrawingRectangle(DraneZo.Rectangle rectangle)
		{
			// The int casts truncate toward zero, so 10.7 becomes 10.
			return new System.Drawing.Rectangle((int)rectangle.LLX, (int)rectangle.LLY,
            (int)rectangle.Width, (int)rectangle.Height);
		}
	}
}
