/*
 * Holds a drawing object's anchor: a placement mode, a lock flag, a left/top/width/height box in
 * doubles, and from/to row and column indices. Integer accessors round the double box to whole
 * values. CopyFrom and IsSameLayout copy and compare these fields, and SetBounds switches the
 * object to free-floating placement. A separate AnchorSnapshot, created on demand, carries its own
 * placement value, which GetPlacement and SetPlacement use. That value is independent of the
 * placementType field that GetPlacementMode and SetBounds use.
 */
using Aspose.Cells.Drawing;

internal sealed class DrawingObjectPosition
{
	internal static double columnWidthUnit = 1024;
	internal static double rowHeightUnit = 256;
	[FieldFlag]
	private ShapeDrawing shape;
	private PlacementType placementType;
	private AnchorSnapshot anchorSnapshot;
	internal double left;
	internal double top;
	internal double height;
	internal double width;
	private int fromColumn;
	private int fromRow;
	private int toColumn;
	private int toRow;
	private bool isLocked;
	internal DrawingObjectPosition(ShapeDrawing worksheet)
	{
		this.shape = worksheet;
		placementType = PlacementType.MoveAndSize;
	}
	/// <summary>
	/// Returns MoveAndSize when no snapshot exists, so callers get a default without a snapshot
	/// being created.
	/// </summary>
	internal PlacementType GetPlacement()
	{
		if (GetExtendedProperties() == null)
		{
			return PlacementType.MoveAndSize;
		}
		return GetExtendedProperties().Placement;
	}
	/// <summary>
	/// The snapshot is created on the first write, so after this call the snapshot is never null.
	/// </summary>
	internal void SetPlacement(PlacementType anInt32)
	{
		if (GetExtendedProperties() == null)
		{
			SetExtendedProperties(new AnchorSnapshot());
		}
		GetExtendedProperties().Placement = anInt32;
	}
	internal AnchorSnapshot GetExtendedProperties()
	{
		return anchorSnapshot;
	}
	internal void SetExtendedProperties(AnchorSnapshot bao)
	{
		anchorSnapshot = bao;
	}
	/// <summary>
	/// The snapshot is deep-copied into a new instance rather than shared. When the source has no
	/// snapshot, this object keeps its existing one unchanged.
	/// </summary>
	internal void CopyFrom(DrawingObjectPosition bar)
	{
		this.placementType = bar.placementType;
		isLocked = bar.isLocked;
		left = bar.left;
		top = bar.top;
		width = bar.width;
		height = bar.height;
		fromColumn = bar.fromColumn;
		fromRow = bar.fromRow;
		toColumn = bar.toColumn;
		toRow = bar.toRow;
		if (bar.GetExtendedProperties() != null)
		{
			SetExtendedProperties(new AnchorSnapshot());
			GetExtendedProperties().CopyFrom(bar.GetExtendedProperties());
		}
	}
	/// <summary>
	/// Doubles are compared exactly and the snapshot is ignored. Two positions whose snapshot
	/// placements differ can therefore still count as the same layout.
	/// </summary>
	internal bool IsSameLayout(DrawingObjectPosition aStruct13)
	{
		return aStruct13.placementType == this.placementType && aStruct13.isLocked == isLocked && aStruct13.left == left && aStruct13.top == top && aStruct13.width == width && aStruct13.height == height && aStruct13.fromColumn == fromColumn && aStruct13.fromRow == fromRow && aStruct13.toColumn == toColumn && aStruct13.toRow == toRow;
	}
	internal bool GetIsLocked()
	{
		return isLocked;
	}
	internal void SetIsLocked(bool aBol)
	{
		isLocked = aBol;
	}
	internal int GetRowHeight()
	{
		// The result is 26, or 24 when the shape sits inside a group.
		int num = 26;
		if (IsInGroup())
		{
			num -= 2;
		}
		return num;
	}
	internal bool IsInGroup()
	{
		return shape.GetShape().IsInGroup;
	}
	internal bool IsOutlineCollapsed()
	{
		return shape.GetShape().IsInCollapsedGroup();
	}
	internal PlacementType GetPlacementMode()
	{
		return placementType;
	}
	internal void SetPlacementMode(PlacementType value)
	{
		if (placementType == value)
		{
			return;
		}
		placementType = value;
	}
	internal int GetToColumn()
	{
		return toColumn;
	}
	internal void SetToColumn(int value)
	{
		toColumn = value;
	}
	/// <summary>
	/// Adds 0.5 and truncates, so 3.5 gives 4 and 3.49 gives 3. Because the cast truncates toward
	/// zero, a top of -0.7 gives 0.
	/// </summary>
	internal int GetTopRounded()
	{
		return (int)(GetTop() + 0.5);
	}
	internal void SetTopRounded(int value)
	{
		SetTop(value);
	}
	internal double GetTop()
	{
		return top;
	}
	internal void SetTop(double value)
	{
		top = value;
	}
	internal int GetFromColumn()
	{
		return fromColumn;
	}
	internal void SetFromColumn(int value)
	{
		fromColumn = value;
	}
	internal int GetLeftRounded()
	{
		return (int)(GetLeft() + 0.5);
	}
	internal void SetLeftRounded(int value)
	{
		SetLeft(value);
	}
	internal double GetLeft()
	{
		return left;
	}
	internal void SetLeft(double value)
	{
		left = value;
	}
	internal int GetToRow()
	{
		return toRow;
	}
	internal void SetToRow(int value)
	{
		toRow = value;
	}
	internal int GetHeightRounded()
	{
		// Negative heights are truncated without the 0.5 offset, so -2.7 gives -2 while 2.7 gives
		// 3. Widths below follow the same rule.
		if (GetHeight() < 0)
		{
			return (int)GetHeight();
		}
		return (int)(GetHeight() + 0.5);
	}
	internal void SetHeightRounded(int value)
	{
		SetHeight(value);
	}
	internal double GetHeight()
	{
		return height;
	}
	internal void SetHeight(double value)
	{
		height = value;
	}
	internal int GetFromRow()
	{
		return fromRow;
	}
	internal void SetFromRow(int value)
	{
		fromRow = value;
	}
	internal int GetWidthRounded()
	{
		if (GetWidth() < 0)
		{
			return (int)GetWidth();
		}
		return (int)(GetWidth() + 0.5);
	}
	internal void SetWidthRounded(int value)
	{
		SetWidth(value);
	}
	internal double GetWidth()
	{
		return width;
	}
	internal void SetWidth(double value)
	{
		width = value;
	}
	/// <summary>
	/// Sets the box directly and marks the object free-floating. The row and column anchors are
	/// left untouched.
	/// </summary>
	internal void SetBounds(double x, double y, double width, double height)
	{
		placementType = PlacementType.FreeFloating;
		this.top = y;
		this.left = x;
		this.width = width;
		this.height = height;
	}
	/// <summary>
	/// The array order is left, top, width, height.
	/// </summary>
	internal double[] GetBounds()
	{
		return new double[4]
		{
			left,
			top,
			width,
			height
		};
	}
}
