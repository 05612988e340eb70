/*
 * Keeps CellItem2 slots sorted by the subclass's Compare, giving equal values one shared rank and
 * distinct values ordered ranks. InsertRun is one insertion-sort step, placing a run of count
 * slots at index into the sorted stretch from start to index - 1. InsertAll sorts everything from
 * scratch; RebuildSlots re-sorts only inside groups sharing a rank. Each returns true when it
 * leaves a tie.
 */
using System;
using System.Collections;

internal abstract class SortedSlotBase : IComparer
{
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected readonly CellItem2[] items;

	public abstract int Compare(object x, object y);

	internal abstract void OnItemMoved(object value, int index);

	internal abstract bool HasPendingChanges();

	internal SortedSlotBase(CellItem2[] slots)
	{
		items = slots;
	}

	internal bool InsertRun(object value, int index, int count, int start)
	{
		CellItem2[] slots = items;
		// The hook runs first and value is then reread from the slot, so comparisons use what the
		// slot holds afterwards.
		OnItemMoved(value, index);
		CellItem2 item = slots[index];
		value = item.Value;
		// The first slot of the stretch cannot move; it gets a fresh rank only if it equals the
		// rank just before the stretch.
		if (index == start)
		{
			if (index > 0 && item.GetRank() == slots[index - 1].GetRank())
			{
				item.StartRank(item.GetRank());
			}
			if (count < 2)
			{
				return false;
			}
			int rank = item.GetRank();
			for (int k = index + count - 1; k > index; k--)
			{
				CellItem2 follower = slots[k];
				follower.SetRank(rank);
				follower.Value = value;
			}
			return true;
		}
		CellItem2 other = slots[index - 1];
		int comparison = Compare(value, other.Value);
		if (comparison == 0)
		{
			item.Value = other.Value;
			item.SetRank(other.GetRank());
			if (count > 1)
			{
				value = item.Value;
				int rank = item.GetRank();
				for (int k = index + count - 1; k > index; k--)
				{
					other = slots[k];
					other.SetRank(rank);
					other.Value = value;
				}
			}
			return true;
		}
		// Greater than its predecessor: the run stays put and starts a rank after the
		// predecessor's.
		if (comparison > 0)
		{
			item.StartRank(other.GetRank());
			if (count > 1)
			{
				int rank = item.GetRank();
				for (int k = index + count - 1; k > index; k--)
				{
					other = slots[k];
					other.SetRank(rank);
					other.Value = value;
				}
				return true;
			}
			return false;
		}
		int previousRank = other.GetRank();
		// Slots sharing previousRank are skipped, so each tied group is compared once. Example:
		// values 1, 3, 5 at 0 to 2, inserting 4 at index 3, count 1, start 0: 4 < 5, then 4 > 3,
		// so position becomes 2, slot 2 shifts to 3 and the item ranks between 3 and 5.
		for (int position = index - 2; position >= start; position--)
		{
			other = slots[position];
			int rank = other.GetRank();
			if (rank == previousRank)
			{
				continue;
			}
			comparison = Compare(value, other.Value);
			if (comparison < 0)
			{
				previousRank = rank;
				continue;
			}
			position++;
			if (count > 1)
			{
				ArrayShifter.RotateRight(slots, position, index - position, count);
				if (comparison == 0)
				{
					value = other.Value;
					for (int k = position + count - 1; k >= position; k--)
					{
						other = slots[k];
						other.SetRank(rank);
						other.Value = value;
					}
					return true;
				}
				item.SetRankBetween(rank, previousRank);
				rank = item.GetRank();
				for (int k = position + count - 1; k > position; k--)
				{
					other = slots[k];
					other.SetRank(rank);
					other.Value = value;
				}
				return true;
			}
			Array.Copy(slots, position, slots, position + 1, index - position);
			slots[position] = item;
			if (comparison == 0)
			{
				item.Value = other.Value;
				item.SetRank(rank);
				return true;
			}
			item.SetRankBetween(rank, previousRank);
			return false;
		}
		// Smaller than the whole stretch: the run moves to start, ranked below previousRank and
		// after slots[start - 1] when one exists.
		if (count > 1)
		{
			ArrayShifter.RotateRight(slots, start, index - start, count);
			if (start > 0)
			{
				item.SetRankBetween(slots[start - 1].GetRank(), previousRank);
			}
			else
			{
				item.StartRank(previousRank);
			}
			int rank = item.GetRank();
			for (int k = start + count - 1; k > start; k--)
			{
				other = slots[k];
				other.SetRank(rank);
				other.Value = value;
			}
			return true;
		}
		Array.Copy(slots, start, slots, start + 1, index - start);
		slots[start] = item;
		if (start > 0)
		{
			item.SetRankBetween(slots[start - 1].GetRank(), previousRank);
		}
		else
		{
			item.StartRank(previousRank);
		}
		return false;
	}

	internal bool InsertAll(SlotSource source)
	{
		bool result = false;
		for (int i = 0; i < items.Length; i++)
		{
			if (InsertRun(source.GetValue(i), i, 1, 0))
			{
				result = true;
			}
		}
		return result;
	}

	internal bool RebuildSlots(SlotSource source)
	{
		CellItem2[] slots = items;
		bool result = false;
		int groupStart = 0;
		// groupRank is captured before re-sorting, so later members of the old tie are still
		// recognised after InsertRun changes earlier ranks; an empty array throws here.
		int groupRank = slots[0].GetRank();
		bool single = true;
		for (int i = 1; i < slots.Length; i++)
		{
			if (slots[i].GetRank() != groupRank)
			{
				if (single)
				{
					CellItem2 item = slots[groupStart];
					if (groupStart > 0)
					{
						int rank = item.GetRank();
						if (rank == slots[groupStart - 1].GetRank())
						{
							item.StartRank(rank);
						}
					}
					// A lone slot with a pending rank whose source value changed gets its rank
					// reset.
					if (item.IsRankPending() && source.IsChanged(groupStart))
					{
						item.ResetRank();
					}
				}
				else
				{
					single = true;
				}
				groupStart = i;
				groupRank = slots[i].GetRank();
			}
			else
			{
				if (single)
				{
					// With index equal to start this call cannot move the slot, and its result is
					// not counted.
					InsertRun(source.GetValue(groupStart), groupStart, 1, groupStart);
					single = false;
				}
				if (InsertRun(source.GetValue(i), i, 1, groupStart))
				{
					result = true;
				}
			}
		}
		if (single)
		{
			CellItem2 item = slots[groupStart];
			if (groupStart > 0)
			{
				int rank = item.GetRank();
				if (rank == slots[groupStart - 1].GetRank())
				{
					item.StartRank(rank);
				}
			}
			if (item.IsRankPending() && source.IsChanged(groupStart))
			{
				item.ResetRank();
			}
		}
		return result;
	}
}
