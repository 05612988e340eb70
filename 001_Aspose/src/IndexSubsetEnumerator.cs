/// <summary>
/// Exposes a subset of a wrapped cursor's positions as a cursor of its own; the positions are the
/// entries of indices[start..end) plus offset. With ByRowsFlag the subset is laid out as one column
/// of rows, and otherwise as one row. HasIndex moves the wrapped cursor to a listed position and
/// records the lowest and highest list positions found; once BoundsKnownFlag is set, those bounds
/// limit HasIndex and MoveNext. CheckRange, run from the constructor or HasCurrent, only detects an
/// empty subset. ComputeBounds, run by the First and Last properties, scans for both ends. Without
/// UnorderedFlag, scans stop at the first entry past the wrapped cursor's reach.
/// </summary>
internal sealed class IndexSubsetEnumerator : ForwardingWrapper2
{
	private const int BoundsKnownFlag = 128;
	private const int ByRowsFlag = 256;
	private const int UnorderedFlag = 512;

	private readonly int[] indices;
	private readonly int start;
	private readonly int end;
	private readonly int offset;

	/// <summary>
	/// The public constructor starts this at end and lastFound starts at -1, so the first hit
	/// lowers one and raises the other; SetEmpty sets both to -1.
	/// </summary>
	private int firstFound;
	private int current = -1;
	private int lastFound = -1;

	internal IndexSubsetEnumerator(ValueKind6 layout, ValueKind4 order, Cursor2 cursor, int[] indices, bool isUnordered, bool byRows)
		: this(layout, order, cursor, indices, 0, indices.Length, 0, isUnordered, byRows)
	{
	}

	internal IndexSubsetEnumerator(ValueKind6 layout, ValueKind4 order, Cursor2 cursor, int[] indices,
		int from, int count, int offset, bool isUnordered, bool byRows)
		: base(cursor, layout, order)
	{
		this.indices = indices;
		this.start = from;
		this.end = from + count;
		this.offset = offset;

		if (byRows)
		{
			this.layoutFlags |= ByRowsFlag;
		}

		if (isUnordered)
		{
			this.layoutFlags |= UnorderedFlag;
		}

		this.firstFound = end;

		// An empty subset is detected up front only when the wrapped cursor already has a current
		// position; otherwise HasCurrent repeats the check later.
		if (cursor.HasCurrent)
		{
			CheckRange();
		}
	}

	/// <summary>
	/// Shares the indices array with source; the found bounds are copied only when the given flags
	/// keep BoundsKnownFlag.
	/// </summary>
	private IndexSubsetEnumerator(IndexSubsetEnumerator source, Cursor2 cursor, int flags)
		: base(cursor, flags)
	{
		this.indices = source.indices;
		this.start = source.start;
		this.end = source.end;
		this.offset = source.offset;

		if ((flags & BoundsKnownFlag) != 0)
		{
			this.firstFound = source.firstFound;
			this.lastFound = source.lastFound;
		}
	}

	protected override Cursor2 WrapResult(Cursor2 cursor, bool keepBounds)
	{
		// With keepBounds false the new wrapper drops BoundsKnownFlag, so it finds its bounds
		// again for the new cursor.
		return new IndexSubsetEnumerator(this, cursor, keepBounds ? this.layoutFlags : this.layoutFlags & ~BoundsKnownFlag);
	}

	public override int CurrentRow
	{
		get
		{
			if ((this.layoutFlags & ByRowsFlag) == 0)
			{
				return 0;
			}

			return this.current - this.start;
		}
	}

	public override int CurrentColumn
	{
		get
		{
			if ((this.layoutFlags & ByRowsFlag) == 0)
			{
				return this.current - this.start;
			}

			return 0;
		}
	}

	public override int LinearIndex
	{
		get { return this.current - this.start; }
	}

	public override int Rows
	{
		get
		{
			if ((this.layoutFlags & ByRowsFlag) == 0)
			{
				return 1;
			}

			return this.end - this.start;
		}
	}

	public override int Columns
	{
		get
		{
			if ((this.layoutFlags & ByRowsFlag) == 0)
			{
				return this.end - this.start;
			}

			return 1;
		}
	}

