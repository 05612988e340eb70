/*
 * Walks a worksheet's stored rows and cells in step with a LightCellsDataProvider that names,
 * through NextRow and NextCell, the row and column indices it wants next. For each requested index
 * it returns the stored row or cell when one exists, or else a shared blank Row or Cell re-pointed
 * at that index. Format starts a row and must come before the Value calls for that row's cells.
 * Both indices must strictly increase. Two forward-only cursors, rowCursor over stored rows and
 * cellCursor over the current row's cells, each keep one entry of lookahead in the next* fields.
 * The provider's StartRow or StartCell is called before each record is returned.
 */
using System;

namespace Aspose.Cells;

internal sealed class CellStreamReader : ISheetReader
{
	/// <summary>
	/// Upper limits taken from the workbook context; a requested row above maxRow, or column above
	/// maxColumn, ends the walk with a null result instead of an error.
	/// </summary>
	private readonly int maxRow;

	private readonly short maxColumn;

	[FieldFlag]
	private Cells cells;

	private IPositionCursor rowCursor;

	private IPositionCursor cellCursor;

	[FieldFlag]
	private RowCollection rows;

	[FieldFlag]
	private CellCollection cellCollection;

	[FieldFlag]
	private TreeNode currentNode;

	private int rowPosition;

	private int cellPosition;

	[FieldFlag]
	private LightCellsDataProvider provider;

	private StyleCollection3 styles;

	private Row blankRow;

	private Cell blankCell;

	private BorderStyles blankRowStyle;

	[FieldFlag]
	private BorderStyles defaultStyle;

	private Row nextRow;

	private Row currentRow;

	private Cell currentCell;

	private int nextRowPosition;

	private int nextCellPosition;

	private int nextRowIndex;

	private int nextColumnIndex;

	/// <summary>
	/// Starting at -1 lets index 0 be the first request; each accepted index is stored here so that
	/// a repeated or smaller index can be rejected.
	/// </summary>
	private int lastRowIndex = -1;

	private int lastColumnIndex = -1;

	[FieldFlag]
	private SheetReaderContext context;

	private int blankStyleIndex;

	private bool isBlankRow;

	private bool isBlankCell;

	internal CellStreamReader(Worksheet sheet, LightCellsDataProvider provider, SheetReaderContext context)
	{
		maxRow = context.workbookContext.bcds;
		maxColumn = context.workbookContext.bcdt;
		cells = sheet.Cells;
		rows = cells.Rows;
		this.provider = provider;
		this.context = context;
		cellCollection = cells.cbnh();
		styles = new StyleCollection3();
		blankRow = new Row(cells, rows, styles, false);
		defaultStyle = styles.bmro;
		blankRowStyle = new BorderStyles();
		blankRowStyle.yyk(0, cells);
		blankCell = new SheetCell(blankRow, 0, new CellRecord4(), context.worksheets);
		// Primes the row lookahead. A position of -1 means the sheet has no stored rows, so every
		// requested row becomes the blank row.
		rowCursor = cellCollection.onh(-1, -1, false);
		nextRowPosition = rowCursor.Position();
		if (nextRowPosition > -1)
		{
			nextRow = rows.chou(nextRowPosition, false);
			nextRowIndex = nextRow.Index;
		}
		else
		{
			nextRowIndex = -1;
		}
	}

	public CellCollection Style()
	{
		if (!isBlankRow)
		{
			return cellCollection;
		}
		return null;
	}

	public int ColumnIndex()
	{
		return rowPosition;
	}

	public int RowIndex()
	{
		if (!isBlankCell)
		{
			return cellPosition;
		}
		return 0;
	}

	public Row Row()
	{
		if (isBlankRow)
		{
			return blankRow;
		}
		return currentRow;
	}

	public Cell Cell()
	{
		if (isBlankCell)
		{
			return blankCell;
		}
		return currentCell;
	}

