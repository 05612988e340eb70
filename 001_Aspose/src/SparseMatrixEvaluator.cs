/// <summary>
/// Computes a sum of element-wise products over equally shaped ranges, one cursor each: the first
/// pass stores each cell's CurrentValue in a jagged row buffer, later passes multiply buffered
/// cells by theirs, and cells a cursor skips take DefaultValue. Between passes CompleteCursor
/// shrinks the live band to the rows and columns still holding a nonzero value, since multiplying
/// keeps zeros zero. Whenever a TryEvaluate check or FindNext returns true, Evaluate returns Result
/// at once. Cursors giving 1,2,3,4 then 5,6,7,8 over 2 by 2 leave 5,12,21,32 and return 70.
/// </summary>
internal sealed class SparseMatrixEvaluator : PagedEnumerator
{
	/// <summary>
	/// Row buffers indexed relative to originRow, columns relative to originColumn; a null entry
	/// stands for a row whose cells are all zero.
	/// </summary>
	private readonly double[][] rows;

	private readonly int originRow;

	private readonly int originColumn;

	private readonly int rowCount;

	private readonly int columnCount;

	private double[] currentRow;

	/// <summary>
	/// Sheet row and column where the live band starts; Evaluate treats cursor rows before startRow
	/// as outside the band.
	/// </summary>
	private int startRow;

	private int startColumn;

	/// <summary>
	/// Live band in buffer coordinates: firstRow, lastRow and firstColumn are inclusive, columnEnd
	/// is exclusive; CompleteCursor narrows them between passes.
	/// </summary>
	private int firstRow;

	private int firstColumn;

	private int lastRow;

	private int columnEnd;

	private int targetRow;

	private int targetColumn;

	private int cursorRow;

	private int cursorColumn;

	/// <summary>
	/// Next buffer cell the write or multiply pass will reach; cells between it and the target cell
	/// are gap cells.
	/// </summary>
	private int rowIndex;

	private int columnIndex;

	/// <summary>
	/// Row-major position in the rowCount by columnCount grid that the cursor is expected to reach
	/// next; a cursor cell past it leads to a TryEvaluatePrimary call.
	/// </summary>
	private int scanRow;

	private int scanColumn;

	public SparseMatrixEvaluator(Cursor2[] cursors, EvalContext3 context, int top, int left, int bottom, int right, int rowCount, int columnCount)
		: base(cursors, context)
	{
		originRow = top;
		originColumn = left;
		this.rowCount = rowCount;
		this.columnCount = columnCount;
		startRow = top;
		startColumn = left;
		firstRow = 0;
		firstColumn = 0;
		// Rows are inclusive and columns exclusive: top 2, bottom 5, left 1, right 3 give lastRow
		// 3 with four buffer rows, and columnEnd 3.
		lastRow = bottom - top;
		columnEnd = right - left + 1;
		rows = new double[lastRow + 1][];
	}

	protected override void Prepare()
	{
		base.Prepare();
		rowIndex = 0;
		columnIndex = 0;
		scanRow = 0;
		scanColumn = 0;
		// When the band starts at sheet row 0 no cursor row can precede it, so writing starts at
		// once; otherwise Evaluate first passes over rows before startRow.
		if (startRow == 0)
		{
			IsPending = true;
		}
		else
		{
			IsPending = false;
		}
	}

	/// <summary>
	/// Closes the current row from columnIndex to columnEnd: with a zero default an untouched row
	/// becomes null and a started one is zero-filled; on the first pass the rest gets DefaultValue;
	/// later passes multiply the rest by DefaultValue and leave a null row alone.
	/// </summary>
	private void FinishRow()
	{
		if (IsDefaultZero)
		{
			if (columnIndex > firstColumn)
			{
				ArrayUtil.FillDoubles(currentRow, columnIndex, columnEnd, DefaultValue);
			}
			else
			{
				rows[rowIndex] = null;
			}
		}
		else if (IsFirstPass)
		{
			if (columnIndex == firstColumn)
			{
				currentRow = new double[columnEnd];
				rows[rowIndex] = currentRow;
			}
			ArrayUtil.FillDoubles(currentRow, columnIndex, columnEnd, DefaultValue);
		}
		else
		{
			if (columnIndex == firstColumn)
			{
				currentRow = rows[rowIndex];
				if (currentRow == null)
				{
					return;
				}
			}
			currentRow[columnIndex] *= DefaultValue;
			columnIndex++;
			if (columnIndex >= columnEnd)
			{
				return;
			}
			do
			{
				currentRow[columnIndex] *= DefaultValue;
				columnIndex++;
			}
			while (columnIndex != columnEnd);
		}
	}