	public override int Count
	{
		get { return this.end - this.start; }
	}

	public override bool IsScalar
	{
		get { return (this.end - this.start) == 1; }
	}

	public override bool IsColumnVector
	{
		get { return (this.layoutFlags & ByRowsFlag) == 0 || (this.end - this.start) == 1; }
	}

	public override bool IsRowVector
	{
		get { return (this.layoutFlags & ByRowsFlag) != 0 || (this.end - this.start) == 1; }
	}

	public override FormulaValue2 GetElement(int row, int column)
	{
		// The layout decides whether row or column picks the list position. Example: start 2,
		// indices {0, 0, 5, 9}, offset 1 and position 1 read wrapped element 9 + 1 = 10.
		return wrapped.ElementAt(this.indices[this.start + ((this.layoutFlags & ByRowsFlag) != 0 ? row : column)] + this.offset);
	}

	public override void Reset()
	{
		// Puts current just before start so that the first MoveNext lands on start.
		this.current = this.start - 1;
	}

	public override bool HasElement(int row, int column)
	{
		return this.HasIndex((this.layoutFlags & ByRowsFlag) != 0 ? row : column);
	}

	public override bool HasIndex(int index)
	{
		// index arrives relative to start and is made absolute here. A hit stores it in current,
		// which can carry MoveNext forward past the entries that were skipped.
		index += this.start;

		if ((this.layoutFlags & BoundsKnownFlag) != 0 && index > this.lastFound)
		{
			return false;
		}

		int element = this.indices[index] + this.offset;

		if ((this.layoutFlags & UnorderedFlag) != 0)
		{
			// In unordered mode, element is read again for each candidate as index advances, so
			// every candidate is tested.
			for (; index < this.end; index++)
			{
				element = this.indices[index] + this.offset;
				// Only an exact landing on element counts; any other position after HasIndex sends
				// the loop on to the next entry.
				if (wrapped.HasIndex(element) && wrapped.LinearIndex == element)
				{
					this.current = index;

					if ((this.layoutFlags & BoundsKnownFlag) == 0)
					{
						if (this.firstFound > index)
						{
							this.firstFound = index;
						}
						if (this.lastFound < index)
						{
							this.lastFound = index;
						}
					}

					return true;
				}
			}

			return false;
		}

		// Ordered walk: when the wrapped cursor reports a different position, later entries at or
		// below that position are skipped and the first larger entry is requested next. Example:
		// with indices {3, 4, 7}, offset 0, and HasIndex(3) leaving LinearIndex at 5, entry 4 is
		// skipped and then 7 is requested.
		while (wrapped.HasIndex(element))
		{
			int currentElement = wrapped.LinearIndex;

			if (currentElement == element)
			{
				this.current = index;

				if ((this.layoutFlags & BoundsKnownFlag) == 0)
				{
					if (this.firstFound > index)
					{
						this.firstFound = index;
					}
					if (this.lastFound < index)
					{
						this.lastFound = index;
					}
				}

				return true;
			}

			do
			{
				index++;
				if (index == this.end)
				{
					return false;
				}

				element = this.indices[index] + this.offset;
				if (currentElement == element)
				{
					this.current = index;

					if ((this.layoutFlags & BoundsKnownFlag) == 0)
					{
						if (this.firstFound > index)
						{
							this.firstFound = index;
						}
						if (this.lastFound < index)
						{
							this.lastFound = index;
						}
					}

					return true;
				}
			}
			while (currentElement >= element);
		}

		return false;
	}

	public override bool MoveNext()
	{
		if ((this.layoutFlags & BoundsKnownFlag) != 0 && this.firstFound < 0)
		{
			return false;
		}

		++this.current;

		if (this.current >= this.end || ((this.layoutFlags & BoundsKnownFlag) != 0 && this.current > this.lastFound))
		{
			return false;
		}

		return HasIndex(this.current - this.start);
	}

	public override FormulaValue2 CurrentElement
	{
		get { return wrapped.CurrentElement; }
	}

