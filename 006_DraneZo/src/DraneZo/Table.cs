/*
 * Lays out a grid of rows and cells onto PDF pages and emits its drawing operators. LayoutRows is
 * the entry point: it turns the width strings into point widths through LayoutColumns, then
 * ComputeColumnWidths adds border widths, applies the column adjustment mode and expands spanned
 * cells, and rows are rendered one by one until space runs out. On a page break the drawn rows are
 * removed from Rows, keeping the leading repeating rows, so the next LayoutRows call continues
 * with what is left. Borders are drawn after the rows, and the background is inserted before them.
 * The same class also clones, measures through temporary documents, and reads and writes XML.
 */
using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml;

namespace DraneZo
{
	/// <summary>
	/// Class represents a table in PDF document.
	/// </summary>
	public sealed class Table : BaseParagraph
	{
		/// <summary>
		/// Member contains Information about TextState of Table
		/// </summary>
		private TextState textState = null;

		/// <summary>
		/// Toggled by ContinueAfterVerticalBreak. It is set when a null marker row is appended to
		/// Rows and cleared when that marker is found at the row limit and removed.
		/// </summary>
		private bool parentTablePositionParsed = false;

		/// <summary>
		/// Set at the end of ComputeColumnWidths so that pass runs once per layout. LayoutColumns
		/// also returns early on it under AutoFitToContent, and GetHeight clears it so the table
		/// can be laid out again.
		/// </summary>
		private bool columnInfoComputed = false;

		/// <summary>
		/// Only ever raised, in ComputeColumnWidths, to the largest cell count of any row.
		/// AutoFitToWindow divides the available width by it.
		/// </summary>
		private int columnCount;

		/// <summary>
		/// Number of leading rows handled by the last LayoutRows pass. It becomes j + 1 after each
		/// fully rendered row, or the count of drawn non-repeating rows when a break happens.
		/// </summary>
		private int rowLimit;

		private Color backColor = null;

		/// <summary>
		/// When set, CreateBreakTextRow renders this text in a copy of the first row, and its
		/// height is reserved above the bottom limit.
		/// </summary>
		private TextFragment breakText = null;

		private BorderCornerStyle cornerStyle;

		/// <summary>
		/// Member stores column widths
		/// </summary>
		private double[] columns = null;

		/// <summary>
		/// Applied to the cells of the first RepeatingRowsCount rows on each layout pass, including
		/// their background color.
		/// </summary>
		private TextState repeatingRowsStyle = null;

		/// <summary>
		/// Count of leading cells kept in each row when a vertical break moves the remaining cells
		/// to a later band.
		/// </summary>
		private int repeatingColumnsCount = 0;

		/// <summary>
		/// Count of leading rows that stay at the front of Rows after each break, so they are drawn
		/// again on every continuation.
		/// </summary>
		private int repeatingRowsCount = 0;

		/// <summary>
		/// Space-separated list of column widths. Each entry is either a percentage of the
		/// available width or a length parsed by ParseLength.
		/// </summary>
		private string columnWidths;

		private TableBroken broken = TableBroken.None;

		private BorderInfo defaultCellBorder;

		/// <summary>
		/// Used only when ColumnWidths is null, and only its first space-separated entry is applied
		/// to every column.
		/// </summary>
		private string defaultCellWidth = "20%";

		private Rows rows = new Rows();

		private BorderInfo border;

		private MarginInfo defaultCellPadding;

		private HorizontalAlignment alignment = HorizontalAlignment.Left;

		private float offsetX = 0;

		private float offsetY = 0;

		/// <summary>
		/// When false, LayoutRows stops at the first row that does not fit instead of splitting the
		/// table across pages.
		/// </summary>
		private bool broke = true;

		/// <summary>
		/// When false, ComputeColumnWidths adds the widest left-plus-right cell border of each
		/// column to that column's width.
		/// </summary>
		private bool isBorderIncluded = false;

		private ColumnAdjustment columnAdjustment = new ColumnAdjustment();

		/// <summary>
		/// Stored by LayoutRows and passed back into LayoutRows when a vertical break continues on
		/// the same page.
		/// </summary>
		private bool breakPending = false;

		/// <summary>
		/// Allocated lazily by SetColumnTextState, with one slot per entry in ColumnWidths.
		/// </summary>
		private TextState[] columnTextStates = null;

		// Member stores parent table in case this table is placed within a parent (outer) table cell
		// must not be clonned
		private Table parentTable;

		/// <summary>
		/// Marked-content tag. LayoutRows wraps the table in BDC/EMC only when this is non-empty
		/// and the id below is greater than -1.
		/// </summary>
		private string structElemId = null;

		private int structParentIndex = -1;

		/// <summary>
		/// Created lazily by GetCulture and shared by all tables.
		/// </summary>
		private static CultureInfo culture;

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		public Table()
		{
			// The id starts at int.MinValue, which fails the greater-than -1 test in LayoutRows,
			// so no marked content is emitted until an id is set.
			IsBroken = true;
			DefaultColumnWidth = "20%";
			Alignment = HorizontalAlignment.Left;
			SetMarkedContentTag(null);
			SetMarkedContentId(int.MinValue);
		}

		internal int GetColumnCount()
		{
			return columnCount;
		}

		private void SetColumnCount(int value)
		{
			columnCount = value;
		}

		internal int GetRowLimit()
		{
			return rowLimit;
		}

		private void SetRowLimit(int value)
		{
			rowLimit = value;
		}

		/// <summary>
		/// Returns or sets color of table's background.
		/// </summary>
		public Color BackgroundColor
		{
			get => backColor;
			set => backColor = value;
		}

		/// <summary>
		/// Returns or sets text which should be inserted t break location.
		/// </summary>
		public TextFragment BreakText
		{
			get => breakText;
			set => breakText = value;
		}

		/// <summary>
		/// Specifies the border corner style of the table.
		/// </summary>
		public BorderCornerStyle CornerStyle
		{
			get => cornerStyle;
			set => cornerStyle = value;
		}

		/// <summary>
		/// Returns Column widths of the table.
		/// </summary>
		internal double[] GetColumnWidthValues()
		{
			return columns;
		}

		internal void SetColumnWidthValues(double[] value)
		{
			columns = value;
		}

		/// <summary>
		/// Text style of repeating row.
		/// </summary>
		public TextState RepeatingRowsStyle
		{
			get => repeatingRowsStyle;
			set => repeatingRowsStyle = value;
		}

		internal int CountColumnsAfterLayout()
		{
			// Only the length of the resulting array matters here, so an unbounded width is passed
			// and the computed widths themselves are ignored.
			LayoutColumns(float.MaxValue, null);
			return GetColumnWidthValues().Length;
		}

		/// <summary>
		/// Number of repeating columns in the table.
		/// </summary>
		public int RepeatingColumnsCount
		{
			get => repeatingColumnsCount;
			set => repeatingColumnsCount = value;
		}

		/// <summary>
		/// Number of repeating rows in the table.
		/// </summary>
		public int RepeatingRowsCount
		{
			get => repeatingRowsCount;
			set => repeatingRowsCount = value;
		}

		/// <summary>
		/// Returns or sets widths of the columns in table.
		/// </summary>
		public string ColumnWidths
		{
			get => columnWidths;
			set => columnWidths = value;
		}

		/// <summary>
		/// Returns or sets the value of table broken.
		/// </summary>
		public TableBroken Broken
		{
			get => broken;
			set => broken = value;
		}

		/// <summary>
		/// Returns or sets table default cell border information.
		/// </summary>
		public BorderInfo DefaultCellBorder
		{
			get => defaultCellBorder;
			set => defaultCellBorder = value;
		}

		/// <summary>
		/// Returns or sets default width of cell in table.
		/// </summary>
		public string DefaultColumnWidth
		{
			get => defaultCellWidth;
			set => defaultCellWidth = value;
		}

		/// <summary>
		/// Returns a collection of rows in a table
		/// </summary>
		public Rows Rows => rows;

		/// <summary>
		/// Returns or sets border information of the table.
		/// </summary>
		public BorderInfo Border
		{
			get => border;
			set => border = value;
		}

		/// <summary>
		/// Returns or sets default table's cell padding.
		/// </summary>
		public MarginInfo DefaultCellPadding
		{
			get => defaultCellPadding;
			set => defaultCellPadding = value;
		}

		/// <summary>
		/// Returns or sets default table's cell textState.
		/// </summary>
		public TextState DefaultCellTextState
		{
			get
			{
				// The getter creates an empty TextState on first read, so it never returns null.
				// Clone and WriteXml therefore always see a value.
				if (textState == null)
					textState = new TextState();

				return textState;
			}
			set => textState = value;
		}

		/// <summary>
		/// Returns or sets alignment of the table.
		/// </summary>
		public HorizontalAlignment Alignment
		{
			get => alignment;
			set => alignment = value;
		}

