/*
 * Stores heights only for the rows listed in rowIndexes, with rowHeights in parallel, and gives
 * every other row defaultHeight. Lookups use BinarySearchHelper.Search, whose negative result r is
 * read as insertion point -r-1, so rowIndexes is relied on to be ascending. It answers single-row
 * heights, range sums, and moves of a position across rows.
 */
using System;
using Aspose.Cells;

internal sealed class RowHeightIndex : IndexProvider, ISheetIndex {
	private readonly int defaultHeight;
	private readonly int[] rowIndexes;
	private readonly int[] rowHeights;
	private int lastFound;
	internal RowHeightIndex(Cells cells, RowCollection rows, IndexMapper mapper) {
		// Unlisted rows get zero height when default rows are hidden; otherwise they get the
		// mapped standard height.
		defaultHeight = cells.IsDefaultRowHidden ? 0 : mapper.Map(cells.GetStandardHeight());
		int i;
		CellCollection collection = rows.Items;
		int[] indexes = new int[collection.Count()];
		rowIndexes = indexes;
		int[] heights = new int[rowIndexes.Length];
		rowHeights = heights;
		int position;
		IPositionCursor cursor = collection.CreateCursor(-1, -1, false);
		for (i = 0; i < indexes.Length; i++) {
			position = cursor.Position();
			indexes[i] = collection.GetRowIndex(position);
			heights[i] = mapper.Map(Row.GetHeight(collection, position));
		}
	}
	
