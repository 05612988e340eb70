/// <summary>
/// Abstract node of indexed CellRecord4 values whose storage, keys, levels, links, flags and counts
/// are left to subclasses. The concrete methods copy records between nodes. SearchAndInsert turns a
/// key range of a source node into an index range, and Gather reads those records and passes them
/// to AppendValue or ReadValues. Attach does the same for a whole source, and Locate inserts a
/// record by key or overwrites the existing entry.
/// </summary>
internal abstract class TreeNode : RangeIndexSearcher
{
	public abstract bool IsAtEnd();

	public abstract bool IsValid();

	public abstract bool IsFull();

	public abstract int GetCount();

	public abstract void SetCount(int count);

	public abstract int AppendValue(int position, CellRecord4 record);

	public abstract int ReadValues(int position, CellRecord4[] records, int offset, int length);

	public abstract BorderStyles ResolveKey(BorderStyles key, int index);

	public abstract void SetKey(BorderStyles key, int index);

	public abstract int IndexOf(int value);

	public abstract void SetLink(int index, int link);

	public abstract ValueKind5 GetColumn(int index);

	public abstract object GetItem(int index);

	public abstract void SetValue(int index, CellRecord4 record);

	public abstract int GetLevel(int index);

	public abstract void SetLevel(int index, int level);

	public abstract CellRecord4 ExchangeValue(int index, CellRecord4 record);

	public abstract CellRecord4 ReadValueAt(int index, CellRecord4 buffer, int options);

	public abstract void WriteValueAt(int index, CellRecord4 record, int mode);

	public abstract int GetDepth();

	public abstract int GetSize2();

	public abstract void Truncate(int count);

	public abstract byte GetFlags();

	public abstract void SetFlags(byte flags);

	public abstract byte GetMark();

	public abstract void SetMark(byte mark);

	public abstract int GetHeight();

	public abstract void Reserve(int capacity);

	public abstract bool Matches(int value, int start, int end);

	public abstract object GetState();

	public virtual bool HasChildren()
	{
		return false;
	}

	public virtual void SetReadOnly(bool value)
	{
	}

	public virtual int Gather(int position, TreeNode source, int start, int count, int mode)
	{
		// Zero records adds nothing and returns position unchanged.
		if (count == 0)
		{
			return position;
		}
		CellRecord4 record = new CellRecord4();
		CellRecord4 result;
		if (count == 1)
		{
			if (start < 0)
			{
				start = source.FindBoundary(-1, false);
			}
			// ReadValueAt may fill the given buffer or return another object; mode 0 copies such
			// an object into the buffer so the stored record is not shared with the source.
			result = source.ReadValueAt(start, record, 7);
			if (mode == 0 && (object)result != (object)record)
			{
				record.CopyFrom(result);
				result = record;
			}
			return AppendValue(position, result);
		}
		CellRecord4[] records = new CellRecord4[count];
		IPositionCursor cursor = source.FindSegment(start, -1, false);
		for (int index = 0; index < records.Length; index++)
		{
			// Each slot reads at the cursor's current position.
			result = source.ReadValueAt(cursor.Position(), record, 7);
			// A filled buffer is kept in the array, so a fresh buffer is needed before the next
			// read would overwrite it.
			if ((object)result == (object)record)
			{
				records[index] = result;
				record = new CellRecord4();
			}
			else if (mode == 0)
			{
				record.CopyFrom(result);
				records[index] = record;
				record = new CellRecord4();
			}
			else
			{
				// Nonzero modes store the source's own object.
				records[index] = result;
			}
		}
		return ReadValues(position, records, 0, records.Length);
	}

	public int SearchAndInsert(int position, TreeNode source, int from, int to, int mode)
	{
		// A negative result encodes an insertion point as -i-1, e.g. -3 means index 2.
		int start = source.LocateIndex(from);
		int end;
		if (start < 0)
		{
			// An absent key with from equal to to is an empty range, so nothing is inserted and -1
			// is returned.
			if (from == to)
			{
				return -1;
			}
			start = -start - 1;
			end = source.FindPositionWithin(to, start, -1);
			if (end < 0)
			{
				end = -end - 1;
				// The end insertion point equals start, so no record falls in the range.
				if (end == start)
				{
					return -1;
				}
				end = source.FindBoundary(end, true);
			}
		}
		else
		{
			if (from == to)
			{
				end = start;
			}
			else
			{
				end = source.FindPositionWithin(to, start, -1);
				if (end < 0)
				{
					end = source.FindBoundary(-end - 1, true);
				}
			}
		}
		// A one-index range reads and copies the record the same way as Gather's single-record
		// path.
		if (start == end)
		{
			CellRecord4 record = new CellRecord4();
			CellRecord4 result = source.ReadValueAt(start, record, 7);
			if (mode == 0 && (object)result != (object)record)
			{
				record.CopyFrom(result);
				result = record;
			}
			return AppendValue(position, result);
		}
		from = Gather(position, source, start, source.GetOffsetInRange(start, end), mode);
		if (mode >= 3)
		{
			source.GetCountInRange(start, end);
		}
		return from;
	}

	public virtual int Attach(TreeNode source, int mode)
	{
		InsertAt(-1);
		return Gather(-1, source, -1, source.GetSize(), mode);
	}

	public int Locate(CellRecord4 record, int mode)
	{
		// Keys are searched as int, and a miss such as -1 inserts at index 0.
		int index = LocateIndex((int)record.Key);
		if (index < 0)
		{
			return AppendValue(-index - 1, record);
		}
		// Mode 0 leaves an existing entry untouched and only returns its index.
		if (mode != 0)
		{
			WriteValueAt(index, record, mode);
		}
		return index;
	}
}
