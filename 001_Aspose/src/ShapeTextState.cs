/*
 * Carries one cell's text-layout state: its position, spans, size, merge and wrap flags, style,
 * text and rich text runs. A state is built from a CellPainter's current cell model, or copied
 * from another state with its text cleared. MeasureWidth then measures the text and fills
 * RichTextRuns. Dispose only drops the references to the cell, style and runs.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells;

internal sealed class ShapeTextState : IDisposable
{
	internal int Indent;
	internal TextAlignmentType Alignment;
	internal Aspose.Cells.Cell Cell;
	internal Style Style;
	internal Color FillColor;
	internal ArrayList RichTextRuns;
	internal string Text;
	internal float OffsetX;
	internal float OffsetY;
	internal float Width;
	internal float Height;
	internal int RowIndex;
	internal int ColumnIndex;
	internal int RowSpan;
	internal int ColumnSpan;
	internal bool IsMerged;
	internal bool IsWrapped;
	internal bool IsLocked;
	internal ShapeTextState()
	{
	}
	/// <summary>
	/// Copies the geometry, the cell, the spans and the merge and wrap flags, but starts with empty
	/// text, a new run list and BlankStyle.bmvf. Indent, Alignment, OffsetX and IsLocked keep their
	/// defaults. Because the text is empty, MeasureWidth on a copy returns 0.
	/// </summary>
	internal ShapeTextState(ShapeTextState source)
	{
		Width = source.Width;
		Height = source.Height;
		Text = string.Empty;
		RichTextRuns = new ArrayList();
		OffsetY = source.OffsetY;
		Style = BlankStyle.bmvf;
		Cell = source.Cell;
		FillColor = source.FillColor;
		RowIndex = source.RowIndex;
		ColumnSpan = source.ColumnSpan;
		ColumnIndex = source.ColumnIndex;
		RowSpan = source.RowSpan;
		IsMerged = source.IsMerged;
		IsWrapped = source.IsWrapped;
	}
	/// <summary>
	/// Text stays null when the model has no source cell. Style is assigned after RowIndex and
	/// ColumnIndex because CreateStyle needs them when there is no cell.
	/// </summary>
	internal ShapeTextState(Cells cells, CellPainter painter)
	{
		Width = painter.bimp;
		Height = painter.CellY;
		WorksheetCellModel cellModel = painter.binm;
		if (cellModel.SourceCell() != null)
		{
			Text = cellModel.SourceCell().DisplayStringValue;
		}
		RichTextRuns = new ArrayList();
		OffsetY = painter.bimo;
		Cell = cellModel.SourceCell();
		FillColor = painter.bimt;
		RowIndex = cellModel.FirstRow();
		ColumnSpan = cellModel.RowSpan();
		ColumnIndex = cellModel.FirstColumn();
		RowSpan = cellModel.VisibleSpan();
		Indent = cellModel.EndColumn();
		Alignment = cellModel.HorizontalAlign();
		Style = ((Cell != null) ? Cell.GetDisplayStyle() : CreateStyle(cells));
		IsMerged = false;
		IsWrapped = false;
	}
	/// <summary>
	/// Positions a CellFormatState3 at RowIndex and ColumnIndex and returns the style found there.
	/// </summary>
	internal Style CreateStyle(Cells cells)
	{
		CellFormatState3 formatState = new CellFormatState3(cells);
		formatState.PositionInSheetDefault(RowIndex, ColumnIndex);
		return formatState.Style;
	}
	/// <summary>
	/// Returns 0 when there is no cell or no text. For rich text, each run is appended to
	/// RichTextRuns, its width is stored in run.buya, and the total is the sum of those widths.
	/// Text containing line breaks returns the widest line, so lines of 40 and 55 give 55.
	/// </summary>
	internal int MeasureWidth(TextWidthCalculator calculator)
	{
		if (Cell == null || string.IsNullOrEmpty(Text))
		{
			return 0;
		}
		int width = 0;
		if (Cell.IsRichText())
		{
			ArrayList runs = Cell.cblg();
			int i = 0;
			for (int count = runs.Count; i < count; i++)
			{
				RichTextRun run = (RichTextRun)runs[i];
				RichTextRuns.Add(run);
				run.buya = calculator.BoldFontTextWidth(run.buxz, run.buxy);
				width += run.buya;
			}
		}
		else if (Text.IndexOf('\n') != -1)
		{
			string[] lines = Text.Split('\n');
			int j = 0;
			for (int lineCount = lines.Length; j < lineCount; j++)
			{
				int lineWidth = calculator.StyleTextWidth(Style, lines[j]);
				if (lineWidth > width)
				{
					width = lineWidth;
				}
			}
		}
		else
		{
			width = calculator.StyleTextWidth(Style, Text);
		}
		return width;
	}
	/// <summary>
	/// Clears only references. Numbers and flags keep their values.
	/// </summary>
	public void Dispose()
	{
		Cell = null;
		Style = null;
		RichTextRuns = null;
	}
}