		/// <summary>
		/// Returns or sets horizontal coordinate of the page.
		/// </summary>
		public float Left
		{
			get => offsetX;
			set => offsetX = value;
		}

		/// <summary>
		/// Returns or sets vertical coordinate of the page.
		/// </summary>
		public float Top
		{
			get => offsetY;
			set => offsetY = value;
		}

		/// <summary>
		/// Returns or sets whether table may be divided in separate pages.
		/// </summary>
		public bool IsBroken
		{
			get => broke;
			set => broke = value;
		}

		/// <summary>
		/// Returns or sets whether cell borders width should be considered when table's width is computed.
		/// </summary>
		public bool IsBordersIncluded
		{
			get => isBorderIncluded;
			set => isBorderIncluded = value;
		}

		/// <summary>
		/// Columns adjustment
		/// </summary>
		public ColumnAdjustment ColumnAdjustment
		{
			get => columnAdjustment;
			set => columnAdjustment = value;
		}

		internal bool GetBreakPending()
		{
			return breakPending;
		}

		private void SetBreakPending(bool value)
		{
			breakPending = value;
		}

		// Stores text states applicable to individual column(s). To be used instead of this.DefaultCellTextState
		internal TextState[] GetColumnTextStates()
		{
			return columnTextStates;
		}

		private void SetColumnTextStates(TextState[] value)
		{
			columnTextStates = value;
		}

		internal double GetAbsoluteTop()
		{
			// Adds the Top offsets of this table and every enclosing table. For example, Top 10
			// inside a parent with Top 50, itself inside a root with Top 5, gives 65.
			var table = this;
			double absoluteTop = table.Top;
			while (table.GetParentTable() != null)
			{
				absoluteTop += table.GetParentTable().Top;
				table = table.GetParentTable();
			}

			return absoluteTop;
		}

		internal Table GetParentTable()
		{
			return parentTable;
		}

		internal void SetParentTable(Table value)
		{
			parentTable = value;
		}

		private double ActualColumnWidth
		{
			get
			{
				// Sum of all current column widths, in points. FitColumnsToWidth compares it with
				// the available width.
				double result = 0;
				for (int i = 0; i < GetColumnWidthValues().Length; i++)
				{
					result += GetColumnWidthValues()[i];
				}

				return result;
			}
		}

		internal string GetMarkedContentTag()
		{
			return structElemId;
		}

		internal void SetMarkedContentTag(string value)
		{
			structElemId = value;
		}

		internal int GetMarkedContentId()
		{
			return structParentIndex;
		}

		internal void SetMarkedContentId(int value)
		{
			structParentIndex = value;
		}

		internal static double GetVerticalBorderWidth(BorderInfo info)
		{
			// Adds the top and bottom border thicknesses, each scaled by its line multiplier. A
			// missing side contributes 0, and a null BorderInfo gives 0.
			double width = 0;
			if (info != null)
			{
				if (info.Top != null)
					width += info.Top.LineWidth * info.Top.GetLineMultiplier();
				if (info.Bottom != null)
					width += info.Bottom.LineWidth * info.Bottom.GetLineMultiplier();
			}

			return width;
		}

		internal static double GetHorizontalBorderWidth(BorderInfo info)
		{
			// Same as GetVerticalBorderWidth but for the left and right sides. ComputeColumnWidths
			// and MeasureMinimumWidth use it for per-column border allowance.
			double width = 0;
			if (info != null)
			{
				if (info.Left != null)
					width += info.Left.LineWidth * info.Left.GetLineMultiplier();
				if (info.Right != null)
					width += info.Right.LineWidth * info.Right.GetLineMultiplier();
			}

			return width;
		}

		internal double GetColumnWidth(int index)
		{
			// An index past the end falls back to the last column. With widths [50, 80], index 3
			// returns 80, so rows holding more cells than there are columns still get a width.
			if (index > GetColumnWidthValues().Length - 1)
				return GetColumnWidthValues()[GetColumnWidthValues().Length - 1];

			return GetColumnWidthValues()[index];
		}

		internal static void DrawBorderLine(List<Operator> operators, GraphInfo graphInfo, Point start, Point end)
		{
			// A null side or a zero line width draws nothing.
			if (graphInfo == null || graphInfo.LineWidth == 0f)
				return;

			// A dash pattern is set inside a GSave/GRestore pair so it does not carry over to
			// strokes drawn later.
			bool isDashed = graphInfo.DashArray != null || graphInfo.DashPhase != 0;
			if (isDashed)
			{
				operators.Add(new GSave());
				operators.Add(new SetDash(graphInfo.DashArray, graphInfo.DashPhase));
			}

			graphInfo.Color.WriteToStreamStroke(operators);
			operators.Add(new SetLineWidth((double)graphInfo.LineWidth));
			operators.Add(new MoveTo(start.X, start.Y));
			operators.Add(new LineTo(end.X, end.Y));
			operators.Add(new Stroke());

			if (isDashed)
				operators.Add(new GRestore());
		}

		private static void DrawRectangleBorder(GraphInfo graphInfo, Point start, Point end, List<Operator> operators)
		{
			// Strokes the whole rectangle as one Re path. Because end lies below start, the height
			// passed is negative.
			if (graphInfo == null || graphInfo.LineWidth == 0f)
				return;

			bool isDashed = graphInfo.DashArray != null || graphInfo.DashPhase != 0;
			if (isDashed)
			{
				operators.Add(new GSave());
				operators.Add(new SetDash(graphInfo.DashArray, graphInfo.DashPhase));
			}

			graphInfo.Color.WriteToStreamStroke(operators);
			operators.Add(new SetLineWidth((double)graphInfo.LineWidth));
			operators.Add(new Re(start.X, start.Y, end.X - start.X, end.Y - start.Y));
			operators.Add(new Stroke());

			// Doubled border gets an outer rectangle
			if (graphInfo.IsDoubled)
			{
				// The outer rectangle lies 2 × LineWidth outside on every side. For start
				// (10,100), end (60,40) and width 1, the inner Re is (10,100,50,-60) and the outer
				// one is (8,102,54,-64).
				float gap = graphInfo.LineWidth * 2f;
				operators.Add(new Re(start.X - gap, start.Y + gap, end.X - start.X + gap * 2f, end.Y - start.Y - gap * 2f));
				operators.Add(new Stroke());
			}

			if (isDashed)
				operators.Add(new GRestore());
		}

		/// <summary>
		/// Method to drawing round-corner rectangle for graph info
		/// </summary>
		/// <param name="graphInfo">GraphInfo</param>
		/// <param name="start">Upper left point</param>
		/// <param name="end">Lower right point</param>
		/// <param name="operators">Operator collection</param>
		/// <param name="radius">The radius of the border</param>
		internal static void DrawRoundedBorder(GraphInfo graphInfo, Point start, Point end, List<Operator> operators, double radius)
		{
			if (graphInfo == null || graphInfo.LineWidth == 0f)
				return;

			bool isDashed = graphInfo.DashArray != null || graphInfo.DashPhase != 0;
			if (isDashed)
			{
				operators.Add(new GSave());
				operators.Add(new SetDash(graphInfo.DashArray, graphInfo.DashPhase));
			}

			graphInfo.Color.WriteToStreamStroke(operators);
			operators.Add(new SetLineWidth((double)graphInfo.LineWidth));

			// The path runs clockwise from the top edge, starting radius points in from the
			// top-left corner. Each CurveTo2 is given the corner and the point radius away along
			// the next side, so all four corners are rounded equally.
			operators.Add(new MoveTo(start.X + radius, start.Y));    // start point - top
			operators.Add(new LineTo(end.X - radius, start.Y));
			operators.Add(new CurveTo2(end.X, start.Y, end.X, start.Y - radius));
			operators.Add(new LineTo(end.X, end.Y + radius));   // right side
			operators.Add(new CurveTo2(end.X, end.Y, end.X - radius, end.Y));
			operators.Add(new LineTo(start.X + radius, end.Y));     // bottom
			operators.Add(new CurveTo2(start.X, end.Y, start.X, end.Y + radius));
			operators.Add(new LineTo(start.X, start.Y - radius));  // left side
			operators.Add(new CurveTo2(start.X, start.Y, start.X + radius, start.Y));

			operators.Add(new Stroke());

			if (isDashed)
				operators.Add(new GRestore());
		}

		internal static double GetBorderSideWidth(GraphInfo graphInfo)
		{
			// Thickness including the line multiplier. LayoutRows subtracts it from y after
			// drawing the bottom border.
			if (graphInfo == null)
				return 0;

			return graphInfo.LineWidth * graphInfo.GetLineMultiplier();
		}

		internal static double GetLineWidthOrZero(GraphInfo graphInfo)
		{
			// Raw line width without the multiplier. DrawBorder halves it to place each stroke.
			return graphInfo == null ? 0f : graphInfo.LineWidth;
		}