	internal RowHeightIndex(int defaultHeight, int[] rowIndexes, int[] rowHeights) {
		this.defaultHeight = defaultHeight;
		this.rowIndexes = rowIndexes;
		this.rowHeights = rowHeights;
	}
	public int Count {
		get {
			return rowHeights.Length;
		}
	}
	public int GetValueAt(int index) {
		return rowIndexes[index];
	}
	public IAttemptTracker Sheet() {
		return new IntArrayEnumerator(this);
	}
	public bool IsHidden {
		get {
			return true;
		}
	}
	public int[] Columns() {
		return rowIndexes;
	}
	public int GetHeight(int row) {
		// lastFound is passed as a search hint. On a miss it keeps the insertion point for the
		// next call.
		lastFound = BinarySearchHelper.Search(this, row, lastFound);
		if (lastFound < 0) {
			lastFound = -lastFound - 1;
			return defaultHeight;
		}
		return rowHeights[lastFound];
	}
	/// <summary>
	/// Sums the heights of rows first through last inclusive. With default 20 and listed rows 3
	/// (30) and 5 (10), first 2 and last 6 give index 0 and end 2, leaving 3 unlisted rows: 3 × 20
	/// + 30 + 10 = 100.
	/// </summary>
	public int GetTotalHeight(int first, int last) {
		int index = BinarySearchHelper.Search(this, first, -1);
		int[] indexes;
		if (index < 0) {
			if (first == last) {
				return defaultHeight;
			}
			index = -index - 1;
			indexes = rowIndexes;
			if (index >= indexes.Length || indexes[index] > last) {
				return (last - first + 1) * defaultHeight;
			}
			// Exactly one listed row, at index, lies in the range; all other rows in it are
			// default.
			if (indexes[index] == last || index == indexes.Length - 1) {
				return (last - first) * defaultHeight + rowHeights[index];
			}
		}
		else {
			if (first == last) {
				return rowHeights[index];
			}
			if (index == rowIndexes.Length - 1) {
				return (last - first) * defaultHeight + rowHeights[index];
			}
		}
		int end = BinarySearchHelper.Search(this, last, index + 1, rowHeights.Length - 1);
		if (end < 0) {
			end = -end - 1;
		}
		else {
			end++;
		}
		// end - index counts the listed rows in the range; the remaining rows take the default.
		int total = (last - first + 1 - (end - index)) * defaultHeight;
		for (; index < end; index++) {
			total += rowHeights[index];
		}
		return total;
	}
	/// <summary>
	/// On input the target lies state[1] + state[2] below the top of row state[0]. On output
	/// state[0] is the row that holds it, state[1] its offset from that row's top and state[2] the
	/// rest of that row.
	/// </summary>
	public void Locate(int[] state) {
		int index;
		int row = state[0];
		index = BinarySearchHelper.Search(this, row, -1);
		if (index < 0) {
			index = -index - 1;
		}
		int back,
		forward,
		backDefault,
		forwardDefault;
		int[] backIndexes;
		int backSteps;
		if (state[2] < 0) {
			back = -state[2] - state[1];
			if (back <= 0) {
				state[2] = -back;
				state[1] = 0;
				Locate(state);
				return;
			}
			row--;
			if (row < 0) {
				state[1] = 0;
				// Moving above row 0 clamps to the top of row 0.
				state[2] = rowIndexes.Length > 0 && rowIndexes[0] == 0 ? rowHeights[0] : defaultHeight;
				return;
			}
			backDefault = defaultHeight;
			backIndexes = rowIndexes;
			// The insertion point can be past the end, so the backward walk starts at the last
			// entry. Otherwise the entry at index is at or below row state[0], so the walk starts
			// at the entry before it.
			if (index >= backIndexes.Length) {
				index = backIndexes.Length - 1;
			}
			else {
				index--;
			}
			for (; index > -1; index--) {
				if (backIndexes[index] < row && backDefault > 0) {
					// Skips whole default-height rows in the gap. back 45 with default 20 gives 2
					// steps and leaves 5, so state[1] = 15 and state[2] = 5.
					backSteps = (back - 1) / backDefault;
					if (row - backSteps > backIndexes[index]) {
						back -= backSteps * backDefault;
						state[0] = row - backSteps;
						state[1] = backDefault - back;
						state[2] = back;
						return;
					}
					back -= (row - backIndexes[index]) * backDefault;
				}
				if (back <= rowHeights[index]) {
					state[0] = backIndexes[index];
					state[1] = rowHeights[index] - back;
					state[2] = back;
					return;
				}
				back -= rowHeights[index];
				row = backIndexes[index] - 1;
			}
			if (backDefault == 0) {
				state[0] = row + 1;
				state[1] = 0;
				state[2] = 0;
				return;
			}
			backSteps = (back - 1) / backDefault;
			if (row < backSteps) {
				state[0] = 0;
				state[1] = 0;
				state[2] = backDefault;
				return;
			}
			back -= backSteps * backDefault;
			state[0] = row - backSteps;
			state[1] = backDefault - back;
			state[2] = back;
			return;
		}
		forwardDefault = defaultHeight;
		int[] forwardIndexes = rowIndexes;
		forward = state[1] + state[2];
		int forwardSteps;
		for (; index < forwardIndexes.Length; index++) {
			if (forwardIndexes[index] > row && forwardDefault > 0) {
				// Mirrors the backward gap skip. A distance that exactly fills a row lands at that
				// row's bottom, not at the next row's top.
				forwardSteps = (forward - 1) / forwardDefault;
				if (row + forwardSteps < forwardIndexes[index]) {
					forward -= forwardSteps * forwardDefault;
					state[0] = row + forwardSteps;
					state[1] = forward;
					state[2] = forwardDefault - forward;
					return;
				}
				forward -= (forwardIndexes[index] - row) * forwardDefault;
			}
			if (forward <= rowHeights[index]) {
				state[0] = forwardIndexes[index];
				state[1] = forward;
				state[2] = rowHeights[index] - forward;
				return;
			}
			forward -= rowHeights[index];
			row = forwardIndexes[index] + 1;
		}
		// Past the last listed row with a zero default height, the leftover distance is kept in
		// state[1] and negated in state[2].
		if (forwardDefault == 0) {
			state[0] = row - 1;
			state[1] = forward;
			state[2] = -forward;
			return;
		}
		forwardSteps = (forward - 1) / forwardDefault;
		forward -= forwardSteps * forwardDefault;
		state[0] = row + forwardSteps;
		state[1] = forward;
		state[2] = forwardDefault - forward;
	}
}
