/*
 * Gives row heights and row positions for a sheet whose rows are stored sparsely. Rows with a
 * stored entry use their own raw height; other rows use the standard height, or 0 when default
 * rows are hidden. Pixel results go through pixelConverter, which UpdateScale rescales before
 * every use. Scaled and alternate results go through unitConverter, which SetAlternateScale swaps
 * between two converter types. ResolveRange turns a row plus a signed distance into the row where
 * that distance ends.
 */
using Aspose.Cells;

internal sealed class RowHeightProvider : Accessor
{
	[FieldFlag]
	private readonly Cells cells;

	[FieldFlag]
	private readonly RowCollection rows;

	[FieldFlag]
	private readonly WorksheetCollection worksheets;

	private readonly ScaleConverter pixelConverter;

	private IndexMapper unitConverter;

	internal RowHeightProvider(Cells cells, RowCollection rows)
	{
		worksheets = cells.OwnerSheet.OwnerCollection;
		this.cells = cells;
		this.rows = rows;
		pixelConverter = new ScaleConverter(1.0);
		unitConverter = new ScaledConverter(1.0);
	}

	public bool IsAlternateScale()
	{
		return unitConverter is AlternateScaleConverter;
	}

	public void SetAlternateScale(bool alternate)
	{
		if (alternate)
		{
			if (unitConverter is ScaledConverter)
			{
				unitConverter = new AlternateScaleConverter(1.0);
			}
		}
		else if (unitConverter is AlternateScaleConverter)
		{
			unitConverter = new ScaledConverter(1.0);
		}
	}

	private void UpdateScale()
	{
		pixelConverter.Scale(UnitConverter3.GetDpi() / 1440.0);
	}

	public int GetRowHeightPixels(int row)
	{
		int index = rows.FindIndex(row);
		if (index > -1)
		{
			UpdateScale();
			return pixelConverter.ToScaledSize(Row.GetRawHeight(rows.Store, index));
		}
		if (cells.IsDefaultRowHidden)
		{
			return 0;
		}
		UpdateScale();
		return cells.StandardHeightPixels;
	}

	public double GetRowHeightScaled(int row)
	{
		int index = rows.FindIndex(row);
		if (index > -1)
		{
			// The scaled and alternate getters differ only in the final conversion, ToTwentieths
			// versus ToTwips.
			return unitConverter.ToTwentieths(unitConverter.ToScaledSize(Row.GetRawHeight(rows.Store, index)));
		}
		if (cells.IsDefaultRowHidden)
		{
			return 0.0;
		}
		return unitConverter.ToTwentieths(unitConverter.ToScaledSize(cells.GetStandardHeightRaw()));
	}

	public double GetRowHeightAlt(int row)
	{
		int index = rows.FindIndex(row);
		if (index > -1)
		{
			return unitConverter.ToTwips(unitConverter.ToScaledSize(Row.GetRawHeight(rows.Store, index)));
		}
		if (cells.IsDefaultRowHidden)
		{
			return 0.0;
		}
		return unitConverter.ToTwips(unitConverter.ToScaledSize(cells.GetStandardHeightRaw()));
	}

	public int GetRowsHeightPixels(int firstRow, int lastRow)
	{
		UpdateScale();
		return SumRowHeights(firstRow, lastRow, pixelConverter);
	}

	public double GetRowsHeightScaled(int firstRow, int lastRow)
	{
		return unitConverter.ToTwentieths(SumRowHeights(firstRow, lastRow, unitConverter));
	}

	public double GetRowsHeightAlt(int firstRow, int lastRow)
	{
		return unitConverter.ToTwips(SumRowHeights(firstRow, lastRow, unitConverter));
	}

	public void ResolveRowRange(int[] range)
	{
		UpdateScale();
		ResolveRange(range, pixelConverter);
	}

	public void ResolveRowRangeScaled(int[] range)
	{
		// Offsets arrive in caller units; they are converted to scaled sizes for ResolveRange and
		// then back with ToUnits.
		range[1] = unitConverter.ToScaledSize(range[1]);
		range[2] = unitConverter.ToScaledSize(range[2]);
		ResolveRange(range, unitConverter);
		range[1] = unitConverter.ToUnits(range[1]);
		range[2] = unitConverter.ToUnits(range[2]);
	}

	/// <summary>
	/// Walks the stored rows between firstRow and lastRow and fills each gap with the default
	/// height. Example: rows 0 to 9 with only row 3 stored at 30 and a default of 20 give 3*20 + 30
	/// + 6*20 = 210.
	/// </summary>
	private int SumRowHeights(int firstRow, int lastRow, IndexMapper converter)
	{
		int defaultHeight = (cells.IsDefaultRowHidden ? 0 : converter.ToScaledSize(cells.GetStandardHeightRaw()));
		int total = 0;
		CellCollection store = cells.GetStore();
		IPositionCursor cursor = store.Search(firstRow, lastRow, false);
		if (cursor != null)
		{
			int position;
			while ((position = cursor.Position()) >= 0)
			{
				int rowIndex = store.GetRowIndex(position);
				if (rowIndex > firstRow)
				{
					total += (rowIndex - firstRow) * defaultHeight;
				}
				total += converter.ToScaledSize(Row.GetRawHeight(store, position));
				// Moving firstRow past each stored row lets the final step count only the rows
				// after the last one.
				firstRow = rowIndex + 1;
			}
		}
		if (firstRow <= lastRow)
		{
			total += (lastRow - firstRow + 1) * defaultHeight;
		}
		return total;
	}