		internal static void DrawDoubledBorderLines(BorderInfo info, Point topLeft, Point bottomRight, List<Operator> operators,
			double left, double right, double top, double bottom)
		{
			// A doubled side gets a second line offset outward by twice its width; a single side
			// gets no offset (0).
			double leftGap = info.Left != null && info.Left.IsDoubled ? info.Left.LineWidth * 2f : 0f;
			double rightGap = info.Right != null && info.Right.IsDoubled ? info.Right.LineWidth * 2f : 0f;
			double topGap = info.Top != null && info.Top.IsDoubled ? info.Top.LineWidth * 2f : 0f;
			double bottomGap = info.Bottom != null && info.Bottom.IsDoubled ? info.Bottom.LineWidth * 2f : 0f;

			// For each doubled side, the outer parallel line is drawn, extended past the corners
			// by the neighbouring offsets. Where the adjacent side is not doubled, short
			// connecting segments close the gap at the corner.
			if (topGap != 0)
			{
				if (rightGap == 0)
					DrawBorderLine(operators, info.Top, new Point(bottomRight.X + right, topLeft.Y + top + topGap), new Point(bottomRight.X + right, topLeft.Y + top));
				DrawBorderLine(operators, info.Top, new Point(topLeft.X - left * 2 - leftGap, topLeft.Y + top + topGap), new Point(bottomRight.X + right * 2 + rightGap, topLeft.Y + top + topGap));
				if (leftGap == 0)
					DrawBorderLine(operators, info.Left, new Point(topLeft.X - left, topLeft.Y + top + topGap), new Point(topLeft.X - left, topLeft.Y + top));
			}

			if (rightGap != 0)
			{
				if (bottomGap == 0)
					DrawBorderLine(operators, info.Bottom, new Point(bottomRight.X + right * 2, bottomRight.Y - bottom), new Point(bottomRight.X + right * 2 + rightGap, bottomRight.Y - bottom));
				DrawBorderLine(operators, info.Right, new Point(bottomRight.X + rightGap + right, topLeft.Y + topGap), new Point(bottomRight.X + rightGap + right, bottomRight.Y - bottomGap));
				if (topGap == 0)
					DrawBorderLine(operators, info.Top, new Point(bottomRight.X + right * 2, topLeft.Y + top), new Point(bottomRight.X + rightGap + right * 2, topLeft.Y + top));
			}

			if (bottomGap != 0)
			{
				if (leftGap == 0)
					DrawBorderLine(operators, info.Left, new Point(topLeft.X - left, bottomRight.Y - bottom), new Point(topLeft.X - left, bottomRight.Y - bottom - bottomGap));
				DrawBorderLine(operators, info.Bottom, new Point(bottomRight.X + right * 2 + rightGap, bottomRight.Y - bottom - bottomGap), new Point(topLeft.X - left * 2 - leftGap, bottomRight.Y - bottom - bottomGap));
				if (rightGap == 0)
					DrawBorderLine(operators, info.Right, new Point(bottomRight.X + right, bottomRight.Y), new Point(bottomRight.X + right, bottomRight.Y - bottomGap));
			}

			if (leftGap != 0)
			{
				DrawBorderLine(operators, info.Left, new Point(topLeft.X - left - leftGap, bottomRight.Y - bottomGap), new Point(topLeft.X - left - leftGap, topLeft.Y + topGap));
				if (bottomGap == 0)
					DrawBorderLine(operators, info.Bottom, new Point(topLeft.X - left * 2, bottomRight.Y - bottom), new Point(topLeft.X - left * 2 - leftGap, bottomRight.Y - bottom));
			}
		}

		internal static void DrawBorder(BorderInfo info, Point topLeft, Point bottomRight, List<Operator> operators, BorderCornerStyle cornerStyle)
		{
			if (info == null)
				return;

			// Each stroke is centred on its path, so the path is pushed outward by half the line
			// width on each side. That keeps the border outside the content box.
			double left = GetLineWidthOrZero(info.Left) / 2;
			double right = GetLineWidthOrZero(info.Right) / 2;
			double top = GetLineWidthOrZero(info.Top) / 2;
			double bottom = GetLineWidthOrZero(info.Bottom) / 2;

			if (cornerStyle == BorderCornerStyle.Round)
			{
				// Round style is drawn as a single rounded path when all four sides are uniform.
				if (info.HasUniformSides())
				{
					DrawRoundedBorder(info.Top, new Point(topLeft.X - left, topLeft.Y + top), new Point(bottomRight.X + right, bottomRight.Y - bottom), operators, info.RoundedBorderRadius);
					return;
				}
			}
			else
			{
				// Uniform sides collapse to one rectangle. Otherwise each side is stroked
				// separately, the top and bottom lines are lengthened by the full side widths to
				// cover the corners, and doubled sides are added last.
				if (info.HasUniformSides())
				{
					DrawRectangleBorder(info.Top, new Point(topLeft.X - left, topLeft.Y + top), new Point(bottomRight.X + right, bottomRight.Y - bottom), operators);
					return;
				}

				DrawBorderLine(operators, info.Top, new Point(topLeft.X - left * 2, topLeft.Y + top), new Point(bottomRight.X + right * 2, topLeft.Y + top));
				DrawBorderLine(operators, info.Right, new Point(bottomRight.X + right, topLeft.Y), new Point(bottomRight.X + right, bottomRight.Y));
				DrawBorderLine(operators, info.Bottom, new Point(bottomRight.X + right * 2, bottomRight.Y - bottom), new Point(topLeft.X - left * 2, bottomRight.Y - bottom));
				DrawBorderLine(operators, info.Left, new Point(topLeft.X - left, bottomRight.Y), new Point(topLeft.X - left, topLeft.Y));
				DrawDoubledBorderLines(info, topLeft, bottomRight, operators, left, right, top, bottom);
			}
		}

		private static void AddCornerSegment(Point corner, Point cornerEnd, Point lineEnd, bool isRounded, List<Operator> operators)
		{
			// Rounded corners use a curve through the corner point; square corners draw straight
			// to the corner and then to cornerEnd. Either way the segment continues along the side
			// to lineEnd.
			if (isRounded)
			{
				operators.Add(new CurveTo2(corner.X, corner.Y, cornerEnd.X, cornerEnd.Y));
			}
			else
			{
				operators.Add(new LineTo(corner.X, corner.Y));
				operators.Add(new LineTo(cornerEnd.X, cornerEnd.Y));
			}

			operators.Add(new LineTo(lineEnd.X, lineEnd.Y));
		}

		internal static void DrawBackground(Point origin, double width, double height, Color color, List<Operator> operators, CornerPosition roundedCorners, double radius)
		{
			// A null color emits nothing, not even the fill color.
			if (color == null)
				return;

			color.WriteToStreamFill(operators);
			if (roundedCorners == CornerPosition.None)
			{
				// LayoutRows passes a negative height, because origin is the top-left corner and
				// the table grows downward.
				operators.Add(new Re(origin.X, origin.Y, width, height));
			}
			else
			{
				double right = origin.X + width;
				double bottom = origin.Y + height;
				// The rounded path starts on the left side, radius below the top-left corner, and
				// visits the corners clockwise. Each corner is rounded only if its flag is present
				// in roundedCorners.
				operators.Add(new MoveTo(origin.X, origin.Y - radius));
				AddCornerSegment(origin, new Point(origin.X + radius, origin.Y), new Point(right - radius, origin.Y),
					(roundedCorners & CornerPosition.TopLeft) == CornerPosition.TopLeft, operators);
				AddCornerSegment(new Point(right, origin.Y), new Point(right, origin.Y - radius), new Point(right, bottom + radius),
					(roundedCorners & CornerPosition.TopRight) == CornerPosition.TopRight, operators);
				AddCornerSegment(new Point(right, bottom), new Point(right - radius, bottom), new Point(origin.X + radius, bottom),
					(roundedCorners & CornerPosition.BottomRight) == CornerPosition.BottomRight, operators);
				AddCornerSegment(new Point(origin.X, bottom), new Point(origin.X, bottom + radius), new Point(origin.X, origin.Y - radius),
					(roundedCorners & CornerPosition.BottomLeft) == CornerPosition.BottomLeft, operators);
			}

			operators.Add(new Fill());
		}

		internal static void AdjustForBorders(ref double pointX, ref double pointY, BorderInfo info, double offset)
		{
			// Moves the start point down by the top border width and right by the given offset, so
			// the first row begins inside the table border.
			if (info != null && info.Top != null)
			{
				pointY = pointY - info.Top.LineWidth;
			}

			pointX = pointX + offset;
		}

