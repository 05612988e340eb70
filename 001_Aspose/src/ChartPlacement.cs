/*
 * Records where a chart shape sits on a sheet, taking it from the shape's anchor and the painter's
 * offsets at construction. It turns that placement into left, top, width and height through
 * UnitConverter3, using a SheetLayoutCache. GetChart and IsSupportedChart check whether the shape
 * is a chart that ChartWriter3 accepts.
 */
using System;
using System.Diagnostics;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class ChartPlacement : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ShapeAnchorInfo Anchor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int StartRow;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int StartColumn;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double OffsetX;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double OffsetY;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int Height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string Name;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string TargetName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string Description;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string Tooltip;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Shape Shape;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ShapeContext Context;

	internal ChartPlacement(ShapeAnchorInfo anchor, CellPainter painter)
	{
		Anchor = anchor;
		Shape = Anchor.GetShape();
		Width = Anchor.GetShape().Width;
		Height = Anchor.GetShape().Height;
		StartRow = Anchor.GetStartRow();
		StartColumn = Anchor.GetStartColumn();
		OffsetX = painter.OffsetX;
		OffsetY = painter.OffsetY;
	}

	internal int ComputeLeft(SheetLayoutCache layout)
	{
		// Starts from the layout's left edge plus OffsetX. It then adds the Value of each column
		// entry from FirstColumn up to, but not including, StartColumn; entries that are not
		// RowHeight add nothing.
		int left = UnitConverter3.PointsToEmu(layout.Left + OffsetX);
		for (int i = layout.FirstColumn; i < StartColumn; i++)
		{
			if (layout.ColumnWidths[i] is RowHeight width)
			{
				left += width.Value;
			}
		}
		return left;
	}

	internal int ComputeTop(SheetLayoutCache layout)
	{
		// Only the base edge and the offset are scaled by Scale[1]. The Extra of each row
		// adjustment above StartRow is added unscaled, before conversion.
		double top = (layout.Top + OffsetY) * layout.Scale[1];
		int count = layout.RowAdjustments.Count;
		for (int i = 0; i < count; i++)
		{
			CellOverflowFitter fitter = layout.RowAdjustments[i];
			if (fitter.Row < StartRow)
			{
				top += fitter.Extra;
			}
		}
		return UnitConverter3.PointsToEmu(top);
	}

	internal int ComputeWidth(SheetLayoutCache layout)
	{
		// Width and Height are the shape's size at construction, so later changes to the shape's
		// size are not seen here.
		return UnitConverter3.PixelsToEmu((double)Width * layout.Scale[0]);
	}

	internal int ComputeHeight(SheetLayoutCache layout)
	{
		return UnitConverter3.PixelsToEmu((double)Height * layout.Scale[1]);
	}

	public void Dispose()
	{
		// Only the anchor is released; Shape and the copied values stay usable.
		Anchor = null;
	}

	internal bool IsSupportedChart()
	{
		Chart chart = GetChart();
		if (chart != null)
		{
			return ChartWriter3.IsChartSupported(chart, chart.Type);
		}
		return false;
	}

	internal Chart GetChart()
	{
		if (Shape == null)
		{
			return null;
		}
		if (Shape.MsoDrawingType == MsoDrawingType.Chart)
		{
			return ((ChartShape)Shape).GetChart();
		}
		return null;
	}
}
