/*
 * Groups SortedIdSet entries under integer keys, held in three parallel arrays sorted ascending by
 * key. GetOrAddEntry and the two removal methods find a key inline when there are zero or one
 * keys, and through SortedKeySearch.Find otherwise. They then search that key's bucket for an
 * entry with matching column, row and span, or for the same instance. The Render methods walk the
 * keys in ascending order and stop at the first key past the requested row. Clone deep-copies
 * every entry, and WriteTo prints the whole structure as indented text.
 */
using Aspose.Cells;
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace com.aspose.cells
{
	internal sealed class CellEntryTable : IKeyedRowList
	{
		/// <summary>
		/// Number of keys in use; slots at or beyond this index in the three arrays are spare
		/// capacity.
		/// </summary>
		private int size;

		/// <summary>
		/// Sorted ascending with no duplicates. Index i in keys, counts and entries always
		/// describes the same key. Capacity starts at 16 and doubles when full.
		/// </summary>
		private int[] keys = new int[16];

		/// <summary>
		/// counts[i] is how many leading slots of entries[i] hold entries; the remaining slots are
		/// null spare capacity.
		/// </summary>
		private int[] counts = new int[16];

		/// <summary>
		/// One bucket array per key. Each bucket is created with room for two entries and doubled
		/// when full.
		/// </summary>
		private SortedIdSet[][] entries = new SortedIdSet[16][];

		public int Count
		{
			get
			{
				return this.size;
			}
		}

		/// <summary>
		/// Returns a new IntArrayEnumerator bound to this table on every call.
		/// </summary>
		public IAttemptTracker Sheet()
		{
			return new IntArrayEnumerator(this);
		}

		public bool IsHidden
		{
			get
			{
				return false;
			}
		}

		public CellEntryTable()
		{
		}

		/// <summary>
		/// Writes a header with the key count. Then, for each key, it writes a line with the key
		/// and its entry count, followed by one line per entry, dumped with a deeper indent and the
		/// key. The StringBuilder is reused by resetting its Length.
		/// </summary>
		internal void WriteTo(TextWriter writer, string indent, Worksheet sheet)
		{
			int i;
			StringBuilder stringBuilder = new StringBuilder();
			string header = stringBuilder.Append(indent).Append(NumberFormatter.Format(this.size)).Append(StringTable.Get(-301225056))
				.ToString();
			writer.WriteLine(header);
			string childIndent = indent + StringTable.Get(-301394140);
			for (i = 0; i < this.size; i++)
			{
				int key = this.keys[i];
				int entryCount = this.counts[i];
				stringBuilder.Length = 0;
				stringBuilder.Append(indent).Append(StringTable.Get(-301394045)).Append(NumberFormatter.Format(key)).Append(StringTable.Get(-301394131)).Append(NumberFormatter.Format(entryCount)).Append(StringTable.Get(-301225060));
				writer.WriteLine(stringBuilder.ToString());
				SortedIdSet[] bucket = this.entries[i];
				for (int j = 0; j < entryCount; j++)
				{
					writer.Write(indent + StringTable.Get(-301354186));
					bucket[j].Dump(writer, childIndent, sheet, key);
				}
			}
		}

		/// <summary>
		/// The key and count arrays keep their original capacities, but only the first size values
		/// are copied. Every entry is duplicated through the SortedIdSet copy constructor, so
		/// changing the copy's entries leaves this table untouched. Bucket lengths are preserved,
		/// spare null slots included.
		/// </summary>
		internal CellEntryTable Clone()
		{
			CellEntryTable copy = new CellEntryTable();
			copy.size = this.size;
			copy.keys = new int[this.keys.Length];
			Array.Copy(this.keys, 0, copy.keys, 0, this.size);
			copy.counts = new int[this.counts.Length];
			Array.Copy(this.counts, 0, copy.counts, 0, this.size);
			copy.entries = new SortedIdSet[this.entries.Length][];
			for (int k = this.size - 1; k > -1; k--)
			{
				SortedIdSet[] source = this.entries[k];
				SortedIdSet[] target = new SortedIdSet[source.Length];
				for (int i = this.counts[k] - 1; i > -1; i--)
				{
					target[i] = new SortedIdSet(source[i]);
				}
				copy.entries[k] = target;
			}
			return copy;
		}

		public int GetValueAt(int index)
		{
			return this.keys[index];
		}

		/// <summary>
		/// Returns a right-sized copy of the keys in use, so changing the result leaves the table's
		/// ordering intact.
		/// </summary>
		public int[] Columns()
		{
			int[] result = new int[this.size];
			Array.Copy(this.keys, 0, result, 0, this.size);
			return result;
		}

		/// <summary>
		/// Returns the entry with this column, row and span under key, creating it if absent. A
		/// missing key is inserted at its sorted position. Repeated calls with the same arguments
		/// return the same instance.
		/// </summary>
		public SortedIdSet GetOrAddEntry(int key, short column, int row, short span)
		{
			SortedIdSet[] grown;
			int index = -1;
			switch (this.size)
			{
				case 0:
				{
					this.size = 1;
					this.keys[0] = key;
					this.counts[0] = 1;
					SortedIdSet first = new SortedIdSet(row, column, span);
					this.entries[0] = new SortedIdSet[] { first, null };
					return first;
				}
				case 1:
				{
					// Both comparisons pass only when keys[0] equals key, which falls through to
					// the bucket search. A smaller key moves the existing key to slot 1 and takes
					// slot 0.
					if (this.keys[0] >= key)
					{
						if (this.keys[0] <= key)
						{
							index = 0;
						}
						else
						{
							this.size = 2;
							this.keys[1] = this.keys[0];
							this.counts[1] = this.counts[0];
							this.entries[1] = this.entries[0];
							this.keys[0] = key;
							this.counts[0] = 1;
							SortedIdSet inserted = new SortedIdSet(row, column, span);
							this.entries[0] = new SortedIdSet[] { inserted, null };
							return inserted;
						}
					}
					else
					{
						this.size = 2;
						this.keys[1] = key;
						this.counts[1] = 1;
						SortedIdSet appended = new SortedIdSet(row, column, span);
						this.entries[1] = new SortedIdSet[] { appended, null };
						return appended;
					}
					break;
				}
				default:
				{
					// Find returns the key's index when the key is present. A negative result is
					// decoded further down as the insertion point.
					index = SortedKeySearch.Find(this, key, 0, this.size - 1);
					break;
				}
			}
			if (index > -1)
			{
				SortedIdSet[] bucket = this.entries[index];
				int entryCount = this.counts[index];
				if (entryCount == 1)
				{
					SortedIdSet single = bucket[0];
					if (single.Column == column && single.Row == row && single.Span == span)
					{
						return single;
					}
				}
				else
				{
					for (int j = entryCount - 1; j > -1; j--)
					{
						SortedIdSet candidate = bucket[j];
						if (candidate.Column == column && candidate.Row == row && candidate.Span == span)
						{
							return candidate;
						}
					}
				}
				// When the bucket is full, it is doubled (for example from 2 slots to 4) before
				// the new entry is appended.
				if (entryCount == bucket.Length)
				{
					grown = new SortedIdSet[entryCount << 1];
					Array.Copy(bucket, 0, grown, 0, entryCount);
					this.entries[index] = grown;
					bucket = grown;
				}
				SortedIdSet added = new SortedIdSet(row, column, span);
				bucket[entryCount] = added;
				this.counts[index]++;
				return added;
			}
			// Decodes a negative Find result into the insertion index; for example, -3 becomes
			// index 2.
			index = -index - 1;
			// When the arrays are full, doubled ones are allocated and filled around the gap in
			// one pass. For example, with 16 keys and insertion index 5, old slots 0 to 4 stay put
			// and slots 5 to 15 move to 6 to 16, leaving slot 5 free.
			if (this.size == this.keys.Length)
			{
				int[] newKeys = new int[this.size << 1];
				int[] newCounts = new int[newKeys.Length];
				SortedIdSet[][] newEntries = new SortedIdSet[newKeys.Length][];
				if (index > 0)
				{
					Array.Copy(this.keys, 0, newKeys, 0, index);
					Array.Copy(this.counts, 0, newCounts, 0, index);
					Array.Copy(this.entries, 0, newEntries, 0, index);
				}
				if (index < this.size)
				{
					Array.Copy(this.keys, index, newKeys, index + 1, this.size - index);
					Array.Copy(this.counts, index, newCounts, index + 1, this.size - index);
					Array.Copy(this.entries, index, newEntries, index + 1, this.size - index);
				}
				this.keys = newKeys;
				this.counts = newCounts;
				this.entries = newEntries;
			}
			else if (index < this.size)
			{
				// With spare room, the tail shifts right by one to open the slot. Inserting at the
				// end needs no shift.
				Array.Copy(this.keys, index, this.keys, index + 1, this.size - index);
				Array.Copy(this.counts, index, this.counts, index + 1, this.size - index);
				Array.Copy(this.entries, index, this.entries, index + 1, this.size - index);
			}
			this.size++;
			this.keys[index] = key;
			this.counts[index] = 1;
			// A new key's bucket starts with two slots, one of them used.
			grown = new SortedIdSet[] { new SortedIdSet(row, column, span), null };
			this.entries[index] = grown;
			return this.entries[index][0];
		}

		/// <summary>
		/// Finds the entry matching column, row and span under key and asks it to remove id.
		/// Nothing changes if the key or entry is absent. When the entry's Remove returns true, the
		/// entry itself is dropped. If it was the key's only entry, the whole key goes; otherwise
		/// the bucket closes the gap.
		/// </summary>
		public void RemoveEntry(int key, short column, int row, short span, long id)
		{
			int index = -1;
			switch (this.size)
			{
				case 0:
				{
					return;
				}
				case 1:
				{
					if (this.keys[0] != key)
					{
						return;
					}
					else
					{
						index = 0;
						break;
					}
				}
				default:
				{
					index = SortedKeySearch.Find(this, key, 0, this.size - 1);
					break;
				}
			}
			if (index < 0)
			{
				return;
			}
			SortedIdSet[] bucket = this.entries[index];
			int entryCount = this.counts[index];
			if (entryCount == 1)
			{
				SortedIdSet single = bucket[0];
				if (single.Column == column && single.Row == row && single.Span == span)
				{
					if (single.Remove(id))
					{
						// Removing the whole key shifts later keys, counts and buckets left by
						// one. The freed bucket slot is cleared so the table keeps no reference to
						// it.
						this.size--;
						Array.Copy(this.keys, index + 1, this.keys, index, this.size - index);
						Array.Copy(this.counts, index + 1, this.counts, index, this.size - index);
						Array.Copy(this.entries, index + 1, this.entries, index, this.size - index);
						this.entries[this.size] = null;
					}
					return;
				}
			}
			else
			{
				for (int j = entryCount - 1; j > -1; j--)
				{
					SortedIdSet candidate = bucket[j];
					if (candidate.Column == column && candidate.Row == row && candidate.Span == span)
					{
						if (candidate.Remove(id))
						{
							entryCount--;
							this.counts[index]--;
							// Closes the gap at j and clears the vacated last slot.
							Array.Copy(bucket, j + 1, bucket, j, entryCount - j);
							bucket[entryCount] = null;
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// Works like RemoveEntry, but matches the entry by reference and drops it without
		/// consulting any id.
		/// </summary>
		public void RemoveEntryInstance(int key, SortedIdSet entry)
		{
			int index = -1;
			switch (this.size)
			{
				case 0:
				{
					return;
				}
				case 1:
				{
					if (this.keys[0] != key)
					{
						return;
					}
					else
					{
						index = 0;
						break;
					}
				}
				default:
				{
					index = SortedKeySearch.Find(this, key, 0, this.size - 1);
					break;
				}
			}
			if (index < 0)
			{
				return;
			}
			SortedIdSet[] bucket = this.entries[index];
			int entryCount = this.counts[index];
			if (entryCount == 1)
			{
				if (bucket[0] == entry)
				{
					this.size--;
					Array.Copy(this.keys, index + 1, this.keys, index, this.size - index);
					Array.Copy(this.counts, index + 1, this.counts, index, this.size - index);
					Array.Copy(this.entries, index + 1, this.entries, index, this.size - index);
					this.entries[this.size] = null;
				}
				return;
			}
			for (int i = entryCount - 1; i > -1; i--)
			{
				if (bucket[i] == entry)
				{
					entryCount--;
					this.counts[index]--;
					Array.Copy(bucket, i + 1, bucket, i, entryCount - i);
					bucket[entryCount] = null;
					return;
				}
			}
		}

		/// <summary>
		/// Visits entries covering one cell, that is, those with key &lt;= row &lt;= entry.Row and
		/// entry.Column &lt;= column &lt;= entry.Span, all bounds inclusive. Each such entry gets
		/// ForEachPresent with ids and flags. With keys 2, 5 and 9 and row 6, keys 2 and 5 are
		/// checked and key 9 ends the scan.
		/// </summary>
		public void RenderRows(int row, short column, SortedLongList ids, BitFlagSet flags)
		{
			if (this.size < 1)
			{
				return;
			}
			for (int j = 0; j < this.size; j++)
			{
				if (this.keys[j] > row)
				{
					return;
				}
				int entryCount = this.counts[j];
				if (entryCount >= 1)
				{
					SortedIdSet[] bucket = this.entries[j];
					for (int k = 0; k < entryCount; k++)
					{
						SortedIdSet entry = bucket[k];
						if (entry.Row >= row && entry.Column <= column && entry.Span >= column)
						{
							entry.ForEachPresent(ids, flags);
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses the same selection as RenderRows, but calls ResetMarked with the sheet collection
		/// on each match.
		/// </summary>
		public void RenderRowsForSheets(int row, short column, WorksheetCollection sheets, BitFlagSet flags)
		{
			if (this.size < 1)
			{
				return;
			}
			for (int j = 0; j < this.size; j++)
			{
				if (this.keys[j] > row)
				{
					return;
				}
				int entryCount = this.counts[j];
				if (entryCount >= 1)
				{
					SortedIdSet[] bucket = this.entries[j];
					for (int k = 0; k < entryCount; k++)
					{
						SortedIdSet entry = bucket[k];
						if (entry.Row >= row && entry.Column <= column && entry.Span >= column)
						{
							entry.ResetMarked(sheets, flags);
						}
					}
				}
			}
		}

		/// <summary>
		/// An entry qualifies when its key..Row range overlaps StartRow..EndRow and its
		/// Column..Span range overlaps StartColumn..EndColumn. The first key above EndRow ends the
		/// scan.
		/// </summary>
		public void RenderArea(CellArea area, SortedLongList ids, BitFlagSet flags)
		{
			if (this.size < 1)
			{
				return;
			}
			for (int i = 0; i < this.size; i++)
			{
				if (this.keys[i] > area.EndRow)
				{
					return;
				}
				int entryCount = this.counts[i];
				if (entryCount >= 1)
				{
					SortedIdSet[] bucket = this.entries[i];
					for (int j = 0; j < entryCount; j++)
					{
						SortedIdSet entry = bucket[j];
						if (entry.Row >= area.StartRow && entry.Column <= area.EndColumn && entry.Span >= area.StartColumn)
						{
							entry.ForEachPresent(ids, flags);
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses the same overlap test as RenderArea, calling ResetMarked with the sheet collection
		/// on each match.
		/// </summary>
		public void RenderAreaForSheets(CellArea area, WorksheetCollection sheets, BitFlagSet flags)
		{
			if (this.size < 1)
			{
				return;
			}
			for (int i = 0; i < this.size; i++)
			{
				if (this.keys[i] > area.EndRow)
				{
					return;
				}
				int entryCount = this.counts[i];
				if (entryCount >= 1)
				{
					SortedIdSet[] bucket = this.entries[i];
					for (int j = 0; j < entryCount; j++)
					{
						SortedIdSet entry = bucket[j];
						if (entry.Row >= area.StartRow && entry.Column <= area.EndColumn && entry.Span >= area.StartColumn)
						{
							entry.ResetMarked(sheets, flags);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the given list unchanged.
		/// </summary>
		public ArrayList Passthrough(ArrayList list)
		{
			return list;
		}
	}
}