		private bool ContinueAfterVerticalBreak(ref double x, ref double y, double width, Page page, bool measureOnly, List<Operator> operators)
		{
			// Measuring never mutates Rows, so it reports the table as finished.
			if (measureOnly)
				return true;

			// On the first visit, a null row is appended as a marker. Rows appended later land
			// after it and carry the cells still to be drawn in the next column band.
			if (!parentTablePositionParsed)
			{
				Rows.Add(null);
				parentTablePositionParsed = true;
			}

			// If the row limit reaches the marker, every row before it was drawn. The marker is
			// removed, and the repeating rows are cloned and trimmed back to their
			// RepeatingColumnsCount leading cells for the next band.
			if (Rows[GetRowLimit()] == null)
			{
				Rows.RemoveAt(GetRowLimit());
				parentTablePositionParsed = false;
				for (int i = 0; i < RepeatingRowsCount; i++)
				{
					Rows[i] = Rows[i].Clone() as Row;
					Row repeatingRow = Rows[i];
					if (repeatingRow.Cells.Count > repeatingRow.GetCellCount())
						repeatingRow.Cells.RemoveRange(RepeatingColumnsCount, repeatingRow.GetCellCount() - RepeatingColumnsCount);
				}
			}

			// Every drawn row that holds more cells than GetCellCount reports is cloned, has its
			// drawn cells after the repeating columns removed, and is appended to the end of Rows
			// for a later band.
			for (int i = RepeatingRowsCount; i < GetRowLimit(); i++)
			{
				Rows[i] = Rows[i].Clone() as Row;
				Row row = Rows[i];
				if (row.Cells.Count > row.GetCellCount())
				{
					row.Cells.RemoveRange(RepeatingColumnsCount, row.GetCellCount() - RepeatingColumnsCount);
					Rows.Add(row);
				}
			}

			// Removes the drawn rows after the repeating rows. If only the repeating rows remain,
			// the table is finished.
			Rows.RemoveRange(RepeatingRowsCount, GetRowLimit() - RepeatingRowsCount);
			bool finished = Rows.Count == RepeatingRowsCount;
			// VerticalInSamePage lays out the next band at once on the same page instead of
			// waiting for another page.
			if (!finished && Broken == TableBroken.VerticalInSamePage)
			{
				finished = LayoutRows(ref x, ref y, false, width, page.PageInfo.Margin.Bottom, page, GetBreakPending(), operators);
			}

			return finished;
		}

		private void FitColumnsToWidth(double tableWidth)
		{
			// Scales all columns by one ratio when their sum exceeds tableWidth. For example, 200
			// + 200 into 300 gives a ratio of 0.75, so each column becomes 150. A narrower table
			// is left unchanged.
			double actualWidth = ActualColumnWidth;
			if (tableWidth < actualWidth)
			{
				double ratio = tableWidth / actualWidth;
				for (int i = 0; i < GetColumnWidthValues().Length; i++)
				{
					GetColumnWidthValues()[i] *= ratio;
				}
			}
		}

		private void AdjustColumnsToContent(Row row, double[] borderWidths, double width)
		{
			// Only the first paragraph of each cell is measured.
			for (int i = 0; i < row.Cells.Count; i++)
			{
				Cell cell = row.Cells[i];
				if (cell.Paragraphs.Count > 0)
				{
					double cellHorizMargins = 0;
					if (cell.Margin != null)
					{
						cellHorizMargins = cell.Margin.Left + cell.Margin.Right;
					}

					double currentWidth = GetColumnWidthValues()[i];
					double currMin = 0;
					if (cell.Paragraphs[0] is TextFragment)
					{
						var textFragment = cell.Paragraphs[0] as TextFragment;
						// The needed width is the measured text plus the cell's horizontal
						// margins, the column border allowance and a 0.01 margin.
						currMin = textFragment.TextState.MeasureString(textFragment.Text) + cellHorizMargins + borderWidths[i] + 0.01;
					}
					else if (cell.Paragraphs[0] is HtmlFragment)
					{
						FormattedFragment formattedFragment = cell.Paragraphs[0] as FormattedFragment;
						double restWidth = 0;
						// An HTML fragment is measured against the width the other columns leave
						// free.
						for (int j = 0; j < GetColumnWidthValues().Length; j++)
						{
							if (i != j)
							{
								restWidth += GetColumnWidthValues()[j];
							}
						}

						currMin = formattedFragment.MeasureWidth(width - restWidth);
					}

					//Update the table column info
					if (currMin > currentWidth && cell.ColSpan == 1)
					{
						GetColumnWidthValues()[i] = currMin;
					}
				}
			}

			// Only a table that never breaks is shrunk back to fit the available width after
			// growing to its content.
			if (Broken == TableBroken.None)
			{
				FitColumnsToWidth(width);
			}
		}

		private void SetRowParameters(Row row, int rowNumber)
		{
			for (int i = 0; i < row.Cells.Count; ++i)
			{
				Cell cell = row.Cells[i];
				// Every cell gets its column's width; cells beyond the last column get the last
				// width.
				cell.SetWidth(GetColumnWidth(i));

				//if is a multicol header, placed the table in the upper-left cell, else don't repeat
				if ((cell.RowSpan != 1) || (cell.ColSpan != 1))
				{
					// Each unanchored spanning cell is copied into every grid slot it covers, so
					// later rows and columns keep aligned cell indexes. For RowSpan 2 and ColSpan
					// 2 at (0,0), copies go to (0,1), (1,0) and (1,1).
					if (!cell.IsAnchored())
					{
						for (int j = rowNumber; j < cell.RowSpan + rowNumber; ++j)
						{
							for (int k = i; k < cell.ColSpan + i; ++k)
							{
								// The copies are anchored so they are not expanded again. All but
								// the bottom-right copy become 1×1 repeated placeholders; the
								// bottom-right copy keeps the full spans.
								if ((j != rowNumber) || (k != i))
								{
									Cell newCell = cell.Clone() as Cell;
									if (j > Rows.Count - 1)
									{
										// If the span reaches past the last row, the last row's
										// cell in this column takes the span and is marked not
										// repeated instead of receiving a copy.
										Rows[Rows.Count - 1].Cells[i].SetRepeated(false);
										Rows[Rows.Count - 1].Cells[i].RowSpan = cell.RowSpan;
									}
									else
									{
										Row currentRow = Rows[j];
										if (currentRow.Cells.Count > k)
											currentRow.Cells.Insert(k, newCell);
										else
											currentRow.Cells.Add(newCell);
										newCell.SetAnchored(true);
										if ((j != cell.RowSpan + rowNumber - 1) ||
												(k != cell.ColSpan + i - 1))
										{
											newCell.ColSpan = 1;
											newCell.RowSpan = 1;
											newCell.SetRepeated(true);
										}
									}
								}
							}
						}

						// The original cell is itself marked repeated once its copies are placed.
						cell.SetRepeated(true);
					}
				}
			}
		}

		private void ComputeColumnWidths(double width)
		{
			// Runs once per layout and needs LayoutColumns to have set the widths array first.
			if (columnInfoComputed || GetColumnWidthValues() == null)
				return;

			double[] borderWidths = new double[GetColumnWidthValues().Length];
			for (int i = 0; i < borderWidths.Length; i++)
			{
				borderWidths[i] = 0;
				// AutoFitToContent starts each column at 0 so that AdjustColumnsToContent can grow
				// it from the measured content.
				if (ColumnAdjustment == ColumnAdjustment.AutoFitToContent)
				{
					GetColumnWidthValues()[i] = 0;
				}
			}

			for (int j = 0; j < Rows.Count; j++)
			{
				Row row = Rows[j];
				if (row != null)
				{
					// Rows with more cells than any seen so far raise the column count used by
					// AutoFitToWindow.
					if (row.Cells.Count > GetColumnCount())
					{
						SetColumnCount(row.Cells.Count);
					}

					row.ApplyTableDefaults(this);

					//Browse the Cells
					for (int i = 0; i < row.Cells.Count; i++)
					{
						Cell cell = row.Cells[i];
						// A row's vertical alignment overrides only cells still at Center, the
						// value treated here as not set.
						if (row.VerticalAlignment != VerticalAlignment.None &&
								cell.VerticalAlignment == VerticalAlignment.Center)
							cell.VerticalAlignment = row.VerticalAlignment;
						if (cell.Border != null)
						{
							double cellBorder = GetHorizontalBorderWidth(cell.Border);
							// Per column, the widest horizontal border of any cell is kept.
							if ((i < borderWidths.Length) && (borderWidths[i] < cellBorder))
							{
								borderWidths[i] = cellBorder;
							}
						}

						var nestedTable = cell.GetNestedTable();
						if (nestedTable != null && i < borderWidths.Length)
						{
							// A nested table adds its minimum width to its column's allowance,
							// measured recursively.
							borderWidths[i] += nestedTable.MeasureMinimumWidth();
						}
					}
				}
			}

			// Automatically fit to Window
			if (ColumnAdjustment == ColumnAdjustment.AutoFitToWindow)
			{
				// Splits the width evenly. For example, 600 points over 4 columns gives 150 each.
				double calculatedWidth = width / GetColumnCount();
				for (int i = 0; i < GetColumnCount(); i++)
				{
					GetColumnWidthValues()[i] = calculatedWidth;
				}
			}

			if (!IsBordersIncluded)
			{
				// The border allowance is added on top, so a column of 100 with 1-point left and
				// right borders (multiplier 1) becomes 102.
				for (int i = 0; i < borderWidths.Length; i++)
					GetColumnWidthValues()[i] += borderWidths[i];
			}

			for (int j = 0; j < Rows.Count; j++)
			{
				Row row = Rows[j];
				if (row != null && ColumnAdjustment == ColumnAdjustment.AutoFitToContent)
				{
					AdjustColumnsToContent(row, borderWidths, width);
				}
			}

			// Span expansion runs last, after all widths are final, because it copies those widths
			// into the cells.
			for (int j = 0; j < Rows.Count; j++)
			{
				Row row = Rows[j];
				if (row != null)
				{
					SetRowParameters(row, j);
				}
			}

			columnInfoComputed = true;
		}

