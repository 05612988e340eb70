	/// <summary>
	/// Declares abstract position lookups and edits on a cell store, and builds range operations on
	/// top of them. TryFindRange, LocateSegment, CountRange and ExtractRange each turn a first/last
	/// row pair into a start and end position, then pass that pair to FindSegment, GetOffsetInRange
	/// or GetCountInRange. A negative row stands for an open end of the range. A negative lookup
	/// result p is decoded as -p-1, so -3 becomes 2. InsertSpan uses the same decoding to choose
	/// where InsertRange goes.
	/// </summary>
	internal abstract class RangeIndexSearcher : CellStore
	{
		public abstract int GetSize();

		public abstract int FindPosition(int i);

		public abstract int LocateIndex(int index);

		public abstract int FindPositionInRange(int rowX, int rowY);

		public abstract int FindPositionWithin(int oppRow, int lastPossible, int sense);

		public abstract bool ContainsValue(int index);

		public abstract int LocateIndexInRange(int row, int col);

		public abstract int GetValueAt(int col);

		public abstract int GetNextValue(int row);

		public abstract int FindBoundary(int index, bool rowFollows);

		public abstract IPositionCursor GetSegment();

		public abstract IPositionCursor FindSegment(int firstIndex, int lastIndex, bool followTheLead);

		public abstract int GetCapacity();

		public abstract void RemoveAt(int index);

		public abstract void RemoveRange(int index, int type);

		public abstract int GetCountInRange(int index, int oppType);

		public abstract int GetOffsetInRange(int rowX, int rowY);

		public abstract void InsertRange(int oppRow, int value);

		public abstract void InsertAt(int row);

		public abstract bool ContainsRange(int srcRow, int dstRow);

		protected RangeIndexSearcher()
		{
		}

		public virtual void Configure(IItemCollection check)
		{
		}

		/// <summary>
		/// The bounds array is both input and output. On entry it holds hint positions: bounds[0]
		/// is used when above -1, and bounds[1] when greater than the start. On success it is
		/// overwritten with the start and end positions; when the method returns false, it is left
		/// unchanged.
		/// </summary>
		public bool TryFindRange(int firstRow, int lastRow, int[] bounds)
		{
			int bottom;
			if (firstRow < 0)
			{
				// With an open start, the range begins at FindBoundary(-1, false); a negative
				// result there ends the search with false.
				bottom = this.FindBoundary(-1, false);
				if (bottom < 0)
				{
					return false;
				}
			}
			else
			{
				// A reversed pair is rejected only when lastRow is real; lastRow -1 means the end
				// is open.
				if (firstRow > lastRow && lastRow > -1)
				{
					return false;
				}
				if (bounds[0] > -1)
				{
					bottom = this.FindPositionInRange(firstRow, bounds[0]);
				}
				else
				{
					bottom = this.LocateIndex(firstRow);
				}
			}
			int num;
			if (lastRow < 0)
			{
				// With an open end, the end comes from FindBoundary(-1, true). A negative start is
				// decoded first (bottom -3 becomes 2), and the search fails if the end falls
				// before the start.
				num = this.FindBoundary(-1, true);
				if (bottom < 0)
				{
					if (num < 0)
					{
						return false;
					}
					bottom = -bottom - 1;
				}
				if (num < bottom)
				{
					return false;
				}
			}
			else if (firstRow == lastRow)
			{
				// A single-row range needs an exact hit at the start position.
				if (bottom < 0)
				{
					return false;
				}
				num = bottom;
			}
			else if (bottom < 0)
			{
				// The start was not found, so it is decoded. A negative end result is decoded and
				// handed to FindBoundary(..., true), and the search fails if that lands before the
				// start.
				bottom = -bottom - 1;
				if (bounds[1] > bottom)
				{
					num = this.FindPositionInRange(lastRow, bounds[1]);
				}
				else
				{
					num = this.FindPositionWithin(lastRow, bottom, -1);
				}
				if (num < 0)
				{
					num = this.FindBoundary(-num - 1, true);
					if (num < bottom)
					{
						return false;
					}
				}
			}
			else if (firstRow < 0)
			{
				// Reached only when an open start was resolved through FindBoundary, so bottom is
				// non-negative here.
				if (bounds[1] > bottom)
				{
					num = this.FindPositionInRange(lastRow, bounds[1]);
				}
				else
				{
					num = this.LocateIndex(lastRow);
				}
				if (num < 0)
				{
					num = this.FindBoundary(-num - 1, true);
					if (num < bottom)
					{
						return false;
					}
				}
			}
			else if (bounds[1] > bottom)
			{
				// The caller's end hint lies past the start, so the end search is narrowed with
				// it.
				num = this.FindPositionInRange(lastRow, bounds[1]);
				if (num < 0)
				{
					num = this.FindBoundary(-num - 1, true);
				}
			}
			else
			{
				// Otherwise the end comes from FindBoundary(bottom, false). If that is negative,
				// the range collapses to the start position alone; if not, lastRow is searched
				// from there.
				num = this.FindBoundary(bottom, false);
				if (num < 0)
				{
					num = bottom;
				}
				else
				{
					num = this.FindPositionWithin(lastRow, num, -1);
					if (num < 0)
					{
						num = this.FindBoundary(-num - 1, true);
					}
				}
			}
			// These writes happen only on the success path.
			bounds[0] = bottom;
			bounds[1] = num;
			return true;
		}

		/// <summary>
		/// Follows the same start and end resolution as TryFindRange, but without hints, and
		/// returns null wherever TryFindRange returns false. When both ends are open, it goes
		/// straight to FindSegment(-1, -1).
		/// </summary>
		public IPositionCursor LocateSegment(int firstRow, int lastRow, bool followTheLead)
		{
			int bottom;
			if (firstRow < 0)
			{
				if (lastRow < 0)
				{
					return this.FindSegment(-1, -1, followTheLead);
				}
				bottom = this.FindBoundary(-1, false);
				if (bottom < 0)
				{
					return null;
				}
			}
			else
			{
				if (firstRow > lastRow && lastRow > -1)
				{
					return null;
				}
				bottom = this.LocateIndex(firstRow);
			}
			int num;
			if (lastRow < 0)
			{
				num = this.FindBoundary(-1, true);
				if (bottom < 0)
				{
					if (num < 0)
					{
						return null;
					}
					bottom = -bottom - 1;
				}
				if (num < bottom)
				{
					return null;
				}
			}
			else if (firstRow == lastRow)
			{
				if (bottom < 0)
				{
					return null;
				}
				num = bottom;
			}
			else if (bottom < 0)
			{
				bottom = -bottom - 1;
				num = this.FindPositionWithin(lastRow, bottom, -1);
				if (num < 0)
				{
					num = this.FindBoundary(-num - 1, true);
					if (num < bottom)
					{
						return null;
					}
				}
			}
			else if (firstRow < 0)
			{
				num = this.LocateIndex(lastRow);
				if (num < 0)
				{
					num = this.FindBoundary(-num - 1, true);
					if (num < bottom)
					{
						return null;
					}
				}
			}
			else
			{
				num = this.FindBoundary(bottom, false);
				if (num < 0)
				{
					num = bottom;
				}
				else
				{
					num = this.FindPositionWithin(lastRow, num, -1);
					if (num < 0)
					{
						num = this.FindBoundary(-num - 1, true);
					}
				}
			}
			return this.CreateSegment(firstRow, bottom, lastRow, num, followTheLead);
		}

		/// <summary>
		/// The default ignores firstRow and lastRow and passes only the resolved positions to
		/// FindSegment; overrides still receive the rows.
		/// </summary>
		public virtual IPositionCursor CreateSegment(int firstRow, int top, int lastRow, int bottom, bool followTheLead)
		{
			return this.FindSegment(top, bottom, followTheLead);
		}

		/// <summary>
		/// Both ends open returns GetSize. Two cases return 1 without calling GetOffsetInRange: an
		/// open end resolved to the start itself, and a failed FindBoundary after an exact start
		/// hit. All other cases measure the span with GetOffsetInRange.
		/// </summary>
		public int CountRange(int firstRow, int lastRow)
		{
			int num;
			if (firstRow < 0)
			{
				if (lastRow < 0)
				{
					return this.GetSize();
				}
				num = this.FindBoundary(-1, false);
				if (num < 0)
				{
					return 0;
				}
			}
			else
			{
				num = this.LocateIndex(firstRow);
			}
			int num2;
			if (lastRow < 0)
			{
				num2 = this.FindBoundary(-1, true);
				if (num < 0)
				{
					if (num2 < 0)
					{
						return 0;
					}
					num = -num - 1;
				}
				if (num2 < num)
				{
					return 0;
				}
				if (num2 == num)
				{
					return 1;
				}
			}
			else
			{
				if (firstRow == lastRow)
				{
					if (num < 0)
					{
						return 0;
					}
					return 1;
				}
				else if (num < 0)
				{
					num = -num - 1;
					num2 = this.FindPositionWithin(lastRow, num, -1);
					if (num2 < 0)
					{
						num2 = this.FindBoundary(-num2 - 1, true);
						if (num2 < num)
						{
							return 0;
						}
					}
				}
				else if (firstRow < 0)
				{
					num2 = this.LocateIndex(lastRow);
					if (num2 < 0)
					{
						num2 = this.FindBoundary(-num2 - 1, true);
						if (num2 < num)
						{
							return 0;
						}
					}
				}
				else
				{
					num2 = this.FindBoundary(num, false);
					if (num2 < 0)
					{
						return 1;
					}
					num2 = this.FindPositionWithin(lastRow, num2, -1);
					if (num2 < 0)
					{
						num2 = this.FindBoundary(-num2 - 1, true);
					}
				}
			}
			return this.GetOffsetInRange(num, num2);
		}

		/// <summary>
		/// Both ends open records GetSize, then calls InsertAt(-1), then returns the recorded size.
		/// Every other case resolves positions as CountRange does and returns GetCountInRange.
		/// </summary>
		public int ExtractRange(int firstRow, int lastRow)
		{
			int num;
			if (firstRow < 0)
			{
				if (lastRow < 0)
				{
					int result = this.GetSize();
					this.InsertAt(-1);
					return result;
				}
				num = this.FindBoundary(-1, false);
				if (num < 0)
				{
					return 0;
				}
			}
			else
			{
				num = this.LocateIndex(firstRow);
			}
			int num2;
			if (lastRow < 0)
			{
				num2 = this.FindBoundary(-1, true);
				if (num < 0)
				{
					if (num2 < 0)
					{
						return 0;
					}
					num = -num - 1;
				}
				if (num2 < num)
				{
					return 0;
				}
			}
			else if (firstRow == lastRow)
			{
				if (num < 0)
				{
					return 0;
				}
				num2 = num;
			}
			else if (num < 0)
			{
				num = -num - 1;
				num2 = this.FindPositionWithin(lastRow, num, -1);
				if (num2 < 0)
				{
					num2 = this.FindBoundary(-num2 - 1, true);
					if (num2 < num)
					{
						return 0;
					}
				}
			}
			else if (firstRow < 0)
			{
				num2 = this.LocateIndex(lastRow);
				if (num2 < 0)
				{
					num2 = this.FindBoundary(-num2 - 1, true);
					if (num2 < num)
					{
						return 0;
					}
				}
			}
			else
			{
				num2 = this.FindBoundary(num, false);
				if (num2 < 0)
				{
					num2 = num;
				}
				else
				{
					num2 = this.FindPositionWithin(lastRow, num2, -1);
					if (num2 < 0)
					{
						num2 = this.FindBoundary(-num2 - 1, true);
					}
				}
			}
			return this.GetCountInRange(num, num2);
		}

		public void InsertSpan(int row, int value)
		{
			// A miss is decoded into a position, so LocateIndex returning -5 gives position 4.
			int index = this.LocateIndex(row);
			if (index < 0)
			{
				index = -index - 1;
			}
			this.InsertRange(index, value);
		}
	}
