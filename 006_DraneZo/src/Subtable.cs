/// <summary>
/// Base for subtables tied to a coverage table and an index. Start and end come from the coverage
/// table, equality and hashing depend only on that table and the runtime type, and ToString
/// combines the table, the index shown as a format, and the cursor offset. The nested range
/// enumerator yields consecutive integers up to an end. The nested format subtable reads a format
/// code at an offset and picks the matching factory, returning null for formats it does not handle.
/// </summary>
internal abstract class Subtable : TreeNodeBase, IProvider2<int>
{
	protected int index;

	protected CoverageTable table;

	public abstract IIterator<int> CreateEnumerator();

	public abstract int ComputeLength();

	public abstract int Lookup(int code);

	protected Subtable(ElementCursor cursor, int index, CoverageTable table)
		: base(cursor)
	{
		this.index = index;
		this.table = table;
	}

	public int GetIndex()
	{
		return index;
	}

	public CoverageTable GetTable()
	{
		return table;
	}

	public int GetStart()
	{
		return GetTable().GetStart();
	}

	public int GetEnd()
	{
		return GetTable().GetEnd();
	}

	public override string ToString()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable5.Lookup(-844766192));
		builder.Append(GetTable());
		builder.Append(StringTable5.Lookup(-844758424));
		builder.Append((SubtableFormat)GetIndex());
		builder.Append(StringTable5.Lookup(-844766173));
		builder.Append(string.Format(StringTable5.Lookup(-844775943), Cursor.GetOffset()));
		return builder.ToString();
	}

	public bool IsSameTable(Subtable other)
	{
		if (object.ReferenceEquals(null, other))
		{
			return false;
		}
		if (object.ReferenceEquals(this, other))
		{
			return true;
		}
		// Ignores the index and runtime type, so two subtables over equal coverage tables match
		// here.
		return object.Equals(other.table, table);
	}

	public override bool Equals(object obj)
	{
		if (object.ReferenceEquals(null, obj))
		{
			return false;
		}
		if (object.ReferenceEquals(this, obj))
		{
			return true;
		}
		// Equals adds a runtime type check, so subtables of different subclasses are never equal
		// even over the same table.
		if (obj.GetType() != GetType())
		{
			return false;
		}
		return IsSameTable((Subtable)obj);
	}

	public override int GetHashCode()
	{
		// The hash comes from the table alone, consistent with Equals; a null table hashes to 0.
		if (table != null)
		{
			return table.GetHashCode();
		}
		return 0;
	}

	public static bool operator ==(Subtable left, Subtable right)
	{
		// object.Equals handles nulls before calling the overridden Equals, so two nulls are equal
		// and null against a subtable is not.
		return object.Equals(left, right);
	}

	public static bool operator !=(Subtable left, Subtable right)
	{
		return !object.Equals(left, right);
	}

	protected sealed class RangeEnumerator : IIterator<int>
	{
		private int position;

		private int end;

		public RangeEnumerator(int start, int end)
		{
			position = start;
			this.end = end;
		}

		public bool IsEmpty()
		{
			if (position < end)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the next value and advances, throwing once position reaches end; start 3 and end
		/// 6 yield 3, 4, 5.
		/// </summary>
		public int Current()
		{
			if (!IsEmpty())
			{
				throw new System.InvalidOperationException(StringTable5.Lookup(-844766141));
			}
			int result = position;
			position++;
			return result;
		}

		public void Reset()
		{
			// Reset always throws, so iterating again needs a new enumerator.
			throw new System.NotSupportedException(StringTable5.Lookup(-844766098));
		}
	}

	internal abstract class FormatSubtable : TreeNodeBase.ScopedNode
	{
		private SubtableFormat format;

		private CoverageTable coverageTable;

		/// <summary>
		/// Set only through SetLength; it stays 0 until then.
		/// </summary>
		private int length;

		protected FormatSubtable(ElementCursor cursor, SubtableFormat format, CoverageTable coverageTable)
			: base(cursor)
		{
			this.format = format;
			this.coverageTable = coverageTable;
		}

		protected FormatSubtable(ByteBuffer buffer, SubtableFormat format, CoverageTable coverageTable)
			: base(buffer)
		{
			this.format = format;
			this.coverageTable = coverageTable;
		}

		public CoverageTable GetCoverageTable()
		{
			return coverageTable;
		}

		public int GetEnd()
		{
			return GetCoverageTable().GetEnd();
		}

		public int GetStart()
		{
			return GetCoverageTable().GetStart();
		}

		public SubtableFormat GetFormat()
		{
			return format;
		}

		public int GetLength()
		{
			return length;
		}

		public void SetLength(int value)
		{
			length = value;
		}

		protected override void Initialize()
		{
		}

		internal override int GetDefaultSize()
		{
			// The default size is the cursor's current offset.
			return GetCursor().GetOffset();
		}

		internal override bool HasContent()
		{
			return true;
		}

		internal override int Write(ByteBuffer buffer)
		{
			return GetCursor().Write(buffer);
		}

		internal static Subtable.FormatSubtable Create(ElementCursor cursor, int offset, CoverageTable table)
		{
			// The code read at the offset is cast to SubtableFormat; any code without a case below
			// gives null, so callers must check the result.
			int formatValue = cursor.ReadFormat(offset);
			SubtableFormat format = (SubtableFormat)formatValue;
			switch (format)
			{
			case SubtableFormat.Format0:
				return new ByteEncodingTable.ByteEncodingFactory(cursor, offset, table);
			case SubtableFormat.Format2:
				return new HighByteTable.HighByteFactory(cursor, offset, table);
			case SubtableFormat.Format4:
				return new SegmentTable.SegmentFactory(cursor, offset, table);
			case SubtableFormat.Format6:
				return new TrimmedTable.TrimmedFactory(cursor, offset, table);
			case SubtableFormat.Format8:
				return new EntryTable2.EntryTableFactory(cursor, offset, table);
			case SubtableFormat.Format10:
				return new TrimmedArrayTable.TrimmedArrayFactory(cursor, offset, table);
			case SubtableFormat.Format12:
				return new SegmentedCoverageTable.SegmentedCoverageFactory(cursor, offset, table);
			case SubtableFormat.Format13:
				return new PageTable2.PageTableFactory(cursor, offset, table);
			case SubtableFormat.Format14:
				return new ObjectReference2.ObjectReferenceFactory(cursor, offset, table);
			default:
				return null;
			}
		}

		internal static Subtable.FormatSubtable Create(SubtableFormat format, CoverageTable table)
		{
			// Only formats 0 and 4 can be created without a cursor, starting from a null buffer
			// and offset 0; any other format returns null.
			if (format == SubtableFormat.Format0)
			{
				return new ByteEncodingTable.ByteEncodingFactory((ByteBuffer)null, 0, table);
			}
			if (format == SubtableFormat.Format4)
			{
				return new SegmentTable.SegmentFactory((ByteBuffer)null, 0, table);
			}
			return null;
		}

		public string Describe()
		{
			string format = StringTable5.Lookup(-844768341);
			return string.Format(format, GetCoverageTable(), GetFormat());
		}
	}
}
