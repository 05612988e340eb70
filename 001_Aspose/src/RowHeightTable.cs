/// <summary>
/// Answers row-height queries from a table of running totals, where each entry is the height of
/// rows 0 through that row. Rows past the table, or every row when there is no table, take
/// defaultHeight. GetHeight, GetRangeHeight and Seek all subtract neighbouring totals and add whole
/// default rows for the part beyond the table.
/// </summary>
internal sealed class RowHeightTable : IndexProvider {
	private readonly int defaultHeight;
	private readonly int[] cumulativeHeights;

	internal RowHeightTable(Aspose.Cells.Cells cells, Aspose.Cells.RowCollection rows, IndexMapper mapper) {
		defaultHeight = cells.IsDefaultRowHidden ? 0 : mapper.Map(cells.GetStandardHeight());
		int[] heights;
		CellCollection collection = rows.Storage;
		if (collection.Count() > 0) {
			IPositionCursor cursor = collection.CreateCursor(-1, -1, true);
			int row = cursor.Position();
			// The table is sized from the index of the first row the cursor reports. Earlier rows
			// start at defaultHeight, and rows with stored heights overwrite them.
			heights = new int[collection.IndexOf(row) + 1];
			cumulativeHeights = heights;
			heights[heights.Length - 1] = mapper.Map(Aspose.Cells.Row.GetRowHeight(collection, row));
			for (int i = heights.Length - 2; i > -1; i--) {
				heights[i] = defaultHeight;
			}
			while (true) {
				row = cursor.Position();
				if (row < 0) {
					break;
				}
				heights[collection.IndexOf(row)] = mapper.Map(Aspose.Cells.Row.GetRowHeight(collection, row));
			}
			for (int i = 1; i < heights.Length; i++) {
				heights[i] += heights[i - 1];
			}
			return;
		}
		cumulativeHeights = null;
	}

	/// <summary>
	/// The caller's array is turned into running totals in place and kept, so the caller must not
	/// reuse it as per-row heights.
	/// </summary>
	internal RowHeightTable(int defaultHeight, int[] heights) {
		this.defaultHeight = defaultHeight;
		cumulativeHeights = heights;
		for (int i = 1; i < heights.Length; i++) {
			heights[i] += heights[i - 1];
		}
	}

	public int GetHeight(int row) {
		if (cumulativeHeights == null || row >= cumulativeHeights.Length) {
			return defaultHeight;
		}
		if (row > 0) {
			return cumulativeHeights[row] - cumulativeHeights[row - 1];
		}
		return cumulativeHeights[0];
	}

	/// <summary>
	/// Both ends are inclusive. With totals [10, 30, 45] and defaultHeight 5, first 1 and last 4
	/// give 45 - 10 + 2 * 5 = 45.
	/// </summary>
	public int GetRangeHeight(int first, int last) {
		if (cumulativeHeights != null) {
			int[] heights = cumulativeHeights;
			if (last < heights.Length) {
				if (first == 0) {
					return heights[last];
				}
				return heights[last] - heights[first - 1];
			}
			if (first == 0) {
				if (defaultHeight == 0) {
					return heights[heights.Length - 1];
				}
				return heights[heights.Length - 1] + (last - heights.Length + 1) * defaultHeight;
			}
			if (first < heights.Length) {
				if (defaultHeight == 0) {
					return heights[heights.Length - 1] - heights[first - 1];
				}
				return heights[heights.Length - 1] - heights[first - 1] + (last - heights.Length + 1) * defaultHeight;
			}
		}
		if (defaultHeight == 0) {
			return 0;
		}
		return (last - first + 1) * defaultHeight;
	}

	/// <summary>
	/// state holds a row, an offset into that row and a distance. A non-negative distance moves
	/// forward from the offset, and a negative one moves back. On return, state[2] is the space
	/// left to the row's end.
	/// </summary>
	public void Seek(int[] state) {
		int row = state[0];
		int remaining;
		int position;
		int[] heights;
		int steps;
		if (state[2] < 0) {
			// remaining is how far the move reaches above the current row's top. Zero or less
			// keeps the row and reruns the forward case with the reduced offset.
			remaining = -state[2] - state[1];
			if (remaining <= 0) {
				state[2] = -remaining;
				state[1] = 0;
				Seek(state);
				return;
			}
			row--;
			if (row < 0) {
				state[1] = 0;
				state[2] = cumulativeHeights == null ? defaultHeight : cumulativeHeights[0];
				return;
			}
			if (cumulativeHeights == null) {
				if (defaultHeight == 0) {
					return;
				}
				// With no table, defaultHeight 5 and state {10, 2, -9}: remaining is 7, row is 9
				// and steps is 1, so state becomes {8, 3, 2}.
				steps = (remaining - 1) / defaultHeight;
				if (steps > row) {
					state[0] = 0;
					state[1] = 0;
					state[2] = defaultHeight;
					return;
				}
				remaining -= steps * defaultHeight;
				state[0] = row - steps;
				state[1] = defaultHeight - remaining;
				state[2] = remaining;
				return;
			}
			heights = cumulativeHeights;
			if (row >= heights.Length) {
				if (defaultHeight != 0) {
					steps = (remaining - 1) / defaultHeight;
					row -= steps;
					if (row >= heights.Length) {
						remaining -= steps * defaultHeight;
						state[0] = row;
						state[1] = defaultHeight - remaining;
						state[2] = remaining;
						return;
					}
					remaining -= (row + steps - heights.Length + 1) * defaultHeight;
				}
				row = heights.Length - 1;
			}
			remaining = heights[row] - remaining;
			if (remaining <= 0) {
				state[0] = 0;
				state[1] = 0;
				state[2] = heights[0];
				return;
			}
			row--;
			while (row > -1) {
				if (remaining >= heights[row]) {
					state[0] = row + 1;
					state[1] = remaining - heights[row];
					state[2] = heights[row + 1] - remaining;
					return;
				}
				row--;
			}
			state[0] = 0;
			state[1] = remaining;
			state[2] = heights[0] - remaining;
			return;
		}
		heights = cumulativeHeights;
		// With totals [10, 30, 45] and state {0, 4, 12}, position 16 lands in row 1, and state
		// becomes {1, 6, 14}.
		position = state[1] + state[2];
		if (heights != null && row < heights.Length) {
			if (row > 0) {
				position += heights[row - 1];
			}
			while (row < heights.Length) {
				if (position <= heights[row]) {
					state[0] = row;
					state[1] = row > 0 ? position - heights[row - 1] : position;
					state[2] = heights[row] - position;
					return;
				}
				row++;
			}
			position -= heights[heights.Length - 1];
		}
		if (defaultHeight == 0) {
			state[0] = row;
			state[1] = position;
			state[2] = -state[1];
			return;
		}
		// Past the table, state {0, 0, 50} leaves position 5 after the table's 45, so rows is 0
		// and state becomes {3, 5, 0}.
		int rows = (position - 1) / defaultHeight;
		position -= rows * defaultHeight;
		state[0] = row + rows;
		state[1] = position;
		state[2] = defaultHeight - position;
	}
}