	/// <summary>
	/// On entry, range holds a start row, an offset into it and a distance to move; a negative
	/// distance moves upward. On return it holds the row reached, the offset into that row and what
	/// is left of that row's height. Example: moving down 50 from row 0 at offset 5, with no stored
	/// rows and a default of 20, reaches 55, which is two whole rows plus 15, giving {2, 15, 5}.
	/// </summary>
	private void ResolveRange(int[] range, IndexMapper converter)
	{
		int row = range[0];
		if (range[2] < 0)
		{
			// remaining is how far above the start row's top the target lies. If it is zero or
			// less, the target is still in the start row, so the range is rewritten as a downward
			// move from offset 0 and resolved again.
			int remaining = -range[2] - range[1];
			if (remaining <= 0)
			{
				range[2] = -remaining;
				range[1] = 0;
				ResolveRange(range, converter);
				return;
			}
			CellCollection store = cells.GetStore();
			if (--row < 0)
			{
				range[1] = 0;
				int first = store.Search(0);
				range[2] = ((first < 0) ? (cells.IsDefaultRowHidden ? 0 : converter.ToScaledSize(cells.GetStandardHeightRaw())) : converter.ToScaledSize(Row.GetRawHeight(store, first)));
				return;
			}
			int defaultHeight = (cells.IsDefaultRowHidden ? 0 : converter.ToScaledSize(cells.GetStandardHeightRaw()));
			IPositionCursor cursor = store.Search(row, -1, true);
			if (cursor != null)
			{
				int position;
				while ((position = cursor.Position()) >= 0)
				{
					int rowIndex = store.GetRowIndex(position);
					if (rowIndex < row && defaultHeight > 0)
					{
						// Whole default-height rows before the next stored row are skipped by
						// division; if the target falls among them, the answer is computed
						// directly.
						int skipped = (remaining - 1) / defaultHeight;
						if (row - skipped > rowIndex)
						{
							remaining -= skipped * defaultHeight;
							range[0] = row - skipped;
							range[1] = defaultHeight - remaining;
							range[2] = remaining;
							return;
						}
						remaining -= (row - rowIndex) * defaultHeight;
					}
					int height = converter.ToScaledSize(Row.GetRawHeight(store, position));
					if (height >= remaining)
					{
						range[0] = rowIndex;
						range[1] = height - remaining;
						range[2] = remaining;
						return;
					}
					remaining -= height;
					row = rowIndex - 1;
				}
			}
			if (defaultHeight == 0)
			{
				range[0] = row + 1;
				range[1] = 0;
				range[2] = defaultHeight;
				return;
			}
			int count = (remaining - 1) / defaultHeight;
			// There are not enough rows above to cover the distance, so the result clamps to row
			// 0.
			if (row < count)
			{
				range[0] = 0;
				range[1] = 0;
				range[2] = defaultHeight;
				return;
			}
			remaining -= count * defaultHeight;
			range[0] = row - count;
			range[1] = defaultHeight - remaining;
			range[2] = remaining;
			return;
		}
		int offset = range[1] + range[2];
		int standardHeight = (cells.IsDefaultRowHidden ? 0 : converter.ToScaledSize(cells.GetStandardHeightRaw()));
		CellCollection rowStore = cells.GetStore();
		IPositionCursor rowCursor = rowStore.Search(row, -1, false);
		if (rowCursor != null)
		{
			int index;
			while ((index = rowCursor.Position()) >= 0)
			{
				int currentRow = rowStore.GetRowIndex(index);
				if (currentRow > row && standardHeight > 0)
				{
					int skippedRows = (offset - 1) / standardHeight;
					if (row + skippedRows < currentRow)
					{
						offset -= skippedRows * standardHeight;
						range[0] = row + skippedRows;
						range[1] = offset;
						range[2] = standardHeight - offset;
						return;
					}
					offset -= (currentRow - row) * standardHeight;
				}
				int rowHeight = converter.ToScaledSize(Row.GetRawHeight(rowStore, index));
				if (rowHeight >= offset)
				{
					range[0] = currentRow;
					range[1] = offset;
					range[2] = rowHeight - offset;
					return;
				}
				offset -= rowHeight;
				row = currentRow + 1;
			}
		}
		// With no visible default height the remaining offset cannot be used up, so it is reported
		// against the previous row with a negated remainder.
		if (standardHeight == 0)
		{
			range[0] = ((row < 1) ? 0 : (row - 1));
			range[1] = offset;
			range[2] = -offset;
			return;
		}
		// Using (offset - 1) keeps an exact multiple in the earlier row: offset 40 at height 20
		// gives 1 row skipped and offset 20, not 2 and 0.
		int extraRows = (offset - 1) / standardHeight;
		offset -= extraRows * standardHeight;
		range[0] = row + extraRows;
		range[1] = offset;
		range[2] = standardHeight - offset;
	}
}
