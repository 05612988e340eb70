/*
 * Holds one cell's layout for sheet rendering, which may be a merged block. It stores the origin,
 * the row and column spans, an offset into the column span, the style, alignment, borders, text
 * and neighbour links. Most members are plain accessors. The computed ones read the worksheet's
 * Cells through SheetRenderUtils to count the rows and columns the block covers. Those counts are
 * cached in cachedWidth and cachedHeight, where -1 means not yet computed, and the span and offset
 * setters reset them.
 */
using Aspose.Cells;
using System;
using System.Collections;

internal sealed class WorksheetCellModel
{
	private float rowHeight;

	internal bool isFlagged;

	private bool autoFit = false;

	internal bool isLocked;

	private Style style;

	internal Hashtable properties;

	private TextAlignmentType horizontalAlign = TextAlignmentType.Left;

	private TextAlignmentType verticalAlign = TextAlignmentType.Top;

	[FieldFlag]
	internal Border topBorder;

	[FieldFlag]
	internal Border bottomBorder;

	private int columnIndex = -1;

	private CellValueType valueType = CellValueType.IsString;

	private Cell sourceCell;

	private int firstRow;

	private int firstColumn;

	private int rowSpan = 1;

	private int columnSpan = 1;

	private int offset = 0;

	internal int level = 1;

	[FieldFlag]
	private CellRange2 richText;

	[FieldFlag]
	private Hyperlink link;

	/// <summary>
	/// -1 until GetTotalWidth runs; the ColumnSpan and Offset setters reset it.
	/// </summary>
	private int cachedWidth = -1;

	/// <summary>
	/// -1 until GetTotalHeight runs; the RowSpan setter resets it.
	/// </summary>
	private int cachedHeight = -1;

	private ArrayList items;

	private float width;

	private bool dirty = false;

	internal bool isSelected;

	internal Style displayStyle;

	internal bool isEnabled = true;

	internal Style previousStyle;

	internal bool isMarked;

	internal cox mergeFlags;

	[FieldFlag]
	internal WorksheetCellModel leftNeighbor;

	[FieldFlag]
	internal WorksheetCellModel rightNeighbor;

	/// <summary>
	/// Spans start at 1, the offset at 0 and the column index at -1; the parameterless constructor
	/// leaves row and column at 0.
	/// </summary>
	internal WorksheetCellModel(int c, int e)
	{
		firstRow = c;
		firstColumn = e;
		rowSpan = 1;
		columnSpan = 1;
		offset = 0;
		columnIndex = -1;
	}

	internal WorksheetCellModel()
	{
		rowSpan = 1;
		columnSpan = 1;
		offset = 0;
		columnIndex = -1;
	}

	public float RowHeight()
	{
		return rowHeight;
	}

	public void RowHeight(float c)
	{
		rowHeight = c;
	}

	internal bool IsAutoFit()
	{
		return autoFit;
	}

	internal void IsAutoFit(bool c)
	{
		autoFit = c;
	}

	public Style CellStyle()
	{
		return style;
	}

	public void CellStyle(Style c)
	{
		style = c;
	}

	/// <summary>
	/// Returns false when there is no style or its chyu() is null. Otherwise it returns true if any
	/// of the four sides has a line style other than None.
	/// </summary>
	internal bool HasBorders()
	{
		if (CellStyle() == null || CellStyle().chyu() == null)
		{
			return false;
		}
		BorderCollection borders = CellStyle().Borders;
		if (borders[BorderType.LeftBorder].LineStyle != CellBorderType.None || borders[BorderType.TopBorder].LineStyle != CellBorderType.None || borders[BorderType.RightBorder].LineStyle != CellBorderType.None || borders[BorderType.BottomBorder].LineStyle != CellBorderType.None)
		{
			return true;
		}
		return false;
	}

	public int ColumnIndex()
	{
		return columnIndex;
	}

	public void ColumnIndex(int c)
	{
		columnIndex = c;
	}

	/// <summary>
	/// Needs both the Merged and Anchor bits, whereas IsLevelFlagged tests Merged alone.
	/// </summary>
	public bool IsMergedAnchor()
	{
		return (mergeFlags & (cox.Merged | cox.Anchor)) == (cox.Merged | cox.Anchor);
	}

	public TextAlignmentType HorizontalAlign()
	{
		return horizontalAlign;
	}

	public void HorizontalAlign(TextAlignmentType c)
	{
		horizontalAlign = c;
	}

	public TextAlignmentType VerticalAlign()
	{
		return verticalAlign;
	}

	public void VerticalAlign(TextAlignmentType c)
	{
		verticalAlign = c;
	}

	public Cell SourceCell()
	{
		return sourceCell;
	}

	public void SourceCell(Cell c)
	{
		sourceCell = c;
	}

	public CellValueType ValueType()
	{
		return valueType;
	}

	public void ValueType(CellValueType c)
	{
		valueType = c;
	}

	public int FirstRow()
	{
		return firstRow;
	}

	public void FirstRow(int c)
	{
		firstRow = c;
	}

