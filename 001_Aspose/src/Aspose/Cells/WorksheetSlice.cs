/*
 * A one-dimensional view over store indices startIndex..endIndex of a sparse TreeNode store. It is
 * laid out as one row, or as one column with flag 0x200, and read back to front with flag 0x400.
 * The constructor finds the first and last occupied entries once, keeping their indices and a
 * cursor between them. Lookups map a view index to a store index and answer NullRef outside that
 * stored span. Clones share the store and span but rebuild their cursor. Slicing methods return
 * this, a narrower slice, a single value, or a NullRef-filled array.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class WorksheetSlice : CellRangeBase
	{
		private readonly int startIndex;
		private readonly int endIndex;
		/// <summary>
		/// Indices of the first and last occupied entries in the range: equal when only one exists,
		/// both -1 when none. Most methods branch on these three cases.
		/// </summary>
		private readonly int firstStored;
		private readonly int lastStored;
		private readonly TreeNode node;
		/// <summary>
		/// Walks positions between the two stored entries; it is null unless firstStored &lt;
		/// lastStored.
		/// </summary>
		private readonly IPositionCursor cursor;
		private readonly CellRecord4 buffer = new CellRecord4();
		/// <summary>
		/// Store position used as a search hint by lookups, and as a done flag when only one entry
		/// exists.
		/// </summary>
		private int position = -1;

		public WorksheetSlice(EvalContext3 context, Worksheet sheet, TreeNode store, int start, int end) : this(context, sheet, store, start, end, false, false)
		{
		}

		public WorksheetSlice(EvalContext3 context, Worksheet sheet, TreeNode store, int start, int end, bool vertical, bool reversed) : base(context, sheet)
		{
			node = store;
			startIndex = start;
			endIndex = end;
			if (vertical)
			{
				// 0x200 marks a vertical layout and 0x400 reversed order; 0x100 is the flag read
				// by IsMarked.
				layoutFlags |= 0x200;
			}
			if (reversed)
			{
				layoutFlags |= 0x400;
			}
			int first = -1;
			int last = -1;
			IPositionCursor rangeCursor = null;
			int[] bounds = new int[2]
			{
				-1,
				-1
			};
			// TryFindRange gives store positions bounding the range. Positions where GetColumn
			// returns 0 are skipped when locating the real first and last entries.
			if (store.TryFindRange(startIndex, endIndex, bounds))
			{
				position = bounds[0];
				if (node.GetColumn(position) != 0)
				{
					currentRecord = node.ReadValueAt(position, buffer, 7);
					first = currentRecord.Index;
				}
				else
				{
					// The first bound is a skipped position, so a forward segment is walked until
					// a position with a nonzero column appears. If the segment ends with a
					// negative position, first stays -1.
					IPositionCursor scan = node.CreateSegment(startIndex, position, endIndex, bounds[1], false);
					scan.Position();
					while (true)
					{
						position = scan.Position();
						if (position < 0)
						{
							break;
						}
						if (node.GetColumn(position) == 0)
						{
							continue;
						}
						currentRecord = node.ReadValueAt(position, buffer, 7);
						first = currentRecord.Index;
						bounds[0] = position;
						break;
					}
				}
				if (first > -1)
				{
					// When the last bound is not past the first found position, only one entry
					// exists: last equals first and no cursor is built.
					if (bounds[1] > position)
					{
						if (node.GetColumn(bounds[1]) != 0)
						{
							last = node.FindPosition(bounds[1]);
						}
						else
						{
							// Walks a reversed segment from the last bound to the nearest position
							// with a nonzero column, then restores position to the first entry.
							IPositionCursor tail = node.CreateSegment(first, position, endIndex, bounds[1], true);
							tail.Position();
							do
							{
								position = tail.Position();
							}
							while (node.GetColumn(position) == 0);
							last = node.FindPosition(position);
							bounds[1] = position;
							position = bounds[0];
						}
						// A cursor is built only when the two indices differ; equal indices use
						// the single-entry handling.
						if (first < last)
						{
							rangeCursor = node.CreateSegment(first, bounds[0], last, bounds[1], reversed);
						}
					}
					else
					{
						last = first;
						rangeCursor = null;
					}
				}
			}
			cursor = rangeCursor;
			firstStored = first;
			lastStored = last;
		}

		/// <summary>
		/// Copies share the store and stored span but get their own cursor from LocateSegment and a
		/// fresh position of -1. The base call receives the flags with 0x100 added.
		/// </summary>
		private WorksheetSlice(WorksheetSlice source, int flags) : base(source, flags | 0x100)
		{
			node = source.node;
			startIndex = source.startIndex;
			endIndex = source.endIndex;
			firstStored = source.firstStored;
			lastStored = source.lastStored;
			if (lastStored > -1)
			{
				cursor = node.LocateSegment(firstStored, lastStored, (layoutFlags & 0x400) != 0);
			}
			else
			{
				cursor = null;
			}
		}

		public override Cursor2 CloneView()
		{
			return new WorksheetSlice(this, layoutFlags);
		}

		/// <summary>
		/// The evaluation context is not used, so this behaves like CloneView.
		/// </summary>
		public override Cursor2 CloneWithContext(EvalContext3 evalContext)
		{
			return new WorksheetSlice(this, layoutFlags);
		}

		/// <summary>
		/// Toggling 0x200 swaps row and column layout without changing the stored span.
		/// </summary>
		public override Cursor2 CloneTransposed()
		{
			return new WorksheetSlice(this, layoutFlags ^ 0x200);
		}

		public override Cursor2 CloneReversed()
		{
			return new WorksheetSlice(this, layoutFlags ^ 0x400);
		}

		public override bool IsMarked()
		{
			return (layoutFlags & 0x100) != 0;
		}

		public override void IsMarked(bool value)
		{
			SetFlag(256, value);
		}

		public override int Height()
		{
			if ((layoutFlags & 0x200) == 0)
			{
				return 1;
			}
			// Range 3..7 gives 5 cells: the height when vertical, the width when horizontal.
			return endIndex - startIndex + 1;
		}

		public override int Width()
		{
			if ((layoutFlags & 0x200) == 0)
			{
				return endIndex - startIndex + 1;
			}
			return 1;
		}

		public override int Length()
		{
			return endIndex - startIndex + 1;
		}

		public override bool IsEmpty()
		{
			// Reports false even with no stored entry; that case shows as lastStored -1.
			return false;
		}

		public override bool IsHorizontal()
		{
			return (layoutFlags & 0x200) == 0;
		}

		public override bool IsVertical()
		{
			return (layoutFlags & 0x200) != 0;
		}

		/// <summary>
		/// Forward order adds startIndex to the coordinate along the slice, and reversed order
		/// counts down from endIndex; range 10..14 reversed maps view index 1 to 13. Returns null
		/// outside the stored span, currentRecord for a single entry, and otherwise searches from
		/// the previous position.
		/// </summary>
		public override CellRecord4 FindEntry(int row, int column)
		{
			int index = (((layoutFlags & 0x200) == 0) ? column : row);
			if ((layoutFlags & 0x400) != 0)
			{
				index = endIndex - index;
			}
			else
			{
				index += startIndex;
			}
			if (index < firstStored || index > lastStored)
			{
				return null;
			}
			if (firstStored == lastStored)
			{
				return currentRecord;
			}
			position = node.FindPositionInRange(index, position);
			if (position < 0)
			{
				// A negative result encodes the insertion point as -(p+1), kept as the next hint
				// (-4 gives 3); the missing entry yields null.
				position = -position - 1;
				return null;
			}
			return node.ReadValueAt(position, buffer, readMode);
		}

		public override FormulaValue2 GetCellAt(int row, int column)
		{
			return GetCellAt(((layoutFlags & 0x200) == 0) ? column : row);
		}

		/// <summary>
		/// Uses the same mapping as FindEntry but answers NullRef for gaps. A single entry's value
		/// is built once and cached in currentValue.
		/// </summary>
		public override FormulaValue2 GetCellAt(int index)
		{
			if ((layoutFlags & 0x400) != 0)
			{
				index = endIndex - index;
			}
			else
			{
				index += startIndex;
			}
			if (index < firstStored || index > lastStored)
			{
				return NullTypeMarker.NullRef;
			}
			if (firstStored == lastStored)
			{
				if (currentValue == null)
				{
					currentValue = ReadCurrentValue();
				}
				return currentValue;
			}
			position = node.FindPositionInRange(index, position);
			if (position < 0)
			{
				position = -position - 1;
				return NullTypeMarker.NullRef;
			}
			return CreateValue(node.ReadValueAt(position, buffer, 4));
		}

		/// <summary>
		/// With a cursor, the cursor restarts. With one entry, position -1 lets MoveNext report it
		/// again. With none, nothing changes.
		/// </summary>
		public override void Rewind()
		{
			if (lastStored > firstStored)
			{
				cursor.Rewind();
			}
			else if (firstStored > -1)
			{
				position = -1;
			}
		}

		public override bool SeekTo(int row, int column)
		{
			return SeekTo(((layoutFlags & 0x200) == 0) ? column : row);
		}

		/// <summary>
		/// Any index at or before the first stored entry lands on it: with a cursor it rewinds and
		/// rereads the first record, and with one entry it changes nothing. Indices past lastStored
		/// fail. Others move the cursor to the mapped index and let MoveNext find the next position
		/// whose column is not 0.
		/// </summary>
		public override bool SeekTo(int index)
		{
			if (firstStored < 0)
			{
				return false;
			}
			if ((layoutFlags & 0x400) != 0)
			{
				index = endIndex - index;
			}
			else
			{
				index += startIndex;
			}
			if (index <= firstStored)
			{
				if (firstStored < lastStored)
				{
					cursor.Rewind();
					currentRecord = node.ReadValueAt(cursor.Position(), buffer, readMode);
					currentValue = null;
				}
				return true;
			}
			if (index > lastStored)
			{
				return false;
			}
			cursor.SetPosition(index);
			return MoveNext();
		}

		/// <summary>
		/// A single entry is reported once, using position as the flag. Otherwise the cursor's next
		/// position is read, skipping positions whose column is 0, and a negative position ends
		/// iteration. currentValue is cleared so the value is rebuilt for the new record.
		/// </summary>
		public override bool MoveNext()
		{
			if (firstStored < 0)
			{
				return false;
			}
			if (firstStored == lastStored)
			{
				if (position > -1)
				{
					return false;
				}
				position = 0;
				return true;
			}
			int next = cursor.Position();
			if (next < 0)
			{
				return false;
			}
			if (node.GetColumn(next) != 0)
			{
				currentRecord = node.ReadValueAt(next, buffer, readMode);
				currentValue = null;
				return true;
			}
			do
			{
				next = cursor.Position();
				if (next < 0)
				{
					return false;
				}
			}
			while (node.GetColumn(next) == 0);
			currentRecord = node.ReadValueAt(next, buffer, readMode);
			currentValue = null;
			return true;
		}

		/// <summary>
		/// Offsets of the current record along the slice in view coordinates; range 10..14 with
		/// record index 11 gives 1 forward and 3 reversed. The row offset is 0 for horizontal
		/// slices, and the column offset is 0 for vertical ones.
		/// </summary>
		public override int RelativeRowOffset()
		{
			if ((layoutFlags & 0x200) == 0)
			{
				return 0;
			}
			if ((layoutFlags & 0x400) == 0)
			{
				return currentRecord.Index - startIndex;
			}
			return endIndex - currentRecord.Index;
		}

		public override int RelativeColumnOffset()
		{
			if ((layoutFlags & 0x200) == 0)
			{
				if ((layoutFlags & 0x400) == 0)
				{
					return currentRecord.Index - startIndex;
				}
				return endIndex - currentRecord.Index;
			}
			return 0;
		}

		public override int CurrentIndex()
		{
			if ((layoutFlags & 0x400) == 0)
			{
				return currentRecord.Index - startIndex;
			}
			return endIndex - currentRecord.Index;
		}

		/// <summary>
		/// A horizontal slice is a single row, so it returns itself whatever row is asked; a
		/// vertical slice yields the value at that row. Without stored entries, a NullRef reference
		/// or a 1-by-length NullRef array is returned instead.
		/// </summary>
		public override Cursor2 SplitRows(int row)
		{
			if (lastStored < 0)
			{
				if ((layoutFlags & 0x200) != 0)
				{
					return new ArrayReference((FormulaValue2)NullTypeMarker.NullRef, Layout(), Order(), false);
				}
				return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, Layout(), Order(), 1, endIndex - startIndex + 1);
			}
			if ((layoutFlags & 0x200) != 0)
			{
				return CreateValue(FindEntry(row, 0), Layout(), Order());
			}
			return this;
		}

		/// <summary>
		/// Cuts count columns starting at view column start. A vertical slice yields the value at
		/// row, and the full width returns this. Otherwise the cut becomes a new slice over the
		/// mapped store indices, or a NullRef array when it misses the stored span.
		/// </summary>
		public override Cursor2 SliceRange(int row, int start, int count, ValueKind6 kind, ValueKind4 order)
		{
			if (lastStored < 0)
			{
				if ((layoutFlags & 0x200) != 0)
				{
					return new ArrayReference((FormulaValue2)NullTypeMarker.NullRef, kind, order, false);
				}
				return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, kind, order, 1, count);
			}
			if ((layoutFlags & 0x200) != 0)
			{
				return CreateValue(FindEntry(row, 0), kind, order);
			}
			if (start == 0 && count == endIndex - startIndex + 1)
			{
				return this;
			}
			if ((layoutFlags & 0x400) != 0)
			{
				// Range 10..19 with start 2 and count 3 maps start to 17 and covers 15..17 in
				// reverse; that misses when 17 < firstStored or 15 > lastStored.
				start = endIndex - start;
				if (start < firstStored || start - count >= lastStored)
				{
					return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, kind, order, 1, count);
				}
				WorksheetSlice reversedSlice = new WorksheetSlice(context, sheet, node, start - count + 1, start, vertical: false, reversed: true);
				reversedSlice.SetLayout(kind, order);
				return reversedSlice;
			}
			// Range 10..19 with start 2 and count 3 covers 12..14; that misses when 12 >
			// lastStored or 14 < firstStored.
			start += startIndex;
			if (start > lastStored || start + count <= firstStored)
			{
				return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, kind, order, 1, count);
			}
			WorksheetSlice forwardSlice = new WorksheetSlice(context, sheet, node, start, start + count - 1, vertical: false, reversed: false);
			forwardSlice.SetLayout(kind, order);
			return forwardSlice;
		}

		/// <summary>
		/// Mirrors SplitRows: a vertical slice is a single column and returns itself, while a
		/// horizontal one yields the value at column.
		/// </summary>
		public override Cursor2 SplitColumns(int column)
		{
			if (lastStored < 0)
			{
				if ((layoutFlags & 0x200) != 0)
				{
					return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, Layout(), Order(), endIndex - startIndex + 1, 1);
				}
				return new ArrayReference((FormulaValue2)NullTypeMarker.NullRef, Layout(), Order(), false);
			}
			if ((layoutFlags & 0x200) != 0)
			{
				return this;
			}
			return CreateValue(FindEntry(0, column), Layout(), Order());
		}

		/// <summary>
		/// Mirrors SliceRange for vertical slices, taking count rows from start. The full height
		/// returns this only if the layout already matches kind and order, and otherwise a copy set
		/// to that layout.
		/// </summary>
		public override Cursor2 ApplyRange(int column, int start, int count, ValueKind6 kind, ValueKind4 order)
		{
			if (lastStored < 0)
			{
				if ((layoutFlags & 0x200) != 0)
				{
					return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, kind, order, count, 1);
				}
				return new ArrayReference((FormulaValue2)NullTypeMarker.NullRef, kind, order, false);
			}
			if ((layoutFlags & 0x200) != 0)
			{
				if (start == 0 && count == endIndex - startIndex + 1)
				{
					if (HasLayout(kind, order))
					{
						return this;
					}
					WorksheetSlice copy = new WorksheetSlice(this, layoutFlags);
					copy.SetLayout(kind, order);
					return copy;
				}
				if ((layoutFlags & 0x400) != 0)
				{
					start = endIndex - start;
					if (start < firstStored || start - count >= lastStored)
					{
						return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, kind, order, count, 1);
					}
					WorksheetSlice reversedSlice = new WorksheetSlice(context, sheet, node, start - count + 1, start, vertical: true, reversed: true);
					reversedSlice.SetLayout(kind, order);
					return reversedSlice;
				}
				start += startIndex;
				if (start > lastStored || start + count <= firstStored)
				{
					return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, kind, order, count, 1);
				}
				WorksheetSlice forwardSlice = new WorksheetSlice(context, sheet, node, start, start + count - 1, vertical: true, reversed: false);
				forwardSlice.SetLayout(kind, order);
				return forwardSlice;
			}
			return CreateValue(FindEntry(0, column), kind, order);
		}

		/// <summary>
		/// Copies the stored entries into an array spanning firstStored..lastStored, leaving gaps
		/// as NullRef. It wraps that array in a MatchCursor with this layout and a flag for any
		/// error-typed record.
		/// </summary>
		public override Cursor2 Materialize(EvalContext3 evalContext)
		{
			if (lastStored < 0)
			{
				return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, Layout(), Order(), 1, Width());
			}
			FormulaValue2[] values;
			CellRecord4 record;
			bool hasErrors = false;
			if (lastStored == firstStored)
			{
				if (currentValue == null)
				{
					currentValue = ReadCurrentValue();
				}
				values = new FormulaValue2[1] { currentValue };
			}
			else
			{
				values = new FormulaValue2[lastStored - firstStored + 1];
				ArrayUtil.FillObjects(values, 0, values.Length, NullTypeMarker.NullRef);
				cursor.Rewind();
				while (true)
				{
					int next = cursor.Position();
					if (next < 0)
					{
						break;
					}
					if (node.GetColumn(next) != 0)
					{
						record = node.ReadValueAt(next, buffer, 5);
						if (!hasErrors && record.Type == ValueKind5.Error)
						{
							hasErrors = true;
						}
						// Forward order uses slot record.Index - firstStored, and reversed order
						// uses lastStored - record.Index. For span 4..7, index 5 goes to slot 1
						// forward and slot 2 reversed.
						values[(layoutFlags & 0x400) != 0 ? (lastStored - record.Index) : (record.Index - firstStored)] = CreateValue(record);
					}
				}
				// The walk used the shared cursor, so it is set one index past the current record
				// in iteration order; a running MoveNext loop then continues from there.
				if (currentRecord != null)
				{
					cursor.SetPosition(((layoutFlags & 0x400) != 0) ? (currentRecord.Index - 1) : (currentRecord.Index + 1));
				}
			}
			// The offset argument is startIndex - firstStored forward and lastStored - endIndex
			// reversed; range 2..9 with the first entry at 5 gives -3.
			return new MatchCursor(Layout(), Order(), ValueConverter2.BuildArrayFromRange(values, 0, values.Length, NullTypeMarker.NullRef), (layoutFlags & 0x200) != 0, ((layoutFlags & 0x400) != 0) ? (lastStored - endIndex) : (startIndex - firstStored), Width(), NullTypeMarker.NullRef, -1, false, hasErrors);
		}

		public override bool IsReadable()
		{
			return true;
		}

		/// <summary>
		/// Gives the stored span in view coordinates for vertical slices and 0 for horizontal ones,
		/// or -1 when nothing is stored. Range 10..19 with span 12..15 gives 2 and 5 forward, and 4
		/// and 7 reversed.
		/// </summary>
		public override int FirstOffset()
		{
			if (lastStored < 0)
			{
				return -1;
			}
			if ((layoutFlags & 0x200) != 0)
			{
				if ((layoutFlags & 0x400) == 0)
				{
					return firstStored - startIndex;
				}
				return endIndex - lastStored;
			}
			return 0;
		}

		public override int LastOffset()
		{
			if (lastStored < 0)
			{
				return -1;
			}
			if ((layoutFlags & 0x200) != 0)
			{
				if ((layoutFlags & 0x400) == 0)
				{
					return lastStored - startIndex;
				}
				return endIndex - firstStored;
			}
			return 0;
		}

		/// <summary>
		/// The horizontal counterpart of FirstOffset and LastOffset: the span is given only for
		/// horizontal slices, and vertical ones give 0.
		/// </summary>
		public override int LowerBound()
		{
			if (lastStored < 0)
			{
				return -1;
			}
			if ((layoutFlags & 0x200) != 0)
			{
				return 0;
			}
			if ((layoutFlags & 0x400) == 0)
			{
				return firstStored - startIndex;
			}
			return endIndex - lastStored;
		}

		public override int UpperBound()
		{
			if (lastStored < 0)
			{
				return -1;
			}
			if ((layoutFlags & 0x200) != 0)
			{
				return 0;
			}
			if ((layoutFlags & 0x400) == 0)
			{
				return lastStored - startIndex;
			}
			return endIndex - firstStored;
		}

		/// <summary>
		/// Gives the stored span in either layout, with the same numbers as the two pairs above.
		/// </summary>
		public override int MinOffset()
		{
			if (lastStored < 0)
			{
				return -1;
			}
			if ((layoutFlags & 0x400) == 0)
			{
				return firstStored - startIndex;
			}
			return endIndex - lastStored;
		}

		public override int MaxOffset()
		{
			if (lastStored < 0)
			{
				return -1;
			}
			if ((layoutFlags & 0x400) == 0)
			{
				return lastStored - startIndex;
			}
			return endIndex - firstStored;
		}
	}
}
