/*
 * Builds a fixed snapshot of which columns are hidden, from a ColumnCollection and an optional
 * column range, so later visibility checks never read the collection again. The constructor notes
 * where the default column info starts and whether it is hidden. It then packs the hidden stored
 * columns into a BoolArray whose slot 0 is the first hidden column found. IsVisible answers from
 * that array for the indexes it covers, from the default setting at or past its start, and treats
 * every other index as visible.
 */
using System;
using System.Linq;

namespace Aspose.Cells.CellsSs
{
	using Aspose.Cells.Collections;

	internal class ColumnVisibilityAccessorImmutable : IColumnVisibilityAccessor
	{
		private readonly int _startDefaultColumn;
		private readonly bool _defaultHidden;
		private readonly int _baseColIndex;
		private readonly BoolArray _flags;

		internal ColumnVisibilityAccessorImmutable(ColumnCollection columns,  int minColumn, int maxColumn)
		{
			// Default column info is used only when the range has no upper bound (maxColumn
			// negative) or when it starts inside the range; otherwise the start is set to 16384,
			// so the default branch in IsVisible is reached only for indexes of 16384 or more.
			if(columns.m_DefColInfo != null && (maxColumn < 0 || columns.m_DefColInfo.Index <= maxColumn))
			{
				this._startDefaultColumn = columns.m_DefColInfo.Index;
				this._defaultHidden = columns.m_DefColInfo.IsHidden;
			}
			else
			{
				this._startDefaultColumn = 16384;
				this._defaultHidden = false;
			}
			if(columns.Count < 1)
			{
				this._baseColIndex = -1;
				this._flags = null;
			}
			else 
			{
				if(maxColumn < 0)
				{
					maxColumn = columns.Count - 1;
				}
				else
				{
					// A negative result is taken to mean the index is not stored. -1 means no
					// stored column lies at or before maxColumn. Any other negative value p turns
					// into position -p-2, the nearest stored column below it; for example, -4
					// gives position 2.
					maxColumn = columns.GetPosition(maxColumn);
					if(maxColumn == -1)
					{
						this._baseColIndex = -1;
						this._flags = null;
						return;
					}
					if (maxColumn < 0)
					{
						maxColumn = -maxColumn - 2;
					}
				}
				
				var col = columns.GetColumnByIndex(maxColumn);
				// The last stored column in range lies below minColumn, so no stored column falls
				// inside the range.
				if(col.Index < minColumn)
				{
					this._baseColIndex = -1;
					this._flags = null;
				}else
				{
					// When the last in-range column is visible, walk back to the last hidden one,
					// so the flag array ends on a hidden column and its last slot can be set to
					// true.
					if(!col.IsHidden)
					{
						if(minColumn < 0)
						{
							minColumn = 0;
						}
						while(maxColumn >= 0)
						{
							// 逆序查找最后一个隐藏的列
							col = columns.GetColumnByIndex(maxColumn);
							if (col.Index < minColumn)
							{
								this._baseColIndex = -1;
								this._flags = null;
								return ;
							}
							if(col.IsHidden)
							{
								break;
							}
							maxColumn--;
						}
					}
					if(minColumn < 0)
					{
						minColumn = 0;
					}else if(minColumn > 0)
					{
						// The search is limited to positions 0..maxColumn; a negative result p
						// becomes -p-1, the first stored column after minColumn.
						minColumn = columns.GetPosition(minColumn, 0, maxColumn);
						if(minColumn < 0)
						{
							minColumn = -minColumn - 1;
						}
					}

					int baseColIndex = -1;
					BoolArray flags = null;
					while(minColumn <= maxColumn)
					{
						col = columns.GetColumnByIndex(minColumn);
						if(col.IsHidden)
						{
							if(baseColIndex < 0)
							{
								baseColIndex = col.Index;
								// The array spans from the first to the last hidden column, with
								// both ends hidden. For example, hidden columns 3 and 7 give
								// length 5, with flags[0] and flags[4] set to true.
								flags = BoolArray.CreateBoolArray(columns.GetColumnByIndex(maxColumn).Index - baseColIndex + 1);
								flags[0] = true;
								flags[flags.Length - 1] = true;
							}
							else
							{
								flags[col.Index - baseColIndex] = true;
							}
						}
						minColumn++;
					}
					this._baseColIndex = baseColIndex;
					this._flags = flags;
				}
			}
		}

		/// <summary>
		/// Indexes below the first hidden column, or past the array but before the default start,
		/// count as visible.
		/// </summary>
		public bool IsVisible(int columnIndex)
		{
			if(columnIndex < this._startDefaultColumn)
			{
				if(this._baseColIndex > -1 && columnIndex >= this._baseColIndex)
				{
					columnIndex -= _baseColIndex;
					if(columnIndex < this._flags.Length)
					{
						return !this._flags[columnIndex];
					}
				}
				return true;
			}
			if(this._baseColIndex < 0 || columnIndex < this._baseColIndex)
			{
				return !this._defaultHidden;
			}
			columnIndex -= _baseColIndex;
			return columnIndex < this._flags.Length ? !this._flags[columnIndex] : !this._defaultHidden;
		}
	}
}
