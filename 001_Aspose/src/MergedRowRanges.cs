/*
 * Maintains cell areas ordered by start row, with start rows in bzku, end rows in bzkv, packed
 * first and last columns in bzkw, and bzkx slots in use. An inserted area that overlaps a stored
 * one is parked at slot bzkx. ResolveOverlap then clips, splits or drops the parked piece or the
 * stored area until they stop overlapping, and extra pieces queue in the slots up to a local
 * count. Placed areas go through MergeAdjacent, which joins neighbours that share rows and touch
 * sideways, or share columns and touch vertically.
 */
using System;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal class MergedRowRanges : gtl
{
	internal MergedRowRanges(int capacity)
		: base(capacity)
	{
	}

	internal MergedRowRanges(gtl source, bool copy)
		: base(source, copy)
	{
	}

	/// <summary>
	/// Stops at the first area whose start row is past area.EndRow, since later areas start later
	/// still and cannot meet it.
	/// </summary>
	internal bool HasOverlap(CellArea area)
	{
		for (int i = 0; i < this.bzle(); i++)
		{
			if (bzla(i, area))
			{
				return true;
			}
			if (this[i].StartRow > area.EndRow)
			{
				break;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the slot when the area is placed without merging. Any other outcome gives a negative
	/// code: -slot-1 of the area it merged into, the base's code when overlap resolution used up
	/// every piece, or the merge code of the last queued piece.
	/// </summary>
	protected override int FindOrInsert(int startRow, int endRow, int packedColumns)
	{
		if (this.bzkx < 1)
		{
			this.bzlf(startRow, endRow, packedColumns);
			this.bzkx = 1;
			return 0;
		}
		int index = base.FindOrInsert(startRow, endRow, packedColumns);
		if (index > -1)
		{
			int merged = this.MergeAdjacent(index, this.bzkx);
			if (merged >= 0)
			{
				return -merged - 1;
			}
			return index;
		}
		// The parked piece is written at slot bzkx, so bzkz() is called first when that slot would
		// lie past the array end.
		if (this.bzkx == this.bzku.Length)
		{
			this.bzkz();
		}
		this.bzld(this.bzkx, startRow, endRow, packedColumns);
		int count = this.bzkx + 1;
		int result = -index - 1;
		while (true)
		{
			// -index-1 turns the base's negative code back into the slot of the overlapping stored
			// area; count <= bzkx afterwards means no piece is left to place.
			count = this.ResolveOverlap(-index - 1, count);
			if (count <= this.bzkx)
			{
				break;
			}
			while (true)
			{
				// Retries the piece at slot bzkx; a negative result means it overlaps yet another
				// area and goes back to ResolveOverlap.
				index = base.FindOrInsert(this.bzku[this.bzkx], this.bzkv[this.bzkx], this.bzkw[this.bzkx]);
				if (index < 0)
				{
					break;
				}
				if (count <= this.bzkx)
				{
					int merged = this.MergeAdjacent(index, count);
					if (merged >= 0)
					{
						return -merged - 1;
					}
					return merged;
				}
				int before = this.bzkx;
				this.MergeAdjacent(index, count);
				// Any change in bzkx from merging is added to count, so the queued pieces after
				// bzkx stay counted.
				count += this.bzkx - before;
			}
		}
		return result;
	}

	/// <summary>
	/// Re-inserts every stored area from slot 1 on as if it were new, by resetting bzkx to 1 and
	/// treating the rest as queued. Returns true when any overlap was resolved or any merge
	/// happened, and false for fewer than two areas.
	/// </summary>
	internal override bool RebuildRanges()
	{
		if (this.bzkx < 2)
		{
			return false;
		}
		int count = this.bzkx;
		this.bzkx = 1;
		bool result = false;
		while (true)
		{
			int index = base.FindOrInsert(this.bzku[this.bzkx], this.bzkv[this.bzkx], this.bzkw[this.bzkx]);
			if (index < 0)
			{
				count = this.ResolveOverlap(-index - 1, count);
				if (count <= this.bzkx)
				{
					break;
				}
				result = true;
			}
			else
			{
				int before = this.bzkx;
				if (this.MergeAdjacent(index, count) > -1)
				{
					result = true;
				}
				count += this.bzkx - before;
				if (count <= this.bzkx)
				{
					return result;
				}
			}
		}
		return true;
	}

	[SpecialName]
	protected override bool AllowsOverlap()
	{
		return true;
	}

	/// <summary>
	/// Compares the parked piece at slot bzkx (cur) with the stored area at index, both unpacked
	/// into rows and first and last columns, and reshapes one or both so they stop overlapping.
	/// Returns the new count of used slots: one more when a split queues an extra piece after bzkx,
	/// and one less when a piece is dropped.
	/// </summary>
	private int ResolveOverlap(int index, int count)
	{
		int curStart = this.bzku[this.bzkx];
		int curEnd = this.bzkv[this.bzkx];
		int curFirst = this.bzkw[this.bzkx];
		int curLast = CellAreaList.bzle(curFirst);
		curFirst = CellAreaList.bzkz(curFirst);
		int start = this.bzku[index];
		int end = this.bzkv[index];
		int first = this.bzkw[index];
		int last = CellAreaList.bzle(first);
		first = CellAreaList.bzkz(first);
		if (start > curStart)
		{
			if (first > curFirst)
			{
				if (last > curLast)
				{
					if (end <= curEnd)
					{
						this.bzkx++;
						this.bzla(index);
						this.bzlf(this.bzkx, start, curLast + 1, end, last);
						this.bzkx--;
						return count;
					}
					// Example: cur rows 1-10 cols 1-5 against stored rows 4-12 cols 3-8; cur keeps
					// rows 1-3, and a queued piece takes rows 4-10 cols 1-2.
					this.bzkv[this.bzkx] = start - 1;
					this.InsertGap(count, 1);
					this.bzlf(this.bzkx + 1, start, curFirst, curEnd, first - 1);
					return count + 1;
				}
				else
				{
					if (end <= curEnd)
					{
						count--;
						this.bzle(index, count);
						return count;
					}
					this.bzkx++;
					this.bzla(index);
					this.bzlf(this.bzkx, curEnd + 1, first, end, last);
					this.bzkx--;
					return count;
				}
			}
			else if (last <= curLast)
			{
				if (first == curFirst)
				{
					if (end <= curEnd)
					{
						count--;
						this.bzle(index, count);
						return count;
					}
					this.bzkx++;
					this.bzla(index);
					this.bzlf(this.bzkx, curEnd + 1, first, end, last);
					this.bzkx--;
					return count;
				}
				else if (end <= curEnd)
				{
					this.bzkw[index] = CellAreaList.bzlg(first, curFirst - 1);
					return this.MergeAndAdjust(index, count);
				}
				else
				{
					if (last == curLast)
					{
						this.bzkv[this.bzkx] = start - 1;
						return count;
					}
					this.bzkv[this.bzkx] = start - 1;
					this.InsertGap(count, 1);
					this.bzlf(this.bzkx + 1, start, last + 1, curEnd, curLast);
					return count + 1;
				}
			}
			else if (end < curEnd)
			{
				// Example: cur rows 1-20 cols 3-4 against stored rows 5-10 cols 1-6; cur becomes
				// rows 1-4, and a queued piece takes rows 11-20.
				this.InsertGap(count, 1);
				this.bzlf(this.bzkx, curStart, curFirst, start - 1, curLast);
				this.bzlf(this.bzkx + 1, end + 1, curFirst, curEnd, curLast);
				return count + 1;
			}
			else
			{
				this.bzkv[this.bzkx] = start - 1;
			}
		}
		else
		{
			if (first > curFirst)
			{
				if (last > curLast)
				{
					if (end <= curEnd)
					{
						if (start == curStart)
						{
							this.bzkx++;
							this.bzla(index);
							this.bzlf(this.bzkx, start, curLast + 1, end, last);
							this.bzkx--;
							return count;
						}
						if (end == curEnd)
						{
							this.bzkw[this.bzkx] = CellAreaList.bzlg(curFirst, first - 1);
							return count;
						}
						this.bzkw[this.bzkx] = CellAreaList.bzlg(curFirst, first - 1);
						this.bzkv[this.bzkx] = end;
						this.InsertGap(count, 1);
						this.bzlf(this.bzkx + 1, end + 1, curFirst, curEnd, curLast);
						return count + 1;
					}
					else
					{
						this.bzkw[this.bzkx] = CellAreaList.bzlg(curFirst, first - 1);
						return count;
					}
				}
				else if (end <= curEnd)
				{
					if (start == curStart)
					{
						count--;
						this.bzle(index, count);
						return count;
					}
					this.bzkv[index] = curStart - 1;
					return this.MergeAndAdjust(index, count);
				}
				else if (start == curStart)
				{
					this.bzkx++;
					this.bzla(index);
					this.bzlf(this.bzkx, curEnd + 1, first, end, last);
					this.bzkx--;
					return count;
				}
				else if (last == curLast)
				{
					this.bzkw[this.bzkx] = CellAreaList.bzlg(curFirst, first - 1);
					return count;
				}
				else
				{
					this.InsertGap(count, 1);
					this.bzlf(this.bzkx + 1, curEnd + 1, first, end, last);
					this.bzkv[index] = curStart - 1;
					return this.MergeAndAdjust(index, count + 1);
				}
			}
			else if (last < curLast)
			{
				if (start == curStart)
				{
					if (end == curEnd)
					{
						count--;
						this.bzle(index, count);
						this.bzkw[this.bzkx] = CellAreaList.bzlg(first, curLast);
						return count;
					}
					if (first == curFirst)
					{
						if (end < curEnd)
						{
							count--;
							this.bzle(index, count);
							return count;
						}
						this.bzkx++;
						this.bzla(index);
						this.bzlf(this.bzkx, curEnd + 1, first, end, last);
						this.bzkx--;
						return count;
					}
					else
					{
						if (end < curEnd)
						{
							this.bzkw[index] = CellAreaList.bzlg(first, curFirst - 1);
							return this.MergeAndAdjust(index, count);
						}
						this.bzkw[this.bzkx] = CellAreaList.bzlg(last + 1, curLast);
						return count;
					}
				}
				else if (first == curFirst)
				{
					if (end <= curEnd)
					{
						this.bzkv[index] = curStart - 1;
						return this.MergeAndAdjust(index, count);
					}
					this.bzkw[this.bzkx] = CellAreaList.bzlg(last + 1, curLast);
					return count;
				}
				else
				{
					if (end < curEnd)
					{
						this.InsertGap(count, 1);
						this.bzkv[this.bzkx] = end;
						this.bzkw[this.bzkx] = CellAreaList.bzlg(last + 1, curLast);
						this.bzlf(this.bzkx + 1, end + 1, curFirst, curEnd, curLast);
						return count + 1;
					}
					this.bzkw[this.bzkx] = CellAreaList.bzlg(last + 1, curLast);
					return count;
				}
			}
			else
			{
				if (end < curEnd)
				{
					// The stored area spans all of cur's columns from cur's first row, so cur
					// keeps only the rows below it; e.g. stored rows 1-10 with cur rows 3-20
					// leaves cur rows 11-20.
					this.bzku[this.bzkx] = end + 1;
					return count;
				}
				// The stored area covers cur entirely, so cur is dropped by sliding the queued
				// pieces after it down one slot.
				int next = this.bzkx + 1;
				if (next < count)
				{
					Array.Copy(this.bzku, next, this.bzku, this.bzkx, count - next);
					Array.Copy(this.bzkv, next, this.bzkv, this.bzkx, count - next);
					Array.Copy(this.bzkw, next, this.bzkw, this.bzkx, count - next);
				}
				return count - 1;
			}
		}
		return count;
	}

	private int MergeAndAdjust(int index, int count)
	{
		int before = this.bzkx;
		this.MergeAdjacent(index, count);
		return count + (this.bzkx - before);
	}

	/// <summary>
	/// Opens gap free slots right after bzkx by moving the queued pieces in bzkx+1..count-1 up.
	/// When the arrays are too short, all three are reallocated to the larger of twice bzkx and
	/// count+gap, with the gap left in place.
	/// </summary>
	private void InsertGap(int count, int gap)
	{
		int from = this.bzkx + 1;
		if (count + gap <= this.bzku.Length)
		{
			if (count > from)
			{
				Array.Copy(this.bzku, from, this.bzku, from + gap, count - from);
				Array.Copy(this.bzkv, from, this.bzkv, from + gap, count - from);
				Array.Copy(this.bzkw, from, this.bzkw, from + gap, count - from);
				return;
			}
		}
		else
		{
			int[] grown = new int[Math.Max(this.bzkx << 1, count + gap)];
			Array.Copy(this.bzku, 0, grown, 0, from);
			Array.Copy(this.bzku, from, grown, from + gap, count - from);
			this.bzku = grown;
			grown = new int[grown.Length];
			Array.Copy(this.bzkv, 0, grown, 0, from);
			Array.Copy(this.bzkv, from, grown, from + gap, count - from);
			this.bzkv = grown;
			grown = new int[grown.Length];
			Array.Copy(this.bzkw, 0, grown, 0, from);
			Array.Copy(this.bzkw, from, grown, from + gap, count - from);
			this.bzkw = grown;
		}
	}

	/// <summary>
	/// Calls TryMergeNeighbor until nothing more joins, following the merged area as its slot
	/// changes. Returns the final slot, or -index-1 when no merge happened at all.
	/// </summary>
	private int MergeAdjacent(int index, int count)
	{
		int before = this.bzkx;
		int merged = this.TryMergeNeighbor(index, count);
		if (merged < 0)
		{
			return -index - 1;
		}
		while (true)
		{
			index = merged;
			count += this.bzkx - before;
			before = this.bzkx;
			merged = this.TryMergeNeighbor(index, count);
			if (merged < 0)
			{
				break;
			}
		}
		return index;
	}

	/// <summary>
	/// Joins the area at index with one neighbour. It checks first for a previous area on the same
	/// rows whose columns end just before it, then for an earlier area with the same columns ending
	/// on the row above, then makes the same checks forward. Returns the slot of the widened area,
	/// or -1 when nothing matched.
	/// </summary>
	private int TryMergeNeighbor(int index, int count)
	{
		int start = this.bzku[index];
		int end = this.bzkv[index];
		int first = this.bzkw[index];
		int last = CellAreaList.bzle(first);
		first = CellAreaList.bzkz(first);
		if (index > 0)
		{
			int prev = index - 1;
			int prevStart = this.bzku[prev];
			int prevEnd = this.bzkv[prev];
			int prevFirst = this.bzkw[prev];
			int prevLast = CellAreaList.bzle(prevFirst);
			prevFirst = CellAreaList.bzkz(prevFirst);
			// Example: a previous area at rows 2-5 cols 1-3 and this one at rows 2-5 cols 4-6
			// become one area at rows 2-5 cols 1-6 in the previous slot.
			if (prevStart == start)
			{
				if (prevEnd == end && prevLast == first - 1)
				{
					this.bzkw[prev] = CellAreaList.bzlg(prevFirst, last);
					count--;
					this.bzle(index, count);
					return prev;
				}
				prev--;
			}
			if (prev > -1 && start > 0)
			{
				int rowAbove = start - 1;
				while (prev > -1)
				{
					prevEnd = this.bzkv[prev];
					prevFirst = this.bzkw[prev];
					prevLast = CellAreaList.bzle(prevFirst);
					prevFirst = CellAreaList.bzkz(prevFirst);
					if (prevEnd == rowAbove && prevFirst == first && prevLast == last)
					{
						this.bzkv[prev] = end;
						count--;
						this.bzle(index, count);
						return prev;
					}
					prev--;
				}
			}
		}
		if (index + 1 < this.bzkx)
		{
			int next = index + 1;
			int nextStart = this.bzku[next];
			int nextEnd = this.bzkv[next];
			int nextFirst = this.bzkw[next];
			int nextLast = CellAreaList.bzle(nextFirst);
			nextFirst = CellAreaList.bzkz(nextFirst);
			if (nextStart == start)
			{
				if (nextEnd == end && nextFirst == last + 1)
				{
					this.bzkw[index] = CellAreaList.bzlg(first, nextLast);
					count--;
					this.bzle(next, count);
					return index;
				}
				next++;
			}
			if (next < this.bzkx && start < 1048575)
			{
				int rowBelow = end + 1;
				while (next < this.bzkx)
				{
					nextStart = this.bzku[next];
					nextEnd = this.bzkv[next];
					nextFirst = this.bzkw[next];
					nextLast = CellAreaList.bzle(nextFirst);
					nextFirst = CellAreaList.bzkz(nextFirst);
					// Once an area starts past the row below this one, no later area can join it.
					if (nextStart > rowBelow)
					{
						break;
					}
					if (nextFirst == first && nextLast == last)
					{
						this.bzkv[index] = nextEnd;
						count--;
						this.bzle(next, count);
						return index;
					}
					next++;
				}
			}
		}
		return -1;
	}

	[SpecialName]
	protected override bool IsNormalized()
	{
		return true;
	}
}