		internal double GetRepeatingRowsHeight()
		{
			double height = 0;
			// Height of the header rows repeated on each page. Rows must hold at least
			// RepeatingRowsCount entries.
			for (int i = 0; i < RepeatingRowsCount; i++)
			{
				height += Rows[i].GetTotalHeight();
			}

			return height;
		}

		internal object FindElementById(string id)
		{
			// Searches depth-first through rows, cells and paragraphs, then through each text
			// fragment's segments. The first match is returned, or null if nothing matches.
			foreach (Row row in Rows)
			{
				foreach (Cell cell in row.Cells)
				{
					foreach (BaseParagraph paragraph in cell.Paragraphs)
					{
						if (paragraph.GetAnchorName() == id)
							return paragraph;

						if (paragraph is TextFragment)
						{
							foreach (TextSegment segment in (paragraph as TextFragment).Segments)
							{
								if (segment.GetAnchorName() == id)
									return segment;
							}
						}
					}
				}
			}

			return null;
		}

		internal double MeasureMinimumWidth()
		{
			double total = 0;
			// A fixed width of 1000 is used only so that the columns array exists with the right
			// length.
			LayoutColumns(1000, null);
			double[] minWidths = new double[GetColumnWidthValues().Length];
			for (int i = 0; i < minWidths.Length; i++)
			{
				minWidths[i] = 0;
			}

			// The result is the widest cell border per column plus any nested table minimums; the
			// column widths themselves are not counted. For example, a 3-point border and a nested
			// minimum of 40 give 43 for that column.
			for (int j = 0; j < Rows.Count; j++)
			{
				Row row = Rows[j];
				if (row != null)
				{
					row.ApplyTableDefaults(this);
					for (int i = 0; i < row.Cells.Count; i++)
					{
						Cell cell = row.Cells[i];
						if (cell.Border != null)
						{
							double cellBorder = GetHorizontalBorderWidth(cell.Border);
							if (minWidths[i] < cellBorder)
							{
								minWidths[i] = cellBorder;
							}
						}

						Table nestedTable = cell.GetNestedTable();
						if (nestedTable != null)
						{
							minWidths[i] += nestedTable.MeasureMinimumWidth();
						}
					}
				}
			}

			for (int i = 0; i < minWidths.Length; i++)
			{
				total += minWidths[i];
			}

			return total;
		}

		internal double GetRepeatingColumnsWidth()
		{
			double width = 0;
			// Sum of the first RepeatingColumnsCount column widths.
			for (int i = 0; i < RepeatingColumnsCount; i++)
			{
				width += GetColumnWidthValues()[i];
			}

			return width;
		}

		private void RenderSpannedCells(Row row, int rowNumber, Page page, List<Operator> operators)
		{
			for (int i = 0; i < row.Cells.Count; i++)
			{
				Cell cell = row.Cells[i];
				if (cell.RowSpan > 1)
				{
					// For an anchored copy inside a row span, the loop walks up to the nearest row
					// whose cell in this column is not a repeated placeholder. That row holds the
					// span's origin, or row 0 if there is none.
					if (cell.IsAnchored())
					{
						int j = rowNumber - 1;
						for (; j >= 0; j--)
						{
							if (!Rows[j].Cells[i].IsRepeated())
								break;
						}

						if (j == -1)
							j = 0;

						// The remainder is drawn in the origin's rectangle, but with its bottom
						// moved up to this cell's top.
						Rectangle rectangle = Rows[j].Cells[i].GetRectangle().Clone() as Rectangle;
						Cell remainder = cell.Clone() as Cell;
						remainder.SetRectangle(rectangle);
						remainder.GetRectangle().LLY = cell.GetRectangle().URY;
						operators.AddRange(remainder.BuildOperators(this, page, 0, false));
						// If the remainder still has paragraphs left to place, they move to this
						// cell. Otherwise the paragraphs in this column are cleared from this row
						// down to the next cell that starts a new span.
						if (remainder.Paragraphs.Count > remainder.GetParagraphIndex())
						{
							cell.Paragraphs = remainder.Paragraphs;
						}
						else
						{
							for (j = rowNumber; j < Rows.Count; j++)
							{
								Rows[j].Cells[i].Paragraphs.Clear();
								if (Rows[j].Cells[i].RowSpan > 1)
									break;
							}
						}
					}
				}
			}
		}

		private void CollectRowOperators(List<Operator> operators, int count)
		{
			// Operators are moved out and cleared so a row drawn again later does not emit them
			// twice.
			for (int i = 0; i < count; i++)
			{
				if (Rows[i] != null)
				{
					operators.AddRange(Rows[i].GetOperators());
					Rows[i].GetOperators().Clear();
				}
			}
		}

		private Row CreateBreakTextRow(double x, double y, bool measureOnly, double width, double bottom, Page page)
		{
			// Without BreakText, no row is built and no space is reserved.
			if (BreakText == null)
				return null;

			int rowIndex = 0;
			// The first row is cloned as a template so the break text uses the same cell geometry.
			// Its content is replaced and rendered once, just to learn its height.
			Row row = Rows[0].Clone() as Row;
			Cell cell = row.Cells[0];
			cell.Paragraphs.Clear();
			cell.Paragraphs.Add(BreakText);
			row.RenderOnPage(this, ref y, ref x, measureOnly, width, bottom, page, ref rowIndex);
			return row;
		}