	/// <summary>
	/// Closes the current row and every row up to lastRow once the cursor has no more band cells.
	/// With a zero default the band ends at the last row touched, and if nothing was touched every
	/// product is zero, so FindNext settles the result and true is returned. Otherwise rows are
	/// completed with, or multiplied by, DefaultValue. The band is then locked.
	/// </summary>
	private bool FinishRemaining()
	{
		if (IsDefaultZero)
		{
			if (columnIndex > firstColumn)
			{
				lastRow = rowIndex;
				ArrayUtil.FillDoubles(currentRow, columnIndex, columnEnd, DefaultValue);
			}
			else if (rowIndex > firstRow)
			{
				lastRow = rowIndex - 1;
			}
			else
			{
				FindNext();
				return true;
			}
		}
		else if (IsFirstPass)
		{
			if (columnIndex == firstColumn)
			{
				currentRow = new double[columnEnd];
				rows[rowIndex] = currentRow;
			}
			ArrayUtil.FillDoubles(currentRow, columnIndex, columnEnd, DefaultValue);
			if (rowIndex < lastRow)
			{
				do
				{
					rowIndex++;
					currentRow = new double[columnEnd];
					rows[rowIndex] = currentRow;
					ArrayUtil.FillDoubles(currentRow, firstColumn, columnEnd, DefaultValue);
				}
				while (rowIndex != lastRow);
			}
		}
		else
		{
			if (columnIndex > firstColumn)
			{
				currentRow[columnIndex] *= DefaultValue;
				columnIndex++;
				if (columnIndex < columnEnd)
				{
					do
					{
						currentRow[columnIndex] *= DefaultValue;
						columnIndex++;
					}
					while (columnIndex != columnEnd);
				}
			}
			else
			{
				// The current row was not started, so step back one and let the loop below
				// multiply it whole along with the rows after it.
				rowIndex--;
			}
			if (rowIndex < lastRow)
			{
				do
				{
					rowIndex++;
					currentRow = rows[rowIndex];
					if (currentRow != null)
					{
						for (columnIndex = firstColumn; columnIndex < columnEnd; columnIndex++)
						{
							currentRow[columnIndex] *= DefaultValue;
						}
					}
				}
				while (rowIndex != lastRow);
			}
		}
		IsPending = false;
		IsLocked = true;
		return false;
	}

	/// <summary>
	/// Handles a row the cursor skipped entirely: the first pass fills it with DefaultValue or
	/// leaves it null when that is zero; later passes null it for a zero default or multiply it
	/// through.
	/// </summary>
	private void ApplyToWholeRow()
	{
		if (IsFirstPass)
		{
			if (!IsDefaultZero)
			{
				currentRow = new double[columnEnd];
				rows[rowIndex] = currentRow;
				ArrayUtil.FillDoubles(currentRow, firstColumn, columnEnd, DefaultValue);
			}
			return;
		}
		if (IsDefaultZero)
		{
			rows[rowIndex] = null;
			return;
		}
		currentRow = rows[rowIndex];
		if (currentRow == null)
		{
			return;
		}
		for (columnIndex = firstColumn; columnIndex < columnEnd; columnIndex++)
		{
			currentRow[columnIndex] *= DefaultValue;
		}
	}

