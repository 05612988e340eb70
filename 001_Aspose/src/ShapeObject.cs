/*
 * Holds the state of a drawable shape for rendering: position and size, anchor cells and offsets,
 * text and its formatting, margins, chart data lists, and cached path and rectangle data. Most
 * members are plain getters and setters. The logic lies in rotation normalisation, the lazily
 * computed bounds caches, and helpers that read the underlying Shape for its worksheet, workbook
 * and span sizes. Subclasses override CalculateBounds, CalculateOuterBounds, CanRender, Reset and
 * Draw. In this base class these either copy the left, top, width and height rectangle or do
 * nothing. GetBounds and AdjustPosition rely on CalculateBounds setting boundsCalculated, and
 * GetGraphics creates a 1x1 bitmap-backed Graphics on first use.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal class ShapeObject : IStateFlags, ICountable
{
	internal bool isVisible;

	/// <summary>
	/// The constructor sets this false and the base CalculateBounds sets it true. While it is
	/// false, GetBounds and EnsureBounds recompute the bounds.
	/// </summary>
	internal bool boundsCalculated;

	[FieldFlag]
	internal ShapeObject parentShape;

	internal bool extraFlag1;

	internal bool extraFlag2;

	internal bool extraFlag3;

	internal bool extraFlag4;

	[FieldFlag]
	internal Chart chart;

	/// <summary>
	/// The underlying worksheet shape. HasActiveXControl, GetLeftPosition, GetTopPosition,
	/// ComputeWidth, ComputeHeight and IsHidden read it directly, so they need it set; GetWorkbook
	/// and GetWorksheet return null when it is missing.
	/// </summary>
	internal Shape shape;

	internal short typeCode;

	private float width;

	private float height;

	private float left;

	private float top;

	/// <summary>
	/// SetRotation keeps this value between 0 and 360 inclusive.
	/// </summary>
	private int rotation;

	private float lineWeight;

	private float dashOffset;

	private int rowIndex;

	private int columnIndex;

	private int rowOffset;

	private int columnOffset;

	private string text = string.Empty;

	private ArrayList children = new ArrayList();

	private CheckState dataSource;

	private IList series = new ArrayList();

	private PointF anchorPoint = PointF.Empty;

	private IList categories = new ArrayList();

	private int dataIndex;

	private string title = string.Empty;

	private bool locked2;

	private bool printed;

	private int firstRowIndex;

	private int lastRowIndex;

	private int lastColumnIndex;

	private double scale;

	private bool visible = true;

	private float marginLeft;

	private float marginTop;

	private float marginRight;

	private float marginBottom;

	private SolidPen textStyle = new SolidPen();

	private Font font = ShapeGeometry.DefaultFont;

	private Color fontColor = Color.Black;

	[FieldFlag]
	private ShapeKind owner;

	private FillDescriptor leftHandle;

	private LineEndSettings rightHandle;

	private AutoShapeType autoShapeType;

	private GeometryDefinition frame;

	private ExportOptions3 shadow;

	private TextAlignmentType horizontalAlignment = TextAlignmentType.Left;

	private TextAlignmentType verticalAlignment = TextAlignmentType.Top;

	private TextDirectionType textDirection;

	private TextOrientationType orientation = TextOrientationType.NoRotation;

	private bool flipped;

	/// <summary>
	/// Returned by GetContentBounds; nothing in this class assigns it after construction.
	/// </summary>
	internal RectangleF boundsRectangle = new RectangleF(0f, 0f, 0f, 0f);

	/// <summary>
	/// Filled by CalculateOuterBounds. An empty rectangle is treated as not yet computed, so it is
	/// recalculated on the next read.
	/// </summary>
	internal RectangleF outerBounds = new RectangleF(0f, 0f, 0f, 0f);

	/// <summary>
	/// Filled by CalculateBounds and returned by GetBounds. AdjustPosition shifts it by the same
	/// delta it applies to left and top.
	/// </summary>
	internal RectangleF bounds = new RectangleF(0f, 0f, 0f, 0f);

	internal RectangleF clipBounds = new RectangleF(0f, 0f, 0f, 0f);

	internal bool canDraw = true;

	internal int levelCount = 1;

	internal ArrayList childList = new ArrayList();

	private RenderContext mode;

	private ShapeTextMargins textBody;

	private PathCollectionRecord fill;

	private GeometryRecord line;

	/// <summary>
	/// Created on the first GetGraphics call and reused after that.
	/// </summary>
	private Graphics graphics;

	private bool enabled;

	private bool locked;

	internal PointF firstPoint = PointF.Empty;

	internal PointF secondPoint = PointF.Empty;

	internal bool includeFirst = true;

	internal bool includeSecond = true;

	internal bool isSelected;

	internal bool isActive;

	private RectangleF pathBounds;

	private GraphicsPath path;

	private bool pathClosed;

	internal ShapeFormatMapper formatMapper;

	internal PrimitiveGeometry geometry;

	[FieldFlag]
	internal ShapeGeometry5 alternateGeometry;

	/// <summary>
	/// Both handles are constructed with this shape as their argument, so they are non-null until a
	/// setter replaces them.
	/// </summary>
	public ShapeObject(ShapeKind kind)
	{
		owner = kind;
		boundsCalculated = false;
		leftHandle = new FillDescriptor(this);
		rightHandle = new LineEndSettings(this);
	}

	internal GraphicsPath GetPath()
	{
		return path;
	}

	internal void SetPath(GraphicsPath value)
	{
		path = value;
	}

	internal bool IsPathClosed()
	{
		return pathClosed;
	}

	internal void SetPathClosed(bool value)
	{
		pathClosed = value;
	}

	public bool GetIsSelected()
	{
		return isSelected;
	}

	public void SetIsSelected(bool value)
	{
		isSelected = value;
	}

	internal RectangleF GetPathBounds()
	{
		return pathBounds;
	}

	internal void SetPathBounds(RectangleF value)
	{
		pathBounds = value;
	}

	/// <summary>
	/// Returns DrawingUtils.ContainsRightToLeft applied to the shape text, not a plain check that
	/// text exists.
	/// </summary>
	internal bool HasText()
	{
		return DrawingUtils.ContainsRightToLeft(GetText());
	}

	internal bool HasActiveXControl()
	{
		return shape.ActiveXControl != null;
	}

	public GeometryDefinition GetFrame()
	{
		return frame;
	}

	public void SetFrame(GeometryDefinition value)
	{
		frame = value;
	}

	internal ShapeTextMargins GetTextBody()
	{
		return textBody;
	}

	internal void SetTextBody(ShapeTextMargins value)
	{
		textBody = value;
	}

	internal PathCollectionRecord GetFill()
	{
		return fill;
	}

	internal void SetFill(PathCollectionRecord value)
	{
		fill = value;
	}

	internal GeometryRecord GetLine()
	{
		return line;
	}

	internal void SetLine(GeometryRecord value)
	{
		line = value;
	}

	internal ExportOptions3 GetShadow()
	{
		return shadow;
	}

	internal void SetShadow(ExportOptions3 value)
	{
		shadow = value;
	}

	public ShapeKind GetOwner()
	{
		return owner;
	}

	public AutoShapeType GetAutoShapeType()
	{
		return autoShapeType;
	}

	public void SetAutoShapeType(AutoShapeType value)
	{
		autoShapeType = value;
	}

	public FillDescriptor GetLeftHandle()
	{
		return leftHandle;
	}

	public void SetLeftHandle(FillDescriptor value)
	{
		leftHandle = value;
	}

	public LineEndSettings GetRightHandle()
	{
		return rightHandle;
	}

	public void SetRightHandle(LineEndSettings value)
	{
		rightHandle = value;
	}

	public Font GetFont()
	{
		return font;
	}

	public void SetFont(Font value)
	{
		font = value;
	}

	public Color GetFontColor()
	{
		return fontColor;
	}

	public void SetFontColor(Color value)
	{
		fontColor = value;
	}

	public SolidPen GetTextStyle()
	{
		return textStyle;
	}

	public void SetTextStyle(SolidPen value)
	{
		textStyle = value;
	}

	public float GetWidth()
	{
		return width;
	}

	public void SetWidth(float value)
	{
		width = value;
	}

	public float GetHeight()
	{
		return height;
	}

	public void SetHeight(float value)
	{
		height = value;
	}

	public float GetLeft()
	{
		return left;
	}

	public void SetLeft(float value)
	{
		left = value;
	}

	public float GetTop()
	{
		return top;
	}

	public void SetTop(float value)
	{
		top = value;
	}

	public int GetRotation()
	{
		return rotation;
	}

	/// <summary>
	/// Normalises any angle. For example, -90 gives 270, -360 gives 360, 450 gives 90 and 720 gives
	/// 0, while values from 0 to 360 pass through unchanged.
	/// </summary>
	public void SetRotation(int value)
	{
		if (value < 0)
		{
			rotation = 360 + value % 360;
		}
		else if (value > 360)
		{
			rotation = value % 360;
		}
		else
		{
			rotation = value;
		}
	}

	/// <summary>
	/// Text counts as vertical when rotation lies in 45 to 134 or 225 to 314. So 90 and 270 are
	/// vertical, but 135 and 315 are not.
	/// </summary>
	internal bool IsVerticalText()
	{
		int num = GetRotation();
		if ((num >= 45 && num < 135) || (num >= 225 && num < 315))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Built fresh from the four float fields on each call. The bounds calculations start from this
	/// rectangle.
	/// </summary>
	public RectangleF GetRectangle()
	{
		return new RectangleF(left, top, width, height);
	}

	internal int GetRowIndex()
	{
		return rowIndex;
	}

	internal void SetRowIndex(int value)
	{
		rowIndex = value;
	}

	internal int GetColumnIndex()
	{
		return columnIndex;
	}

	internal void SetColumnIndex(int value)
	{
		columnIndex = value;
	}

	internal int GetRowOffset()
	{
		return rowOffset;
	}

	internal void SetRowOffset(int value)
	{
		rowOffset = value;
	}

	internal int GetColumnOffset()
	{
		return columnOffset;
	}

	internal void SetColumnOffset(int value)
	{
		columnOffset = value;
	}

	/// <summary>
	/// Reads the integer position of the underlying Shape, not the float left field of this object.
	/// </summary>
	internal int GetLeftPosition()
	{
		return shape.Left;
	}

	internal int GetTopPosition()
	{
		return shape.Top;
	}

	/// <summary>
	/// Passes the shape's worksheet to the row-span sheet helper, whereas ComputeHeight passes the
	/// shape itself to a different helper.
	/// </summary>
	internal int ComputeWidth(int start, int startOffset, int end, int endOffset)
	{
		return RowColumnOffsets.GetRowSpanSizeInSheet(shape.Worksheet, start, startOffset, end, endOffset);
	}

	internal int ComputeHeight(int start, int startOffset, int end, int endOffset)
	{
		return RowColumnOffsets.GetRowSpanSize(shape, start, startOffset, end, endOffset);
	}

	internal float GetLineWeight()
	{
		return lineWeight;
	}

	internal void SetLineWeight(float value)
	{
		lineWeight = value;
	}

	internal float GetDashOffset()
	{
		return dashOffset;
	}

	internal void SetDashOffset(float value)
	{
		dashOffset = value;
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public ArrayList GetChildren()
	{
		return children;
	}

	public CheckState GetDataSource()
	{
		return dataSource;
	}

	public void SetDataSource(CheckState value)
	{
		dataSource = value;
	}

	public IList GetSeries()
	{
		return series;
	}

	public void SetSeries(IList value)
	{
		series = value;
	}

	public int GetDataIndex()
	{
		return dataIndex;
	}

	public void SetDataIndex(int value)
	{
		dataIndex = value;
	}

	public IList GetCategories()
	{
		return categories;
	}

	public void SetCategories(IList value)
	{
		categories = value;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public int GetFirstRowIndex()
	{
		return firstRowIndex;
	}

	public void SetFirstRowIndex(int value)
	{
		firstRowIndex = value;
	}

	public int GetLastRowIndex()
	{
		return lastRowIndex;
	}

	public void SetLastRowIndex(int value)
	{
		lastRowIndex = value;
	}

	public int GetLastColumnIndex()
	{
		return lastColumnIndex;
	}

	public void SetLastColumnIndex(int value)
	{
		lastColumnIndex = value;
	}

	public bool IsLocked2()
	{
		return locked2;
	}

	public void SetLocked2(bool value)
	{
		locked2 = value;
	}

	public bool IsPrinted()
	{
		return printed;
	}

	public void SetPrinted(bool value)
	{
		printed = value;
	}

	internal RectangleF GetContentBounds()
	{
		return boundsRectangle;
	}

	public TextAlignmentType GetHorizontalAlignment()
	{
		return horizontalAlignment;
	}

	public void SetHorizontalAlignment(TextAlignmentType value)
	{
		horizontalAlignment = value;
	}

	public TextAlignmentType GetVerticalAlignment()
	{
		return verticalAlignment;
	}

	public void SetVerticalAlignment(TextAlignmentType value)
	{
		verticalAlignment = value;
	}

	public TextDirectionType GetTextDirection()
	{
		return textDirection;
	}

	public void SetTextDirection(TextDirectionType value)
	{
		textDirection = value;
	}

	public TextOrientationType GetOrientation()
	{
		return orientation;
	}

	public void SetOrientation(TextOrientationType value)
	{
		orientation = value;
	}

	internal double GetScale()
	{
		return scale;
	}

	internal void SetScale(double value)
	{
		scale = value;
	}

	public bool IsFlipped()
	{
		return flipped;
	}

	public void SetFlipped(bool value)
	{
		flipped = value;
	}

	public bool IsVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public float GetMarginLeft()
	{
		return marginLeft;
	}

	public void SetMarginLeft(float value)
	{
		marginLeft = value;
	}

	public float GetMarginTop()
	{
		return marginTop;
	}

	public void SetMarginTop(float value)
	{
		marginTop = value;
	}

	public float GetMarginRight()
	{
		return marginRight;
	}

	public void SetMarginRight(float value)
	{
		marginRight = value;
	}

	public float GetMarginBottom()
	{
		return marginBottom;
	}

	public void SetMarginBottom(float value)
	{
		marginBottom = value;
	}

	[SpecialName]
	public RenderContext Mode()
	{
		return mode;
	}

	[SpecialName]
	public void SetMode(RenderContext value)
	{
		mode = value;
	}

	/// <summary>
	/// The first call wraps a new 1x1 bitmap in a Graphics object, and later calls return that same
	/// instance.
	/// </summary>
	public Graphics GetGraphics()
	{
		if (graphics == null)
		{
			graphics = Graphics.FromImage(new Bitmap(1, 1));
		}
		return graphics;
	}

	/// <summary>
	/// Always returns 0 in this class.
	/// </summary>
	[SpecialName]
	public int Priority()
	{
		return 0;
	}

	[SpecialName]
	public bool IsEnabled()
	{
		return enabled;
	}

	[SpecialName]
	public void Enable(bool value)
	{
		enabled = value;
	}

	/// <summary>
	/// True exactly when the underlying shape is a Picture; the visible field plays no part in it.
	/// </summary>
	[SpecialName]
	public bool IsHidden()
	{
		return shape is Picture;
	}

	[SpecialName]
	public bool IsLocked()
	{
		return locked;
	}

	[SpecialName]
	public void Lock(bool value)
	{
		locked = value;
	}

	internal Workbook GetWorkbook()
	{
		if (shape != null && shape.Worksheet != null)
		{
			return shape.Worksheet.Workbook;
		}
		return null;
	}

	internal Worksheet GetWorksheet()
	{
		if (shape != null)
		{
			return shape.Worksheet;
		}
		return null;
	}

	/// <summary>
	/// Moves left and top by the gap between them and the bounds origin, then shifts bounds by the
	/// same delta. For example, left 10 with bounds X 4 gives a delta of 6, so left becomes 16 and
	/// bounds X becomes 10. GetBounds may compute the bounds first, width and height stay
	/// unchanged, and outerBounds is not moved.
	/// </summary>
	internal void AdjustPosition()
	{
		float num = GetLeft();
		RectangleF rectangleF = GetBounds();
		float num2 = num - rectangleF.X;
		float num3 = GetTop();
		rectangleF = GetBounds();
		float num4 = num3 - rectangleF.Y;
		SetLeft(GetLeft() + num2);
		SetTop(GetTop() + num4);
		bounds.X += num2;
		bounds.Y += num4;
	}

	/// <summary>
	/// When the right-handle settings are not empty, grows the rectangle by half their weight on
	/// every side. For example, weight 2 turns (0,0,10,10) into (-1,-1,12,12). Otherwise the input
	/// is returned as it was.
	/// </summary>
	internal RectangleF Inflate(RectangleF rectangle)
	{
		if (GetRightHandle().IsEmpty())
		{
			return rectangle;
		}
		RectangleF result = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		result.Inflate(rightHandle.GetWeight() / 2f, rightHandle.GetWeight() / 2f);
		return result;
	}

	internal RectangleF GetBounds()
	{
		if (!boundsCalculated)
		{
			CalculateBounds();
		}
		return bounds;
	}

	internal RectangleF GetOuterBounds()
	{
		// Both caches share one flag, and CalculateOuterBounds does not set it, so outer bounds
		// are recomputed on every call until CalculateBounds has run, and while still empty after.
		if (!boundsCalculated || outerBounds.IsEmpty)
		{
			CalculateOuterBounds();
		}
		return outerBounds;
	}

	/// <summary>
	/// Fills the bounds cache without returning it, so the bounds field can then be read directly.
	/// </summary>
	public void EnsureBounds()
	{
		if (!boundsCalculated)
		{
			CalculateBounds();
		}
	}

	/// <summary>
	/// Uses the same test as GetOuterBounds: it recalculates when the shared flag is false or the
	/// cached rectangle is empty.
	/// </summary>
	public void EnsureOuterBounds()
	{
		if (!boundsCalculated || outerBounds.IsEmpty)
		{
			CalculateOuterBounds();
		}
	}

	/// <summary>
	/// The base version copies the plain rectangle and sets the flag. An override that does not set
	/// boundsCalculated makes GetBounds recompute on every call.
	/// </summary>
	[BoolFlag(true)]
	public virtual void CalculateBounds()
	{
		bounds = new RectangleF(GetRectangle().X, GetRectangle().Y, GetRectangle().Width, GetRectangle().Height);
		boundsCalculated = true;
	}

	[BoolFlag(true)]
	public virtual void CalculateOuterBounds()
	{
		outerBounds = new RectangleF(GetRectangle().X, GetRectangle().Y, GetRectangle().Width, GetRectangle().Height);
	}

	/// <summary>
	/// The base returns true. Reset and Draw below do nothing here and are meant for subclasses to
	/// override.
	/// </summary>
	[BoolFlag(true)]
	internal virtual bool CanRender()
	{
		return true;
	}

	[BoolFlag(true)]
	public virtual void Reset()
	{
	}

	[BoolFlag(true)]
	public virtual void Draw(RenderContext context, bool flag)
	{
	}

	/// <summary>
	/// Returns the same constant every time, regardless of children or series.
	/// </summary>
	[SpecialName]
	public int Count()
	{
		return 50331650;
	}

	/// <summary>
	/// Needs a shape that has a worksheet, because the workbook is dereferenced without a check.
	/// When the settings context returns notice text, that text is drawn in opaque red at size 10.
	/// It goes in a rectangle at the origin sized like the bounds, between Save and RestoreState on
	/// the render context.
	/// </summary>
	internal void DrawPlaceholder()
	{
		string text = GetWorkbook().settingsContext.GetNoticeText(2, FileFormatType.Png, this);
		if (text != null)
		{
			GraphicsState gs = Mode().Save();
			string text2 = StringTable.Get(-301358822);
			float x = 0f;
			float y = 0f;
			RectangleF rectangleF = GetBounds();
			float width = rectangleF.Size.Width;
			rectangleF = GetBounds();
			RectangleF destRect = new RectangleF(x, y, width, rectangleF.Size.Height);
			Font font = DrawingUtils.CreateFontSafe(text2, 10f, FontStyle.Regular);
			SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, 255, 0, 0));
			Mode().MeasureString8(text, font);
			Mode().DrawString(text, font, solidBrush, destRect);
			Mode().RestoreState(gs);
		}
	}

	/// <summary>
	/// True only when the geometry is plain, slant-up or slant-down text and the auto shape type is
	/// one of those three or Rectangle. It is false when geometry is null.
	/// </summary>
	internal bool IsTextShape()
	{
		if (geometry != null && (geometry.ShapeType() == AutoShapeType.TextPlainText || geometry.ShapeType() == AutoShapeType.TextSlantUp || geometry.ShapeType() == AutoShapeType.TextSlantDown) && (GetAutoShapeType() == AutoShapeType.Rectangle || GetAutoShapeType() == AutoShapeType.TextSlantUp || GetAutoShapeType() == AutoShapeType.TextSlantDown || GetAutoShapeType() == AutoShapeType.TextPlainText))
		{
			return true;
		}
		return false;
	}
}