		internal bool LayoutRows(ref double x, ref double y, bool measureOnly, double width, double bottom, Page page, bool breakPending, List<Operator> operators)
		{
			double previousRowBottom = 0;
			int markedContentStart = 0;
			// Marked content opens before any table content. markedContentStart records the
			// position just after BDC, where the background is inserted later.
			if (!string.IsNullOrEmpty(GetMarkedContentTag()))
			{
				if (GetMarkedContentId() > -1)
				{
					var properties = new Dictionary<string, PdfValue>();
					properties.Add(StringDecoder2.GetString(1581149149), new PdfValue(GetMarkedContentId()));
					operators.Add(new BDC(GetMarkedContentTag(), new PdfValue(properties)));
					markedContentStart = operators.Count;
				}
			}

			SetBreakPending(breakPending);
			LayoutColumns(width, page);
			// A non-zero Left or Top overrides the flow position. Top counts down from the top
			// edge of the page.
			if (Left != 0f)
			{
				x = Left;
			}

			if (Top != 0f)
			{
				y = page.Rect.Height - Top;
				// A Top below the top margin is cleared after a real layout, so a continuation of
				// the table starts at the flow position.
				if (!measureOnly && Top > page.PageInfo.Margin.Top)
				{
					Top = 0f;
				}
			}

			double horizontalMargins = 0;
			if (Margin != null)
			{
				y = y - Margin.Top;
				x = x + Margin.Left;
				horizontalMargins = Margin.Left + Margin.Right;
			}

			// The start point is moved inside the table's left and top border before rows are
			// placed.
			double borderOffset = Border == null || Border.Left == null ? 0f : Border.Left.LineWidth;
			AdjustForBorders(ref x, ref y, Border, borderOffset);
			double startY = y;
			double startX = x;
			double maxWidth = 0;
			SetRowLimit(0);
			bool finished = true;
			// Column widths are computed against the width left after the table's own horizontal
			// margins.
			ComputeColumnWidths(width - horizontalMargins);
			Row breakRow = CreateBreakTextRow(x, y, measureOnly, width, bottom, page);
			// Raising the bottom limit by the break row's height leaves room to draw the break
			// text below the last row.
			bottom = bottom + (breakRow == null ? 0 : breakRow.GetTotalHeight());

			// A non-breakable table marked IsInNextPage that does not fit resets its flags and
			// returns false, so the caller retries on the next page. EMC still closes the marked
			// content.
			if (!IsBroken && Broken == TableBroken.IsInNextPage && y - Rows.ComputeTotal(this, page, y, bottom) < bottom)
			{
				IsBroken = true;
				Broken = TableBroken.None;
				if (!string.IsNullOrEmpty(GetMarkedContentTag()) && GetMarkedContentId() > -1)
					operators.Add(new EMC());
				return false;
			}

			for (int j = 0; j < Rows.Count; j++)
			{
				previousRowBottom = 0;
				Row row = Rows[j];
				// Repeating rows take the repeating style on every pass, since they may be fresh
				// clones.
				if (RepeatingRowsStyle != null && j < RepeatingRowsCount)
				{
					foreach (Cell cell in row.Cells)
					{
						cell.ApplyTextState(RepeatingRowsStyle);
						cell.BackgroundColor = RepeatingRowsStyle.BackgroundColor;
					}
				}

				// A row fails if it is the null marker, is flagged for a new page, has no space
				// left, or cannot render within bottom.
				if (row == null || row.IsInNewPage || bottom >= y || !row.RenderOnPage(this, ref y, ref x, measureOnly, width, bottom, page, ref j))
				{
					finished = false;
					if (measureOnly || row == null)
						break;

					// A row split by the page break finishes its spanned cells' remainders into
					// its own operators.
					if (row.IsRowBroken)
						RenderSpannedCells(row, j, page, row.GetOperators());

					if (row.GetCumulativeWidth() > maxWidth)
						maxWidth = row.GetCumulativeWidth();

					if (row.IsInNewPage)
						row.IsInNewPage = false;

					// Header rows are cloned, with their fragments' keep-with-next flags reset, so
					// the copies drawn on the next page start clean.
					for (int i = 0; i < RepeatingRowsCount; i++)
					{
						Rows[i] = Rows[i].Clone() as Row;
						foreach (Cell cell in Rows[i].Cells)
						{
							ResetFragmentFlags(cell.Paragraphs);
						}
					}

					// Other break modes, or a table that must not break, stop here without
					// removing any rows.
					if ((Broken != TableBroken.None && Broken != TableBroken.VerticalInSamePage) || !IsBroken)
						break;

					// drawnRows counts the non-repeating rows that fit. With one repeating row and
					// failure at j = 5, rows 1 to 4 are emitted and removed, and the failed row
					// becomes index 1.
					int drawnRows = j - RepeatingRowsCount;
					if (drawnRows >= 1)
					{
						CollectRowOperators(operators, j);
						if (!row.IsRowBroken)
						{
							// The previous row's remaining height can lie below y, and it then
							// sets the bottom edge of the border.
							Row previousRow = Rows[j - 1];
							if (previousRow != null && previousRow.RemainingHeight.HasValue)
								previousRowBottom = previousRow.RemainingHeight.Value;
						}

						Rows.RemoveRange(RepeatingRowsCount, drawnRows);
					}

					// If nothing beyond the headers fit, the operators of the headers and of the
					// failed row are discarded. The whole attempt then moves to the next page
					// without drawing.
					if (drawnRows <= 0 && !row.IsRowBroken && !row.NeedsPageBreak())
					{
						for (int i = 0; i <= RepeatingRowsCount; i++)
						{
							if (i < Rows.Count)
								Rows[i].GetOperators().Clear();
						}
					}

					SetRowLimit(drawnRows);
					break;
				}

				// Every row starts at the table's left edge.
				x = startX;
				if (row.GetCumulativeWidth() > maxWidth)
					maxWidth = row.GetCumulativeWidth();

				SetRowLimit(j + 1);
			}

			// After a normal finish or a page break, pending operators are emitted, then the
			// border and background are added.
			if (finished || Broken != TableBroken.VerticalInSamePage)
			{
				CollectRowOperators(operators, Rows.Count);
				if (Border != null)
				{
					// The border and background are skipped when only the repeating headers would
					// be enclosed.
					if (GetRowLimit() > 0 || RepeatingRowsCount == 0)
					{
						// The higher of y and the previous row's remaining bottom becomes the
						// border's bottom edge, since larger y is higher on the page.
						DrawBorder(Border, new Point(startX, startY), new Point(startX + maxWidth, previousRowBottom > y ? previousRowBottom : y), operators, CornerStyle);
						y = y - GetBorderSideWidth(Border.Bottom);
					}
				}

				if (BackgroundColor != null)
				{
					if (GetRowLimit() > 0 || RepeatingRowsCount == 0)
					{
						var backgroundOperators = new List<Operator>();
						DrawBackground(new Point(startX, startY), maxWidth, y - startY, BackgroundColor, backgroundOperators, CornerPosition.None, 0);
						// Background operators are inserted in reverse at markedContentStart,
						// which keeps their order and places the fill before the row content so it
						// paints beneath it.
						for (int i = backgroundOperators.Count - 1; i >= 0; i--)
						{
							operators.Insert(markedContentStart, backgroundOperators[i]);
						}
					}
				}
			}

			// Vertical breaking continues with the next column band; the same-page variant first
			// moves x back out of the border offset.
			if (Broken == TableBroken.Vertical || (finished && Broken == TableBroken.VerticalInSamePage))
			{
				if (Broken == TableBroken.VerticalInSamePage)
					x = x - borderOffset;

				finished = ContinueAfterVerticalBreak(ref x, ref y, width, page, measureOnly, operators);
			}

			// On an unfinished table, the break row is drawn again in the space that was reserved
			// for it.
			if (breakRow != null && !measureOnly && !finished)
			{
				int rowIndex = 0;
				breakRow.GetOperators().Clear();
				breakRow.RenderOnPage(this, ref y, ref x, measureOnly, width, bottom - breakRow.GetTotalHeight(), page, ref rowIndex);
				operators.AddRange(breakRow.GetOperators());
			}

			if (!string.IsNullOrEmpty(GetMarkedContentTag()) && GetMarkedContentId() > -1)
				operators.Add(new EMC());

			return finished;
		}

		private static CultureInfo GetCulture()
		{
			if (culture == null)
				culture = CultureInfo.InvariantCulture;

			return culture;
		}

