/*
 * Forward-only cursor over a worksheet's stored rows and, within each row, its cells. Format
 * advances to the next row inside the row bounds and opens a cell cursor for the column bounds.
 * Value then steps through that row's cells until it returns null, after which Format moves on.
 * Row() and Cell() build wrappers lazily, and advancing clears them, so a wrapper must be fetched
 * again after each step.
 */
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class RowReader : ISheetReader
{
	[FieldFlag]
	private readonly Aspose.Cells.Cells cells;

	[FieldFlag]
	private readonly Aspose.Cells.RowCollection rows;

	[FieldFlag]
	private readonly CellCollection cellCollection;

	private readonly CellRecord4 cellBuffer;

	private readonly int startColumn;

	private readonly int endColumn;

	private global::Aspose.Cells.Row row;

	private global::Aspose.Cells.Cell cell;

	[FieldFlag]
	private TreeNode currentRow;

	private EmptyRowSource rowSource;

	private IPositionCursor cursor;

	[FieldFlag]
	private CellRecord4 currentCell;

	private int currentRowIndex;

	private int currentColumnIndex;

	private bool rowsDone;

	private bool cellsDone;

	internal RowReader(Aspose.Cells.Worksheet sheet)
		: this(sheet, -1, -1, -1, -1)
	{
	}

	internal RowReader(Aspose.Cells.Worksheet sheet, CellArea area)
		: this(sheet, area.StartRow, area.StartColumn, area.EndRow, area.EndColumn)
	{
	}

	internal RowReader(Aspose.Cells.Worksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
	{
		cells = sheet.Cells;
		rows = cells.Rows;
		cellCollection = cells.cbnh();
		rowSource = sheet.Cells.Rows.chom.vyf(firstRow, lastRow, false);
		startColumn = firstColumn;
		endColumn = lastColumn;
		// A null row source means there is nothing to read: rowsDone is set and no cell buffer is
		// made, so Format, Row and Cell return null.
		if (rowSource == null)
		{
			rowsDone = true;
			cellBuffer = null;
		}
		else
		{
			rowsDone = false;
			cellBuffer = new CellRecord4();
		}
	}

	[SpecialName]
	public CellCollection Style()
	{
		return cellCollection;
	}

	[SpecialName]
	public int ColumnIndex()
	{
		return currentRowIndex;
	}

	[SpecialName]
	public int RowIndex()
	{
		return currentColumnIndex;
	}

	[SpecialName]
	public global::Aspose.Cells.Row Row()
	{
		if (rowsDone)
		{
			return null;
		}
		if (row == null)
		{
			row = new global::Aspose.Cells.Row(cells, rows, currentRow, false);
		}
		return row;
	}

	[SpecialName]
	public global::Aspose.Cells.Cell Cell()
	{
		if (rowsDone || cellsDone)
		{
			return null;
		}
		if (cell == null)
		{
			// The last argument is true when the current row reports IsFull as false.
			cell = new global::Aspose.Cells.Cell(Row(), currentColumnIndex, currentCell, !currentRow.IsFull());
		}
		return cell;
	}

	public TreeNode Format()
	{
		row = null;
		if (rowsDone)
		{
			return null;
		}
		// Once the row source is exhausted, rowsDone stays set and later calls return null.
		if (!rowSource.syd())
		{
			rowsDone = true;
			return null;
		}
		currentRow = rowSource.GetFormat();
		currentRowIndex = rowSource.GetRowIndex();
		// onh is used only when both column bounds are negative; any non-negative bound selects
		// oni.
		if (startColumn < 0 && endColumn < 0)
		{
			cursor = currentRow.onh(startColumn, endColumn, false);
		}
		else
		{
			cursor = currentRow.oni(startColumn, endColumn, false);
		}
		// A null cursor marks a row with no cells, so Value returns null at once.
		cellsDone = cursor == null;
		return currentRow;
	}

	public CellRecord4 Value()
	{
		cell = null;
		if (cellsDone)
		{
			return null;
		}
		currentColumnIndex = cursor.Position();
		// A negative position from the cursor ends the current row's cells.
		if (currentColumnIndex < 0)
		{
			cellsDone = true;
			return null;
		}
		currentCell = currentRow.ReadValueAt(currentColumnIndex, cellBuffer, 7);
		return currentCell;
	}
}