	public int FirstColumn()
	{
		return firstColumn;
	}

	public void FirstColumn(int c)
	{
		firstColumn = c;
	}

	public int RowSpan()
	{
		return rowSpan;
	}

	public void RowSpan(int c)
	{
		rowSpan = c;
		cachedHeight = -1;
	}

	public int ColumnSpan()
	{
		return columnSpan;
	}

	public void ColumnSpan(int c)
	{
		columnSpan = c;
		cachedWidth = -1;
	}

	public int Offset()
	{
		return offset;
	}

	public void Offset(int c)
	{
		offset = c;
		cachedWidth = -1;
	}

	/// <summary>
	/// With firstColumn 3, columnSpan 4 and offset 1, VisibleSpan is 3, EndColumn is 4 and
	/// LastColumn is 6.
	/// </summary>
	public int VisibleSpan()
	{
		return columnSpan - offset;
	}

	public int EndColumn()
	{
		return firstColumn + offset;
	}

	public int LastColumn()
	{
		return firstColumn + columnSpan - 1;
	}

	public bool IsLevelFlagged()
	{
		return (mergeFlags & cox.Merged) == cox.Merged;
	}

	public CellRange2 RichText()
	{
		return richText;
	}

	public void RichText(CellRange2 c)
	{
		richText = c;
	}

	public Hyperlink Link()
	{
		return link;
	}

	public void Link(Hyperlink c)
	{
		link = c;
	}

	/// <summary>
	/// Returns false when there is no source cell or its cbju.bwad is 0.
	/// </summary>
	internal bool HasValue()
	{
		if (SourceCell() == null || SourceCell().cbju.bwad == 0)
		{
			return false;
		}
		return true;
	}

	internal ArrayList Items()
	{
		return items;
	}

	internal void Items(ArrayList c)
	{
		items = c;
	}

	internal float Width()
	{
		return width;
	}

	internal void Width(float c)
	{
		width = c;
	}

	/// <summary>
	/// Measures from row e to e+i-1, capped at row g; for example, e 5, i 3 and g 6 covers rows 5
	/// and 6.
	/// </summary>
	internal double MeasureDouble(Worksheet c, int e, int g, int i)
	{
		Cells cells = c.Cells;
		return SheetRenderUtils.GetRowHeightBetween(cells, e, Math.Min(e + i - 1, g));
	}

	/// <summary>
	/// Uses the same cap as MeasureDouble, but spans RowSpan() rows instead of i and returns a row
	/// count.
	/// </summary>
	internal int MeasureInt(Worksheet c, int e, int g, int i)
	{
		Cells cells = c.Cells;
		RowCollection rows = cells.Rows;
		return SheetRenderUtils.GetRowCountBetween(cells, e, Math.Min(e + RowSpan() - 1, g));
	}

	/// <summary>
	/// Counts from EndColumn, raised to 0 if negative, to LastColumn capped at 16383, the last
	/// column index of a sheet.
	/// </summary>
	private int GetTotalWidth(Cells c)
	{
		if (cachedWidth > -1)
		{
			return cachedWidth;
		}
		cachedWidth = 0;
		int num = EndColumn();
		if (num < 0)
		{
			num = 0;
		}
		cachedWidth += SheetRenderUtils.GetColumnCountBetween(c, num, Math.Min(LastColumn(), 16383));
		return cachedWidth;
	}

	private int GetTotalHeight(Cells c)
	{
		if (cachedHeight > -1)
		{
			return cachedHeight;
		}
		cachedHeight = 0;
		cachedHeight += SheetRenderUtils.GetRowCountBetween(c, FirstRow(), FirstRow() + RowSpan() - 1);
		return cachedHeight;
	}

	/// <summary>
	/// Needs a non-null CellStyle. Rotation 90, -90 or 255, the value IsVerticalText checks,
	/// returns the row count. Otherwise the column count is reduced by the indent width measured
	/// with e's font. For formula cells whose properties hold the StringTable key, it is reduced
	/// again by 16 scaled by font size over 11: 16 at size 11, 32 at size 22.
	/// </summary>
	internal int ComputeIndent(Cells c, Style e)
	{
		int rotationAngle = CellStyle().RotationAngle;
		int num = 0;
		if (rotationAngle == 90 || rotationAngle == -90 || rotationAngle == 255)
		{
			return GetTotalHeight(c);
		}
		num = GetTotalWidth(c);
		num -= (int)SheetRenderUtils.MeasureIndentWidth(style.IndentLevel, e.Font, 1.0);
		if (properties != null && properties[StringTable.xjd(-301368123)] != null && SourceCell() != null && SourceCell().IsFormula)
		{
			num -= (int)(16f * CellStyle().Font.Size / 11f);
		}
		return num;
	}

	internal bool IsDirty()
	{
		return dirty;
	}

	internal void IsDirty(bool c)
	{
		dirty = c;
	}

	internal bool IsVerticalText()
	{
		if (CellStyle() != null && CellStyle().RotationAngle == 255)
		{
			return true;
		}
		return false;
	}
}