	public override Cursor2 Row(int index)
	{
		if ((this.layoutFlags & ByRowsFlag) != 0)
		{
			// Along the ByRows axis each list position is its own one-element row, wrapped in an
			// ArrayReference; across the single row, the subset itself is returned.
			return new ArrayReference(wrapped.ElementAt(this.indices[this.start + index]), Layout, Order, IsContiguous);
		}

		return this;
	}

	public override Cursor2 RowRangeWith(int index, int from, int to, ValueKind6 layout, ValueKind4 order)
	{
		if ((this.layoutFlags & ByRowsFlag) != 0)
		{
			return new ArrayReference(wrapped.ElementAt(this.indices[this.start + index]), layout, order, IsContiguous);
		}

		return this;
	}

	public override Cursor2 Column(int index)
	{
		if ((this.layoutFlags & ByRowsFlag) != 0)
		{
			return this;
		}

		return new ArrayReference(wrapped.ElementAt(this.indices[this.start + index]), Layout, Order, IsContiguous);
	}

	public override Cursor2 ColumnRangeWith(int index, int from, int to, ValueKind6 layout, ValueKind4 order)
	{
		if ((this.layoutFlags & ByRowsFlag) != 0)
		{
			// Returns this when the layout already matches; otherwise a copy over the same wrapped
			// cursor takes the new layout and keeps the current flags, bounds included.
			if (HasLayout(layout, order))
			{
				return this;
			}

			IndexSubsetEnumerator other = new IndexSubsetEnumerator(this, wrapped, this.layoutFlags);
			other.SetLayout(layout, order);
			return other;
		}

		return new ArrayReference(wrapped.ElementAt(this.indices[this.start + index]), layout, order, IsContiguous);
	}

	private void CheckRange()
	{
		// Compares the raw entries with the wrapped cursor's range shifted back by offset. A
		// negative last position means the wrapped cursor has nothing, so the subset is empty.
		int lastIndex = wrapped.LastIndex - this.offset;

		if (lastIndex < 0)
		{
			SetEmpty();
			return;
		}

		if ((this.layoutFlags & UnorderedFlag) == 0)
		{
			// Ordered: the subset is empty when its first entry lies past the range or its last
			// entry lies before it. Example: range 0..9, offset 0 and entries {12, 15} give an
			// empty subset.
			if (this.indices[this.start] > lastIndex || this.indices[this.end - 1] < (wrapped.FirstIndex - this.offset))
			{
				SetEmpty();
			}
			return;
		}

		int firstIndex = wrapped.FirstIndex - this.offset;
		int value = this.indices[this.start];
		if (value >= firstIndex && value <= lastIndex)
		{
			return;
		}

		// Unordered: setting lastFound to start stops HasCurrent from calling CheckRange again,
		// and the scan marks the subset empty only if no entry lies in range.
		this.lastFound = this.start;
		for (int i = this.start + 1; i < this.end; i++)
		{
			value = this.indices[i];
			if (value >= firstIndex && value <= lastIndex)
			{
				return;
			}
		}
		SetEmpty();
	}

	public override bool HasCurrent
	{
		get
		{
			if ((this.layoutFlags & BoundsKnownFlag) == 0 && this.lastFound < 0 && wrapped.HasCurrent)
			{
				CheckRange();
			}

			// The result reflects BoundsKnownFlag alone. CheckRange sets that flag only through
			// SetEmpty, while ComputeBounds sets it in both outcomes.
			return (this.layoutFlags & BoundsKnownFlag) != 0;
		}
	}

	public override int LastRow
	{
		get
		{
			if ((this.layoutFlags & BoundsKnownFlag) == 0)
			{
				ComputeBounds();
			}

			// On the collapsed axis the answer is 0 once something was found. Otherwise, including
			// the empty case, it is lastFound - start, for example -1 - 2 = -3 with start 2.
			if ((this.layoutFlags & ByRowsFlag) == 0 && this.lastFound >= 0)
			{
				return 0;
			}

			return this.lastFound - this.start;
		}
	}

	public override int LastColumn
	{
		get
		{
			if ((this.layoutFlags & BoundsKnownFlag) == 0)
			{
				ComputeBounds();
			}

			if ((this.layoutFlags & ByRowsFlag) != 0 && this.lastFound >= 0)
			{
				return 0;
			}

			return this.lastFound - this.start;
		}
	}

