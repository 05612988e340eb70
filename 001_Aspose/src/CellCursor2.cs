/*
 * Acts as a sheet reader that sits on no real cell, exposing placeholder Row and Cell objects and
 * one shared StyleCollection3. Format and Value each hand out their result once and return null
 * after that, until ResetTakenFlags clears both flags.
 */
using Aspose.Cells;

internal sealed class CellCursor2 : ISheetReader
{
	[FieldFlag]
	private readonly Cells cells;

	private readonly StyleCollection3 dataStore;

	private Row row;

	private Cell cell;

	protected bool StyleTaken;

	protected bool OptionsTaken;

	internal CellCursor2(Worksheet worksheet)
	{
		cells = worksheet.Cells;
		dataStore = new StyleCollection3();
	}

	internal StyleCollection3 GetDataStore()
	{
		return dataStore;
	}

	internal void ResetTakenFlags()
	{
		StyleTaken = false;
		OptionsTaken = false;
	}

	public CellCollection Style
	{
		get
		{
			return cells.cbnh();
		}
	}

	public int ColumnIndex
	{
		get
		{
			// Both indexes report -1, and nothing in the class changes them.
			return -1;
		}
	}

	public int RowIndex
	{
		get
		{
			return -1;
		}
	}

	public Row Row
	{
		get
		{
			if (row == null)
			{
				// Built once from the shared dataStore, so later reads return the same Row
				// instance.
				row = new Row(cells, cells.Rows, dataStore, false);
			}
			return row;
		}
	}

	/// <summary>
	/// Passes the row from the Row property, which creates it on first access.
	/// </summary>
	public Cell Cell
	{
		get
		{
			if (cell == null)
			{
				cell = new SheetCell(Row, 0, new CellRecord4(), cells.cbnq());
			}
			return cell;
		}
	}

	public TreeNode Format()
	{
		if (StyleTaken)
		{
			return null;
		}
		StyleTaken = true;
		return dataStore;
	}

	public CellRecord4 Value()
	{
		if (OptionsTaken)
		{
			return null;
		}
		OptionsTaken = true;
		return dataStore.bmrp();
	}
}