	private bool HasNonzeroCell(double[] row)
	{
		for (int column = firstColumn; column < columnEnd; column++)
		{
			if (row[column] != 0.0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Finishes the row being written, then treats every row strictly between it and targetRow as
	/// skipped.
	/// </summary>
	private void AdvanceToTargetRow()
	{
		FinishRow();
		rowIndex++;
		if (rowIndex < targetRow)
		{
			do
			{
				ApplyToWholeRow();
				rowIndex++;
			}
			while (rowIndex != targetRow);
		}
		columnIndex = firstColumn;
	}

	/// <summary>
	/// Gap cells from columnIndex up to, not including, targetColumn get DefaultValue on the first
	/// pass or are multiplied by it later; a row still at firstColumn is allocated first, or
	/// skipped if null on later passes.
	/// </summary>
	private void FillToTargetColumn()
	{
		if (IsFirstPass)
		{
			if (columnIndex == firstColumn)
			{
				currentRow = new double[columnEnd];
				rows[rowIndex] = currentRow;
			}
			ArrayUtil.FillDoubles(currentRow, columnIndex, targetColumn, DefaultValue);
		}
		else
		{
			if (columnIndex == firstColumn)
			{
				currentRow = rows[rowIndex];
				if (currentRow == null)
				{
					return;
				}
			}
			currentRow[columnIndex] *= DefaultValue;
			columnIndex++;
			if (columnIndex >= targetColumn)
			{
				return;
			}
			do
			{
				currentRow[columnIndex] *= DefaultValue;
				columnIndex++;
			}
			while (columnIndex != targetColumn);
		}
		columnIndex = targetColumn;
	}

	private void ApplyCurrentValue()
	{
		if (IsFirstPass)
		{
			if (targetColumn == firstColumn)
			{
				currentRow = new double[columnEnd];
				rows[targetRow] = currentRow;
			}
			currentRow[targetColumn] = CurrentValue;
		}
		else
		{
			// A null row is already all zero, so no multiply is needed; the write position jumps
			// to the next non-null row, or the band locks if none remains.
			if (targetColumn == firstColumn)
			{
				currentRow = rows[rowIndex];
				if (currentRow == null)
				{
					if (rowIndex == lastRow)
					{
						IsPending = false;
						IsLocked = true;
						return;
					}
					rowIndex++;
					do
					{
						currentRow = rows[rowIndex];
						if (currentRow != null)
						{
							columnIndex = firstColumn;
							return;
						}
						rowIndex++;
					}
					while (rowIndex <= lastRow);
					IsPending = false;
					IsLocked = true;
					return;
				}
			}
			currentRow[targetColumn] *= CurrentValue;
		}
		// Past the last column the write position wraps to the next row's first column, or the
		// band locks after lastRow.
		columnIndex++;
		if (columnIndex != columnEnd)
		{
			return;
		}
		if (rowIndex == lastRow)
		{
			IsPending = false;
			IsLocked = true;
			return;
		}
		rowIndex++;
		columnIndex = firstColumn;
	}

	/// <summary>
	/// Runs after a cursor is exhausted: closes rows still open, returns false for the last cursor
	/// so Evaluate can sum, and otherwise trims the band before the next pass. True means Evaluate
	/// should return Result.
	/// </summary>
	private bool CompleteCursor()
	{
		if (IsPending)
		{
			if (NeedsEvaluation && TryEvaluatePrimary())
			{
				return true;
			}
			FinishRemaining();
		}
		else if (!IsLocked)
		{
			if (NeedsEvaluation && TryEvaluatePrimary())
			{
				return true;
			}
			if (IsDefaultZero)
			{
				FindNext();
				return true;
			}
			rowIndex = firstRow;
			columnIndex = firstColumn;
			FinishRemaining();
		}
		else if (NeedsEvaluation && rowIndex < rowCount && TryEvaluatePrimary())
		{
			return true;
		}
		IsFirstPass = false;
		if (CursorIndex == Cursors.Length - 1)
		{
			return false;
		}
		int lastColumn = columnEnd - 1;
		// With one column, zero or null rows are dropped from the top, then from the bottom; the
		// bottom loop ends because rows[firstRow] is known nonzero and firstRow is below lastRow.
		if (firstColumn == lastColumn)
		{
			while (firstRow <= lastRow)
			{
				if (rows[firstRow] != null)
				{
					if (rows[firstRow][firstColumn] != 0.0)
					{
						break;
					}
					rows[firstRow] = null;
				}
				firstRow++;
			}
			if (firstRow > lastRow)
			{
				FindNext();
				return true;
			}
			if (firstRow < lastRow)
			{
				while (true)
				{
					if (rows[lastRow] != null)
					{
						if (rows[lastRow][firstColumn] != 0.0)
						{
							break;
						}
						rows[lastRow] = null;
					}
					lastRow--;
				}
			}
		}
		else
		{
			// Finds the bounding box of nonzero cells: seekingMin hunts the leftmost nonzero
			// column and seekingMax the rightmost, nulling rows with no nonzero cell; once both
			// reach the band edges only bottom rows are trimmed. Columns 0-3 with rows [0,0,0,0],
			// [0,5,0,0], [0,0,0,7] become rows 1-2, firstColumn 1, columnEnd 4.
			int minColumn = columnEnd;
			int maxColumn = firstColumn;
			int newFirstRow = firstRow;
			int newLastRow = firstRow - 1;
			bool firstRowPending = true;
			bool seekingMin = true;
			bool seekingMax = true;
			for (int row = firstRow; row <= lastRow; row++)
			{
				currentRow = rows[row];
				if (currentRow == null)
				{
					continue;
				}
				if (seekingMin)
				{
					if (currentRow[firstColumn] != 0.0)
					{
						newLastRow = row;
						if (firstRowPending)
						{
							firstRowPending = false;
							newFirstRow = row;
						}
						minColumn = firstColumn;
						seekingMin = false;
					}
					else
					{
						int column = firstColumn + 1;
						while (column != columnEnd)
						{
							if (currentRow[column] != 0.0)
							{
								if (column < minColumn)
								{
									minColumn = column;
								}
								newLastRow = row;
								if (firstRowPending)
								{
									firstRowPending = false;
									newFirstRow = row;
								}
								break;
							}
							column++;
						}
						if (column == columnEnd)
						{
							rows[row] = null;
						}
					}
					if (seekingMax && newLastRow == row)
					{
						if (currentRow[lastColumn] != 0.0)
						{
							seekingMax = false;
							maxColumn = lastColumn;
						}
						else
						{
							for (int column = lastColumn - 1; column > maxColumn; column--)
							{
								if (currentRow[column] != 0.0)
								{
									maxColumn = column;
									break;
								}
							}
						}
					}
				}
				else if (seekingMax)
				{
					if (currentRow[lastColumn] != 0.0)
					{
						newLastRow = row;
						if (firstRowPending)
						{
							firstRowPending = false;
							newFirstRow = row;
						}
						maxColumn = lastColumn;
						seekingMax = false;
					}
					else
					{
						for (int column = lastColumn - 1; column >= firstColumn; column--)
						{
							if (currentRow[column] != 0.0)
							{
								if (column > maxColumn)
								{
									maxColumn = column;
								}
								newLastRow = row;
								if (firstRowPending)
								{
									firstRowPending = false;
									newFirstRow = row;
								}
								break;
							}
							if (column == firstColumn)
							{
								rows[row] = null;
							}
						}
					}
				}
				if (!seekingMin && !seekingMax)
				{
					if (row >= lastRow)
					{
						break;
					}
					newLastRow = lastRow;
					for (; newLastRow != row; newLastRow--)
					{
						if (rows[newLastRow] != null)
						{
							if (HasNonzeroCell(rows[newLastRow]))
							{
								break;
							}
							rows[newLastRow] = null;
						}
					}
					break;
				}
			}
			// No nonzero cell remains, so every later product is zero and FindNext settles the
			// result.
			if (newFirstRow > newLastRow)
			{
				FindNext();
				return true;
			}
			firstRow = newFirstRow;
			lastRow = newLastRow;
			firstColumn = minColumn;
			columnEnd = maxColumn + 1;
		}
		startRow = firstRow + originRow;
		startColumn = firstColumn + originColumn;
		IsFirstPass = false;
		return false;
	}

	/// <summary>
	/// Routes one cursor cell: a column past the band closes the band on its last row or moves on
	/// to the next row; a column before it only catches up rows; a column inside catches up rows
	/// and gap cells, then applies CurrentValue.
	/// </summary>
	private bool ProcessCell()
	{
		if (targetColumn >= columnEnd)
		{
			if (TryEvaluateFallback())
			{
				return true;
			}
			if (targetRow == lastRow)
			{
				return FinishRemaining();
			}
			targetRow++;
			AdvanceToTargetRow();
		}
		else if (targetColumn < firstColumn)
		{
			if (TryEvaluateFallback())
			{
				return true;
			}
			if (targetRow > rowIndex)
			{
				AdvanceToTargetRow();
			}
		}
		else
		{
			if (TryEvaluateSecondary())
			{
				return true;
			}
			if (targetRow > rowIndex)
			{
				AdvanceToTargetRow();
			}
			if (targetColumn > columnIndex)
			{
				FillToTargetColumn();
			}
			ApplyCurrentValue();
		}
		return false;
	}

	/// <summary>
	/// Runs each cursor through Prepare and its cells. With NeedsEvaluation, each cell's row and
	/// column are first checked against the scan position. Pending cells go to ProcessCell, locked
	/// ones only to TryEvaluateFallback, and otherwise the first cell at or after startRow opens
	/// the band.
	/// </summary>
	public override FormulaValue2 Evaluate()
	{
		CursorIndex = 0;
		IsFirstPass = true;
		while (CursorIndex < Cursors.Length)
		{
			Prepare();
			while (Current.MoveNext())
			{
				if (NeedsEvaluation)
				{
					if (IsPending)
					{
						cursorRow = Current.GetRow();
						if (cursorRow > scanRow)
						{
							if (TryEvaluatePrimary())
							{
								return Result;
							}
							targetRow = cursorRow - originRow;
							// A cursor row beyond the band means no more band cells will come, so
							// the remaining rows are closed.
							if (targetRow > lastRow)
							{
								if (!TryEvaluateFallback() && !FinishRemaining())
								{
									continue;
								}
								return Result;
							}
							cursorColumn = Current.GetColumn();
						}
						else
						{
							targetRow = rowIndex;
							cursorColumn = Current.GetColumn();
							if (cursorColumn > scanColumn)
							{
								if (TryEvaluatePrimary())
								{
									return Result;
								}
							}
							else
							{
								// The cursor sits exactly at the expected grid position, so the
								// scan advances one cell, wrapping to the next row after
								// columnCount columns.
								scanColumn++;
								if (scanColumn == columnCount)
								{
									scanRow++;
									scanColumn = 0;
								}
							}
						}
						targetColumn = cursorColumn - originColumn;
						if (ProcessCell())
						{
							return Result;
						}
					}
					else if (IsLocked)
					{
						if (Current.GetRow() > scanRow || Current.GetColumn() > scanColumn)
						{
							if (TryEvaluatePrimary())
							{
								return Result;
							}
						}
						else
						{
							scanColumn++;
							if (scanColumn == columnCount)
							{
								scanRow++;
								scanColumn = 0;
							}
						}
						if (TryEvaluateFallback())
						{
							return Result;
						}
					}
					else
					{
						cursorRow = Current.GetRow();
						if (cursorRow > scanRow)
						{
							if (TryEvaluatePrimary())
							{
								return Result;
							}
							cursorColumn = Current.GetColumn();
						}
						else
						{
							cursorColumn = Current.GetColumn();
							if (cursorColumn > scanColumn)
							{
								if (TryEvaluatePrimary())
								{
									return Result;
								}
							}
							else
							{
								scanColumn++;
								if (scanColumn == columnCount)
								{
									scanRow++;
									scanColumn = 0;
								}
							}
						}
						if (cursorRow < startRow)
						{
							if (TryEvaluateFallback())
							{
								return Result;
							}
						}
						else
						{
							targetRow = cursorRow - originRow;
							if (targetRow > lastRow)
							{
								if (TryEvaluateFallback() || FinishRemaining())
								{
									return Result;
								}
							}
							else
							{
								IsPending = true;
								targetColumn = cursorColumn - originColumn;
								if (ProcessCell())
								{
									return Result;
								}
							}
						}
					}
				}
				else if (IsPending)
				{
					targetRow = Current.GetRow() - originRow;
					targetColumn = Current.GetColumn() - originColumn;
					if (ProcessCell())
					{
						return Result;
					}
				}
				else if (IsLocked)
				{
					if (TryEvaluateFallback())
					{
						return Result;
					}
				}
				else
				{
					cursorRow = Current.GetRow();
					if (cursorRow < startRow)
					{
						if (TryEvaluateFallback())
						{
							return Result;
						}
					}
					else
					{
						targetRow = cursorRow - originRow;
						if (targetRow > lastRow)
						{
							if (TryEvaluateFallback() || FinishRemaining())
							{
								return Result;
							}
						}
						else
						{
							IsPending = true;
							targetColumn = Current.GetColumn() - originColumn;
							if (ProcessCell())
							{
								return Result;
							}
						}
					}
				}
			}
			if (CompleteCursor())
			{
				return Result;
			}
			CursorIndex++;
		}
		// Only the trimmed band is summed; null rows add nothing because their cells are all zero.
		double total = 0.0;
		while (firstRow <= lastRow)
		{
			if (rows[firstRow] != null)
			{
				total += Statistics.Sum(rows[firstRow], firstColumn, columnEnd);
			}
			firstRow++;
		}
		return new NumberValue(total);
	}
}