	public TreeNode Format()
	{
		int row = provider.NextRow();
		if (row < 0 || row > maxRow)
		{
			return null;
		}
		// Rows must strictly increase: after row 5 has been served, asking for 5 or 3 throws
		// InvalidData.
		if (row <= lastRowIndex)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301353182));
		}
		lastRowIndex = row;
		rowPosition = -1;
		if (nextRowIndex > -1)
		{
			// Skips stored rows below the request. With stored rows 2, 7 and 9 and a request for
			// 8, the cursor passes 7 and stops at 9; since 9 is not 8 a blank row is served, and 9
			// stays in the lookahead for a later request.
			if (row > nextRowIndex)
			{
				do
				{
					nextRowPosition = rowCursor.Position();
					if (nextRowPosition < 0)
					{
						nextRowIndex = -1;
						break;
					}
					nextRow = rows.chou(nextRowPosition, false);
					nextRowIndex = nextRow.Index;
				}
				while (nextRowIndex < row);
			}
			if (row == nextRowIndex)
			{
				rowPosition = nextRowPosition;
				currentRow = nextRow;
				currentNode = currentRow.chnu;
				// Moves the lookahead past the matched row before returning, so that the next
				// Format call starts from the following stored row.
				nextRowPosition = rowCursor.Position();
				if (nextRowPosition > -1)
				{
					nextRow = rows.chou(nextRowPosition, false);
					nextRowIndex = nextRow.Index;
				}
				else
				{
					nextRowIndex = -1;
				}
				// A null cursor means the row holds no cells; setting nextColumnIndex to -1 makes
				// every Value call for this row produce the blank cell.
				cellCursor = currentNode.onh(-1, -1, false);
				if (cellCursor == null)
				{
					nextCellPosition = -1;
					nextColumnIndex = -1;
				}
				else
				{
					nextCellPosition = cellCursor.Position();
					nextColumnIndex = ((nextCellPosition < 0) ? (-1) : currentNode.onh(nextCellPosition));
				}
				isBlankRow = false;
				lastColumnIndex = -1;
				// Resets per-row cell state: column order starts over, and the blank-cell style
				// index is recomputed on first use within this row.
				blankStyleIndex = -1;
				provider.StartRow(currentRow);
				// The row's resolved style is copied into the shared styles.bmro only when it is a
				// different object from styles.bmro.
				BorderStyles resolved = currentNode.ResolveKey(styles.bmro, 31);
				if (!ReferenceEquals(resolved, styles.bmro))
				{
					styles.bmro.yyk(resolved);
				}
				return currentNode;
			}
		}
		// Blank-row path: the requested index goes into blankRowStyle.yyf, which is set into the
		// shared styles; nextColumnIndex -1 makes all cells of this row blank.
		nextColumnIndex = -1;
		blankRowStyle.yyf = row;
		styles.SetKey(blankRowStyle, 31);
		isBlankRow = true;
		lastColumnIndex = -1;
		blankStyleIndex = -1;
		provider.StartRow(blankRow);
		return blankRow.chnu;
	}

	public CellRecord4 Value()
	{
		int column = provider.NextCell();
		if (column < 0 || column > maxColumn)
		{
			return null;
		}
		if (column <= lastColumnIndex)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301353102));
		}
		lastColumnIndex = column;
		// Cell lookahead mirrors the one in Format. It is only above -1 after Format has matched a
		// stored row, so cellCursor is never used for a blank row.
		if (nextColumnIndex > -1)
		{
			if (column > nextColumnIndex)
			{
				do
				{
					nextCellPosition = cellCursor.Position();
					if (nextCellPosition < 0)
					{
						nextColumnIndex = -1;
						break;
					}
					nextColumnIndex = currentRow.chnu.onh(nextCellPosition);
				}
				while (nextColumnIndex < column);
			}
			if (nextColumnIndex == column)
			{
				cellPosition = nextCellPosition;
				currentCell = currentRow.chnz(nextCellPosition);
				// The lookahead moves past the matched cell before the provider sees it.
				nextCellPosition = cellCursor.Position();
				nextColumnIndex = ((nextCellPosition < 0) ? (-1) : currentNode.onh(nextCellPosition));
				isBlankCell = false;
				provider.StartCell(currentCell);
				currentCell.cbks();
				return currentCell.cbju;
			}
		}
		// Blank-cell path: the shared blankCell is re-pointed at the requested column.
		// blankStyleIndex is taken once per row from blankRow.choc, and the styles are truncated
		// back to it on each blank cell.
		cellPosition = 0;
		isBlankCell = true;
		blankCell.cbju.bwag(column);
		if (blankStyleIndex < 0)
		{
			blankStyleIndex = blankRow.choc();
		}
		styles.Truncate(blankStyleIndex);
		provider.StartCell(blankCell);
		blankCell.cbks();
		return blankCell.cbju;
	}
}