	public override int FirstRow
	{
		get
		{
			if ((this.layoutFlags & BoundsKnownFlag) == 0)
			{
				ComputeBounds();
			}

			if ((this.layoutFlags & ByRowsFlag) == 0 && this.lastFound >= 0)
			{
				return 0;
			}

			return this.firstFound - this.start;
		}
	}

	public override int FirstColumn
	{
		get
		{
			if ((this.layoutFlags & BoundsKnownFlag) == 0)
			{
				ComputeBounds();
			}

			if ((this.layoutFlags & ByRowsFlag) != 0 && this.lastFound >= 0)
			{
				return 0;
			}

			return this.firstFound - this.start;
		}
	}

	public override int FirstIndex
	{
		get
		{
			if ((this.layoutFlags & BoundsKnownFlag) == 0)
			{
				ComputeBounds();
			}

			return this.firstFound - this.start;
		}
	}

	public override int LastIndex
	{
		get
		{
			if ((this.layoutFlags & BoundsKnownFlag) == 0)
			{
				ComputeBounds();
			}

			return this.lastFound - this.start;
		}
	}

	private void SetEmpty()
	{
		this.layoutFlags |= BoundsKnownFlag;
		this.firstFound = -1;
		this.lastFound = -1;
	}

	private void ComputeBounds()
	{
		Cursor2 cursor;
		int restoreIndex;

		// Picks the cursor to scan so that the wrapped position can be restored. It uses wrapped
		// directly when nothing was visited yet or wrapped is reversed. Otherwise it tries
		// Transpose, and if that gives null it saves wrapped's LinearIndex to return to
		// afterwards.
		if (this.current < 0 || ((ArgumentBase)wrapped).IsReversed)
		{
			cursor = wrapped;
			restoreIndex = -1;
		}
		else
		{
			cursor = wrapped.Transpose();

			if (cursor == null)
			{
				cursor = wrapped;
				restoreIndex = cursor.LinearIndex;
			}
			else
			{
				restoreIndex = -1;
			}
		}

		// lastRight is the highest position worth asking for. Entries above it are skipped, and a
		// failed HasIndex lowers it to just below the failing entry.
		int lastRight = cursor.HasCurrent
			? cursor.LastIndex
			: cursor.Count - 1;

		int firstMissing = -1, lastMissing = -1;

		for (int i = this.start; i < this.end; ++i)
		{
			int element = this.indices[i] + this.offset;

			if (element > lastRight)
			{
				if ((this.layoutFlags & UnorderedFlag) == 0)
				{
					break;
				}

				continue;
			}

			if (!cursor.HasIndex(element))
			{
				lastRight = element - 1;

				if ((this.layoutFlags & UnorderedFlag) == 0)
				{
					break;
				}
			}

			if (cursor.LinearIndex != element)
				continue;

			// firstMissing and lastMissing hold the first and last list positions the cursor lands
			// on exactly. The backward scan from end - 1 stops at firstMissing at worst, so
			// lastMissing is never below it.
			firstMissing = i;

			if (i == this.end - 1)
			{
				lastMissing = i;
				break;
			}

			lastMissing = this.end - 1;

			while (lastMissing > firstMissing)
			{
				element = this.indices[lastMissing] + this.offset;

				if (element <= lastRight)
				{
					if (!cursor.HasIndex(element))
					{
						if (lastRight >= element)
						{
							lastRight = element - 1;
						}
					}
					else if (cursor.LinearIndex == element)
					{
						break;
					}
				}

				--lastMissing;
			}
			break;
		}

		if (firstMissing < 0)
		{
			SetEmpty();
		}
		else
		{
			this.layoutFlags |= BoundsKnownFlag;
			this.firstFound = firstMissing;
			this.lastFound = lastMissing;
		}

		// Moves wrapped back to its saved position, or marks the transposed cursor as reversed.
		if (restoreIndex > -1)
		{
			cursor.HasIndex(restoreIndex);
		}
		else if (cursor != wrapped)
		{
			((ArgumentBase)cursor).IsReversed = true;
		}
	}
}