		internal static double ParseLength(string value)
		{
			// Two suffix markers are checked. The first drops the last two characters and
			// multiplies by 28.7; the second drops the last four and multiplies by 72. Both parse
			// with the invariant culture.
			if (value.IndexOf(StringDecoder2.GetString(1580723026)) != -1)
				return Convert.ToDouble(value.Substring(0, value.Length - 2), GetCulture()) * 28.7;

			if (value.IndexOf(StringDecoder2.GetString(1580948158)) != -1)
				return Convert.ToDouble(value.Substring(0, value.Length - 4), GetCulture()) * 72;

			// A plain number is read with the current culture. If that fails and the text contains
			// the invariant decimal separator, it is read again with the invariant culture;
			// otherwise the exception propagates.
			try
			{
				return Convert.ToDouble(value, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				if (value.Contains(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator))
					return Convert.ToDouble(value, CultureInfo.InvariantCulture);

				throw;
			}
		}

		internal static double[] ParseColumnWidths(string widths, double totalWidth, bool limitToTotal)
		{
			double usedWidth = 0;
			// Entries are separated by single spaces. A percentage entry has its final character
			// removed and becomes that fraction of totalWidth, so 50% of 400 gives 200.
			string[] parts = widths.Trim().Split(' ');
			double[] result = new double[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				double width;
				if (parts[i].IndexOf('%') != -1)
				{
					parts[i] = parts[i].Remove(parts[i].Length - 1, 1);
					width = Convert.ToDouble(parts[i], CultureInfo.CurrentCulture) / 100 * totalWidth;
				}
				else
				{
					width = ParseLength(parts[i]);
					// Only absolute entries count against totalWidth. The first entry that
					// overflows is clipped to what remains and the array is returned early, so
					// later entries stay 0. For example, "100 150 100" with total 300 gives [100,
					// 150, 50].
					if (limitToTotal)
					{
						if (usedWidth + width > totalWidth)
						{
							result[i] = totalWidth - usedWidth;
							return result;
						}

						usedWidth += width;
					}
				}

				result[i] = width;
			}

			return result;
		}

		internal void LayoutColumns(double width, Page page)
		{
			// Auto-fit-to-content widths are kept once computed, so later passes do not overwrite
			// them with the parsed values.
			if (columnInfoComputed && ColumnAdjustment == ColumnAdjustment.AutoFitToContent)
				return;

			if (ColumnWidths == null)
			{
				// Without explicit widths, every column of the widest row gets the first default
				// entry. For example, 3 cells with "20%" and width 500 gives 100 each.
				if (Rows.Count > 0)
				{
					int maxCells = 0;
					foreach (Row row in Rows)
					{
						if (row == null)
							continue;

						if (row.Cells.Count > maxCells)
							maxCells = row.Cells.Count;
					}

					SetColumnWidthValues(new double[maxCells]);
					double defaultWidth = ParseColumnWidths(DefaultColumnWidth, width, false)[0];
					for (int i = 0; i < maxCells; i++)
					{
						GetColumnWidthValues()[i] = defaultWidth;
					}
				}
			}
			else
			{
				// The available width is reduced by Left, measured from the page's left margin
				// when a page is given. Overflowing widths are clipped only for a non-breaking,
				// non-centred table.
				SetColumnWidthValues(ParseColumnWidths(ColumnWidths,
					width - (Left == 0f ? 0 : page == null ? Left : Left - page.PageInfo.Margin.Left),
					Broken == TableBroken.None && Alignment != HorizontalAlignment.Center));
			}

			if (Alignment == HorizontalAlignment.Center)
			{
				double total = 0;
				for (int i = 0; i < GetColumnWidthValues().Length; i++)
				{
					total += GetColumnWidthValues()[i];
				}

				// A centred table that is too wide is scaled down proportionally and keeps its
				// Left value.
				if (total > width)
				{
					for (int i = 0; i < GetColumnWidthValues().Length; i++)
					{
						GetColumnWidthValues()[i] = GetColumnWidthValues()[i] * width / total;
					}

					return;
				}

				// Otherwise Left is set so the table sits in the middle. For width 500, total 300,
				// page margin 20 and table margin 0, Left becomes 120.
				Left = (float)((page == null ? 0 : page.PageInfo.Margin.Left) + Margin.Left + (width - total) / 2);
			}
		}

		/// <summary>
		/// Gets width of the table in points
		/// </summary>
		/// <returns></returns>
		public double GetWidth()
		{
			// A clone is laid out in a throwaway document, so this table's state is untouched; the
			// clone's final column widths are then summed.
			Document document = new Document();
			Page page = document.Pages.Add();
			Table table = Clone() as Table;

			page.Paragraphs.Add(table);
			ParagraphLayout2 layout = new ParagraphLayout2(page, page.Paragraphs, new List<Operator>(),
				int.MaxValue, int.MaxValue, new MarginInfo(),
				0, int.MaxValue, true, true, true, false,
				Alignment, true, VerticalAlignment, 0, this);
			layout.Layout();

			double actualWidth = 0;
			for (int i = 0; i < table.GetColumnWidthValues().Length; i++)
			{
				actualWidth += table.GetColumnWidthValues()[i];
			}

			return actualWidth;
		}

		internal void ResetFragmentFlags(Paragraphs paragraphs)
		{
			foreach (BaseParagraph paragraph in paragraphs)
			{
				// Clears keep-with-next on formatted fragments so they can be laid out again
				// without being tied to a following paragraph.
				var formattedFragment = paragraph as FormattedFragment;
				if (formattedFragment != null)
					formattedFragment.SetKeptWithNext(false);
			}
		}

		/// <summary>
		/// Gets height of the table in points with auto fit for height
		/// </summary>
		/// <param name="parentPage">Effects height calculation if the is paragraph height adjustment to the page height</param>
		/// <returns></returns>
		public double GetHeight(Page parentPage = null)
		{
			//Create temporary document to measure the height. 
			Document document = new Document();
			// Lays out this table itself, not a copy, on a temporary page whose content height is
			// effectively unlimited unless a parent page supplies its actual height.
			Page page = document.Pages.Add();
			page.Paragraphs.Add(this);

			double pageHeightCommitted = parentPage != null ? parentPage.PageInfo.GetActualHeight() : int.MaxValue;

			ParagraphLayout2 layout = new ParagraphLayout2(page, page.Paragraphs, new List<Operator>(),
				pageHeightCommitted, int.MaxValue, new MarginInfo(),
				0, int.MaxValue, true, true, true, false,
				Alignment, true, VerticalAlignment, 0, null);

			int i, j;
			Cell cell;
			Row row;
			layout.Layout();

			// Afterwards the layout changes are undone: widths will be recomputed, anchored span
			// copies are removed, repeated flags cleared and fragment flags reset. This lets the
			// table be laid out again for real.
			columnInfoComputed = false;
			for (i = Rows.Count - 1; i >= 0; i--)
			{
				row = Rows[i];
				for (j = row.Cells.Count - 1; j >= 0; j--)
				{
					cell = row.Cells[j];
					cell.SetRepeated(false);
					if (cell.IsAnchored())
						row.Cells.Remove(cell);
					else
						ResetFragmentFlags(cell.Paragraphs);
				}
			}

			// Layout starts from int.MaxValue, so the distance down to the layout's end Y is the
			// table's height.
			return int.MaxValue - layout.GetEndY();
		}

		public void SetColumnTextState(int colNumber, TextState textState)
		{
			if (GetColumnTextStates() == null)
			{
				// On first use the array gets one slot per ColumnWidths entry, so ColumnWidths
				// must be set; for "100 100 100", colNumber may be 0 to 2.
				var numCols = ColumnWidths.Trim().Split(' ').Length;
				SetColumnTextStates(new TextState[numCols]);
			}

			GetColumnTextStates()[colNumber] = textState;
		}

		/// <summary>
		/// Method imports data from the object array to the rows and columns of the 
		/// table. The first filled row and the first filled column defines the location on the 
		/// table from which the filling should be started. So, if the first filled row is 5, 
		/// data array row number 1 will be copied to the first row of the table, data array 
		/// row number 2 to the second row, and so on. If a table contains some data in any 
		/// cell already, it will be overwritten by the data from the array.
		/// </summary>
		/// <param name="importedArray">Array with data to be imported to the table.</param>
		/// <param name="firstFilledRow">The first filled row.</param>
		/// <param name="firstFilledColumn">The first filled column.</param>
		/// <param name="isLeftColumnsFilled">true if left columns filled.</param>
		public void ImportArray(object[] importedArray, int firstFilledRow, int firstFilledColumn, bool isLeftColumnsFilled)
		{
			TableFiller.FillTable(importedArray, this, firstFilledRow, firstFilledColumn, isLeftColumnsFilled, false);
		}

		/// <summary>
		/// Method imports data from DataTable.
		/// </summary>
		/// <param name="importedDataTable">DataTable to be imported to the table.</param>
		/// <param name="isColumnNamesImported">true if column names should be imported as first row.</param>
		/// <param name="firstFilledRow">The first row.</param>
		/// <param name="firstFilledColumn">The first columns.</param>		
		public void ImportDataTable(DataTable importedDataTable, bool isColumnNamesImported, int firstFilledRow, int firstFilledColumn)
		{
			// Imports at most int.MaxValue rows and 256 columns, with HTML text disabled.
			TableFiller.FillFromDataTable(importedDataTable, int.MaxValue, 256, this, firstFilledRow, firstFilledColumn, isColumnNamesImported, false);
		}

		/// <summary>
		/// Method imports data from DataTable.			
		/// </summary>
		/// <param name="importedDataTable">DataTable to be imported to the table.</param>
		/// <param name="isColumnNamesShown">true if column names should be imported as first row.</param>
		/// <param name="firstFilledRow">The first filled row.</param>
		/// <param name="firstFilledColumn">The first filled column.</param>
		/// <param name="maxRows">Maximum rows quantity.</param>
		/// <param name="maxColumns">Maximum columns quantity.</param>
		/// <param name="isHtmlSupported">Should we support html syntax in adding text.</param>
		public void ImportDataTable(DataTable importedDataTable, bool isColumnNamesShown, int firstFilledRow, byte firstFilledColumn, int maxRows, int maxColumns, bool isHtmlSupported = false)
		{
			TableFiller.FillFromDataTable(importedDataTable, maxRows, maxColumns, this, firstFilledRow, firstFilledColumn, isColumnNamesShown, isHtmlSupported);
		}

		/// <summary>
		/// Method imports data from DataTable.
		/// </summary>
		/// <param name="importedDataTable">DataTable to be imported to the table.</param>
		/// <param name="sourceRowList">List of dataTable's rows which should be imported to table. DataTable rows are enumerated from the 0. All rows should be presented in this list. If one or several rows are absent in this list, exception will be thrown.</param>
		/// <param name="sourceColumnList">List of dataTable's columns which should be imported to table.</param>
		/// <param name="firstFilledRow">The first filled row.</param>
		/// <param name="firstFilledColumn">The first filled columns.</param>
		/// <param name="showColumnNamesAsFirstRow">true if column names should be imported as first row.</param>
		/// <param name="isHtmlSupported">Should we support html syntax in adding text.</param>								
		public void ImportDataTable(DataTable importedDataTable, int[] sourceRowList, int[] sourceColumnList, int firstFilledRow, int firstFilledColumn, bool showColumnNamesAsFirstRow, bool isHtmlSupported = false)
		{
			TableFiller.FillFromDataTable(importedDataTable, sourceRowList, sourceColumnList, this, firstFilledRow, firstFilledColumn, showColumnNamesAsFirstRow, isHtmlSupported);
		}

		/// <summary>
		/// Method imports data from DataView to the rows and columns of the 
		/// table. The first filled row and the first filled column defines the location on the 
		/// table from which the filling should be started.If a table contains some data in any 
		/// cell already, it will be overwritten by the data from the array.
		/// </summary>
		/// <param name="sourceDataView">DataView instance as data source.</param>
		/// <param name="firstFilledRow">The first row.</param>
		/// <param name="firstFilledColumn">The first columns.</param>
		/// <param name="isColumnNamesImported">true if column names should be imported as first row.</param>
		/// <param name="maxRows">Maximum rows quantity.</param>
		/// <param name="maxColumns">Maximum columns quantity.</param>
		public void ImportDataView(DataView sourceDataView, bool isColumnNamesImported, int firstFilledRow, int firstFilledColumn, int maxRows, int maxColumns)
		{
			TableFiller.FillFromDataView(sourceDataView, maxRows, maxColumns, this, firstFilledRow, firstFilledColumn, isColumnNamesImported);
		}

		/// <summary>
		/// Method to clone table.
		/// </summary>
		/// <returns>return Table copy.</returns>
		public override object Clone()
		{
			// Rows are cloned one by one, and margin, border and padding objects are cloned as
			// well. Colors and text states are assigned, so the copy shares them with this table.
			Table table = new Table();
			for (int i = 0; i < Rows.Count; i++)
			{
				var row = Rows[i];
				table.Rows.Add(row.Clone() as Row);
			}

			table.Margin = Margin?.Clone() as MarginInfo;
			table.CornerStyle = CornerStyle;
			table.ColumnAdjustment = columnAdjustment;
			table.BackgroundColor = BackgroundColor;
			table.RepeatingRowsStyle = RepeatingRowsStyle;
			table.RepeatingRowsCount = RepeatingRowsCount;
			table.ColumnWidths = ColumnWidths;
			table.Broken = Broken;
			if (DefaultCellBorder != null)
			{
				table.DefaultCellBorder = DefaultCellBorder.Clone() as BorderInfo;
			}

			table.DefaultColumnWidth = DefaultColumnWidth;
			if (Border != null)
			{
				table.Border = Border.Clone() as BorderInfo;
			}

			if (DefaultCellPadding != null)
			{
				table.DefaultCellPadding = DefaultCellPadding.Clone() as MarginInfo;
			}

			// Computed widths, row limit, column text states and marked content are not copied, so
			// the clone is laid out from scratch.
			table.DefaultCellTextState = DefaultCellTextState;
			table.HorizontalAlignment = HorizontalAlignment;
			table.Alignment = Alignment;
			table.IsBordersIncluded = IsBordersIncluded;
			table.RepeatingColumnsCount = RepeatingColumnsCount;
			table.Left = Left;
			table.Top = Top;
			table.IsBroken = IsBroken;

			return table;
		}

		internal override void WriteXml(XmlTextWriter writer)
		{
			// Only values that differ from their defaults are written as attributes, followed by
			// the base attributes and then the child elements.
			writer.WriteStartElement("Table");
			if (IsBordersIncluded)
				writer.WriteAttributeString("isBordersIncluded", IsBordersIncluded.ToString());
			if (CornerStyle != BorderCornerStyle.None)
				writer.WriteAttributeString("cornerStyle", ((int)CornerStyle).ToString());
			if (BackgroundColor != null)
				writer.WriteAttributeString("backgroundColor", BackgroundColor.ToString());
			if (RepeatingRowsCount != 0)
				writer.WriteAttributeString("repeatingRowsCount", RepeatingRowsCount.ToString());
			if (ColumnWidths != null)
				writer.WriteAttributeString("ColumnWidths", ColumnWidths);
			if (Broken != TableBroken.None)
				writer.WriteAttributeString("broken", ((int)Broken).ToString());
			if (DefaultColumnWidth != "20%")
				writer.WriteAttributeString("DefaultColumnWidth", DefaultColumnWidth);
			if (Alignment != HorizontalAlignment.Left)
				writer.WriteAttributeString("alignment", Alignment.ToString());
			if (Left != 0)
				writer.WriteAttributeString("offsetX", Left.ToString());
			if (Top != 0)
				writer.WriteAttributeString("offsetY", Top.ToString());
			if (IsBroken != true)
				writer.WriteAttributeString("isBroken", IsBroken.ToString());
			if (ColumnAdjustment != ColumnAdjustment.Customized)
				writer.WriteAttributeString("columnAdjustment", ColumnAdjustment.ToString());
			base.WriteXml(writer);
			if (Border != null)
			{
				writer.WriteStartElement("Border");
				Border.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (DefaultCellBorder != null)
			{
				writer.WriteStartElement("DefaultCellBorder");
				DefaultCellBorder.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (DefaultCellPadding != null)
			{
				writer.WriteStartElement("DefaultCellPadding");
				DefaultCellPadding.WriteNonZeroAttributes(writer);
				writer.WriteEndElement();
			}

			if (RepeatingRowsStyle != null)
				RepeatingRowsStyle.WriteXml(writer, "RepeatingRowsStyle");
			// The getter creates a text state if none exists, so this element is always written.
			if (DefaultCellTextState != null)
				DefaultCellTextState.WriteXml(writer, "DefaultCellTextState");
			// Rows are written last, after all table-level settings.
			foreach (Row row in Rows)
			{
				row.WriteXml(writer);
			}

			writer.WriteEndElement();
		}

		internal override void ReadXml(XmlReader reader)
		{
			int attributeCount = reader.AttributeCount;
			// Attributes are read first; any name not handled here goes to the base class.
			for (int i = 0; i < attributeCount; i++)
			{
				reader.MoveToAttribute(i);
				switch (reader.Name)
				{
					case "isBordersIncluded":
						IsBordersIncluded = Convert.ToBoolean(reader.Value);
						break;
					case "isBroken":
						IsBroken = Convert.ToBoolean(reader.Value);
						break;
					case "columnAdjustment":
						ColumnAdjustment = (ColumnAdjustment)Enum.Parse(typeof(ColumnAdjustment), reader.Value);
						break;
					case "cornerStyle":
						CornerStyle = (BorderCornerStyle)Convert.ToInt32(reader.Value);
						break;
					case "backgroundColor":
						BackgroundColor = Color.Parse(reader.Value);
						break;
					case "repeatingRowsCount":
						RepeatingRowsCount = Convert.ToInt32(reader.Value);
						break;
					case "ColumnWidths":
						ColumnWidths = reader.Value;
						break;
					case "DefaultColumnWidth":
						DefaultColumnWidth = reader.Value;
						break;
					case "broken":
						Broken = (TableBroken)Convert.ToInt32(reader.Value);
						break;
					case "alignment":
						Alignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), reader.Value);
						break;
					case "offsetY":
						Top = Convert.ToSingle(reader.Value);
						break;
					case "offsetX":
						Left = Convert.ToSingle(reader.Value);
						break;
					default:
						base.ReadXml(reader);
						break;
				}
			}

			// After a child element has read itself, skipRead stops the next Read call, so the
			// node where that child stopped is examined instead of being skipped.
			bool skipRead = false;
			while (skipRead || reader.Read())
			{
				skipRead = false;
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						switch (reader.Name)
						{
							case "Border":
								Border = new BorderInfo();
								Border.ReadXml(reader);
								skipRead = true;
								break;
							case "DefaultCellBorder":
								DefaultCellBorder = new BorderInfo();
								DefaultCellBorder.ReadXml(reader);
								skipRead = true;
								break;
							case "DefaultCellPadding":
								DefaultCellPadding = new MarginInfo();
								DefaultCellPadding.ReadAttributes(reader);
								skipRead = true;
								break;
							case "DefaultCellTextState":
								DefaultCellTextState = new TextState();
								DefaultCellTextState.ReadXml(reader);
								skipRead = true;
								break;
							case "Row":
								var row = new Row();
								row.ReadXml(reader);
								Rows.Add(row);
								// If reading the row left the reader on some other end element,
								// such as the table's own closing tag, parsing stops there.
								if (reader.NodeType == XmlNodeType.EndElement && reader.Name != "Row")
								{
									return;
								}

								break;
							case "RepeatingRowsStyle":
								RepeatingRowsStyle = new TextState();
								RepeatingRowsStyle.ReadXml(reader);
								skipRead = true;
								break;
							default:
								base.ReadXml(reader);
								break;
						}

						break;
					case XmlNodeType.EndElement:
						switch (reader.Name)
						{
							// The table's closing tag ends reading; other end elements are passed
							// over.
							case "Table":
								return;
						}

						break;
				}
			}
		}
	}
}
