/*
 * Exposes a jagged array of FormulaValue2 rows through the ArrayGrid interface, keeping the
 * caller's array by reference instead of copying it. Row-level members accept null rows, reporting
 * length 0 or no buffer, while the cell members index the array directly and pass comparison,
 * evaluation, formatting and text output to the cell's own nqj overloads.
 */
using System;
using System.Text;

internal sealed class ArrayCellGrid : ArrayGrid
{
	private readonly FormulaValue2[][] rows;

	public ArrayCellGrid(FormulaValue2[][] grid)
	{
		rows = grid;
	}

	internal FormulaValue2[][] GetRows()
	{
		return rows;
	}

	public int RowCount
	{
		get { return rows.Length; }
	}

	/// <summary>
	/// Returns the longest row length and skips null rows, so an empty grid or one holding only
	/// null rows gives 0.
	/// </summary>
	public int MaxColumnCount()
	{
		int col = 0;
		foreach (FormulaValue2[] cells in rows) 
		{
			if (cells != null && cells.Length > col)
			{
				col = cells.Length;
			}
		}
		return col; 
	}

	public int GetRowLength(int eventRow)
	{
		if (rows[eventRow] != null)
			return rows[eventRow].Length;

		return 0;
	}

	public IGridBuffer GetRow(int eventRow)
	{
		if (rows[eventRow] != null)
			return new TermList(rows[eventRow]);

		return null;
	}

	/// <summary>
	/// Every row reports String, whatever index is passed.
	/// </summary>
	public ValueKind GetCellType(int eventRow)
	{
		return ValueKind.String;
	}

	public bool IsSameSource(ArrayGrid obj)
	{
		// Two grids match only when they wrap the very same array object; equal contents held in
		// different arrays do not count.
		return (obj is ArrayCellGrid && ((ArrayCellGrid)obj).rows == rows);
	}

	public bool MatchesCell(int row, int col, FormulaValue2 cell)
	{
		return cell.nqj (rows[row][col]);
	}

	public FormulaValue2 GetCell(int row, int col)
	{
		return rows[row][col];
	}

	public Token2 GetCellValue(int row, int col, EvalContext2 cellValue)
	{
		return rows[row][col].nqj(cellValue);
	}

	public object GetFormattedValue(int eventRow, int eventColumn, EvalContext3 environment)
	{
		return rows[eventRow][eventColumn].nqj(environment);
	}

	public void AppendCellText(int eventRow, int eventColumn, StringBuilder resultBuilder, FormatOptions settings)
	{
		rows[eventRow][eventColumn].nqj(resultBuilder, settings);
	}
}
