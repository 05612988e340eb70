/// <summary>
/// Walks a wrapped cursor, visiting only the columns listed in indices on each row, up to
/// rangeLimit. HasElement and MoveNext delegate to SeekMatch. SeekMatch advances currentIndex along
/// indices and probes the wrapped cursor for each candidate column, using MoveNext when the column
/// directly follows the previous one and HasElement otherwise. After the last index it wraps to the
/// next row. savedIndex, rangeMin, bmty and rangeLimit cache per-row bounds through LoadRange and
/// shrink whenever a probe misses. AsColumnMajor reverses and mirrors indices against the last
/// wrapped column: with 10 columns, {1, 4} becomes {5, 8}.
/// </summary>
internal sealed class PatternWalker : IndexSelectorBase
{
	internal PatternWalker(ValueKind6 wbbook, ValueKind4 range, Cursor2 curArea, int[] positions)
		: base(wbbook, range, curArea, positions, true)
	{
	}

	private PatternWalker(IndexSelectorBase insiderator, int flag, Cursor2 curArea)
		: base(insiderator, flag, curArea)
	{
	}

	protected override Cursor2 WrapResult(Cursor2 newArea, bool onlySizeChanged)
	{
		return new PatternWalker(this, onlySizeChanged ? layoutFlags : (layoutFlags & -129), newArea);
	}

	public override bool HasElement(int rowIndex, int colIndex)
	{
		if ((layoutFlags & 0x80u) != 0 && rowIndex > lastPosition)
		{
			return false;
		}
		if (rowIndex > rangeLimit)
		{
			return false;
		}
		int num = indices[colIndex];
		if (wrapped.HasElement(rowIndex, num))
		{
			if (wrapped.CurrentRow() == rowIndex)
			{
				if (wrapped.CurrentColumn() == num)
				{
					currentIndex = colIndex;
					return true;
				}
				currentIndex = colIndex + 1;
				if (currentIndex == indices.Length)
				{
					rowIndex++;
					if (rowIndex > rangeLimit)
					{
						return false;
					}
					currentIndex = 0;
					if (rowIndex != savedIndex)
					{
						savedIndex = rowIndex;
						LoadRange();
					}
					return SeekMatch(rowIndex, -2, (wrapped.CurrentColumn() == bmua) ? (-1) : (-2));
				}
				if (num == 0)
				{
					rangeMin = wrapped.CurrentColumn();
					if (rowIndex != savedIndex)
					{
						savedIndex = rowIndex;
						bmty = (wrapped.HasCurrent() ? wrapped.LastColumn() : (wrapped.Columns() - 1));
					}
					return SeekMatch(rowIndex, 0, rangeMin);
				}
				if (rowIndex != savedIndex)
				{
					savedIndex = rowIndex;
					LoadRange();
				}
				return SeekMatch(rowIndex, 0, wrapped.CurrentColumn());
			}
			currentIndex = colIndex + 1;
			if (currentIndex == indices.Length || num == 0)
			{
				rowIndex = wrapped.CurrentRow();
				rangeMin = wrapped.CurrentColumn();
				if (rowIndex != savedIndex)
				{
					savedIndex = rowIndex;
					bmty = (wrapped.HasCurrent() ? wrapped.LastColumn() : (wrapped.Columns() - 1));
				}
				currentIndex = 0;
				if (rangeMin == indices[0])
				{
					return true;
				}
				return SeekMatch(rowIndex, 0, rangeMin);
			}
			if (savedIndex != rowIndex)
			{
				savedIndex = rowIndex;
				LoadRange();
			}
			if (bmty >= num)
			{
				bmty = num - 1;
			}
			return SeekMatch(rowIndex, -2, -2);
		}
		if (num == 0)
		{
			if (rowIndex == 0)
			{
				ResetRange();
			}
			else
			{
				rangeLimit = rowIndex - 1;
			}
			return false;
		}
		rangeLimit = rowIndex;
		currentIndex = colIndex + 1;
		if (currentIndex == indices.Length)
		{
			if (rowIndex == savedIndex && bmty >= num)
			{
				bmty = num - 1;
			}
			return false;
		}
		if (rowIndex != savedIndex)
		{
			savedIndex = rowIndex;
			LoadRange();
		}
		return SeekMatch(rowIndex, -2, -2);
	}

	private bool SeekMatch(int row, int column, int previous)
	{
		int limit = column;
		while (true)
		{
			column = indices[currentIndex];
			if (previous == column)
			{
				return true;
			}
			if (column < rangeMin || column > bmty || (previous > column && column >= limit))
			{
				currentIndex++;
				if (currentIndex < indices.Length)
				{
					continue;
				}
				row++;
				if (row > rangeLimit)
				{
					return false;
				}
				LoadRange();
				currentIndex = 0;
				column = indices[0];
				previous = ((previous == bmua) ? (-1) : (-2));
				limit = -2;
			}
			bool found;
			if (previous + 1 == column)
			{
				found = wrapped.MoveNext();
			}
			else
			{
				found = wrapped.HasElement(row, column);
			}
			if (found)
			{
				if (wrapped.CurrentRow() == row)
				{
					if (wrapped.CurrentColumn() == column)
					{
						return true;
					}
					currentIndex++;
					if (currentIndex == indices.Length)
					{
						row++;
						if (row > rangeLimit)
						{
							return false;
						}
						LoadRange();
						currentIndex = 0;
						previous = ((wrapped.CurrentColumn() == bmua) ? (-1) : (-2));
						limit = -2;
					}
					else
					{
						previous = wrapped.CurrentColumn();
						limit = column;
					}
					continue;
				}
				currentIndex++;
				if (currentIndex == indices.Length || column == 0)
				{
					row = wrapped.CurrentRow();
					rangeMin = wrapped.CurrentColumn();
					savedIndex = row;
					bmty = (wrapped.HasCurrent() ? wrapped.LastColumn() : (wrapped.Columns() - 1));
					if (rangeMin == indices[0])
					{
						return true;
					}
					previous = rangeMin;
					currentIndex = 0;
				}
				else
				{
					bmty = column - 1;
					previous = -2;
				}
				limit = -2;
				continue;
			}
			if (column == 0)
			{
				rangeLimit = row - 1;
				return false;
			}
			rangeLimit = row;
			currentIndex++;
			if (currentIndex == indices.Length)
			{
				bmty = column - 1;
				return false;
			}
			previous = -2;
			column = -2;
		}
	}

	public override bool MoveNext()
	{
		int num;
		int row;
		int column;
		if (currentIndex < 0)
		{
			if ((layoutFlags & 0x80u) != 0 && firstPosition < 0)
			{
				return false;
			}
			num = indices[0];
			if (num == 0)
			{
				wrapped.Reset();
				if (!wrapped.MoveNext())
				{
					ResetRange();
					return false;
				}
				row = wrapped.CurrentRow();
				rangeMin = wrapped.CurrentColumn();
				if (savedIndex != row)
				{
					savedIndex = row;
					bmty = (wrapped.HasCurrent() ? wrapped.LastColumn() : (wrapped.Columns() - 1));
				}
				if (rangeMin == 0)
				{
					currentIndex = 0;
					return true;
				}
				currentIndex = 1;
				return SeekMatch(row, 0, rangeMin);
			}
			if (!wrapped.HasElement(0, num))
			{
				rangeLimit = 0;
				if (savedIndex != 0)
				{
					savedIndex = 0;
					LoadRange();
				}
				if (bmty >= num)
				{
					bmty = num - 1;
				}
				currentIndex = 1;
				return SeekMatch(0, -2, -2);
			}
			if (wrapped.CurrentRow() > 0)
			{
				if (savedIndex != 0)
				{
					savedIndex = 0;
					LoadRange();
				}
				if (bmty >= num)
				{
					bmty = num - 1;
				}
				currentIndex = 1;
				return SeekMatch(0, -2, -2);
			}
			column = wrapped.CurrentColumn();
			if (column == num)
			{
				currentIndex = 0;
				return true;
			}
			if (savedIndex != 0)
			{
				savedIndex = 0;
				LoadRange();
			}
			currentIndex = 1;
			return SeekMatch(0, num, column);
		}
		int num2 = indices[currentIndex];
		currentIndex++;
		if (currentIndex != indices.Length)
		{
			return SeekMatch(wrapped.CurrentRow(), num2, wrapped.CurrentColumn());
		}
		row = wrapped.CurrentRow() + 1;
		if (row > rangeLimit)
		{
			return false;
		}
		currentIndex = 0;
		savedIndex = row;
		column = ((num2 == bmty) ? (-1) : (-2));
		LoadRange();
		return SeekMatch(row, -2, column);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool HasCurrent()
	{
		return TryExtendRange(true);
	}

	public override Cursor2 AsRowMajor()
	{
		return new SequenceCursor(Layout(), Order(), wrapped.AsRowMajor(), indices);
	}

	public override Cursor2 AsColumnMajor()
	{
		int num = wrapped.Columns() - 1;
		int[] array = indices;
		int[] array2 = new int[array.Length];
		int num2 = array.Length - 1;
		for (int num3 = array2.Length - 1; num3 > -1; num3--)
		{
			array2[num3] = num - array[num2 - num3];
		}
		return new PatternWalker(Layout(), Order(), wrapped.AsColumnMajor(), array2);
	}
}
