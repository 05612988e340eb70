/*
 * Presents two range wrappers of different shapes as one rowCount × colCount grid, and walks it in
 * row-major order as a merge of the two wrappers' own iterators. A single-row wrapper is replayed
 * on every row and a single-column wrapper across every column of a row, which is what the four
 * single-dimension bits set by InitSingleOptions select. The cursor (_rowIndex, _colIndex) is
 * always the earlier of the two wrappers' candidate cells. Bits in _options record whether each
 * wrapper sits on the cursor and whether it still holds a position: 128 and 512 for wrapper1,
 * MASK_MATCH2 and MASK_NEXT2 for wrapper2. MoveTo, MoveNext and MoveNextDirect update these bits
 * through the Check*Match helpers, and the enumerable-edge properties derive bounds from the two
 * wrappers' own bounds.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
	internal class RangeDataWrapperCombinedTwoDiffDim : RangeDataWrapperCombinedTwoBase
	{
		public RangeDataWrapperCombinedTwoDiffDim(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper1, IRangeDataWrapperFormulaNode wrapper2, ICombinedAlgorithmTwo algorithm, FormulaCalcRelInfo relInfo, int rowCount, int colCount) : base(refMode, baseType, wrapper1, wrapper2, algorithm, relInfo)
		{
			// The start sits before cell (0,0): MoveNext sees column colCount+1 ≥ colCount, rolls
			// over to row -1+1 = 0, and lands on the first cell.
			this._rowIndex = -1;
			this._colIndex = colCount;
			this._rowCount = rowCount;
			this._colCount = colCount;
			// The options must be set before the first move, because every navigation branch reads
			// the single-dimension bits.
			this.InitSingleOptions();
		}

		/// <summary>
		/// Copies the options, cursor and flags of src so the copy resumes where src stood; callers
		/// that change the shape must recompute the options and reset it themselves.
		/// </summary>
		private RangeDataWrapperCombinedTwoDiffDim(RangeDataWrapperCombinedTwoDiffDim src, IRangeDataWrapperFormulaNode wrapper1, IRangeDataWrapperFormulaNode wrapper2, int rowCount, int colCount) : base(src, src._options, wrapper1, wrapper2)
		{
			this._rowCount = rowCount;
			this._colCount = colCount;
			this._rowIndex = src._rowIndex;
			this._colIndex = src._colIndex;
		}

		/// <summary>
		/// Decodes a flat index in row-major order, e.g. colCount 4 and dataIndex 9 give row 2,
		/// column 1.
		/// </summary>
		protected override IFormulaCalcNode GetParamBySequence(IRangeDataWrapperFormulaNode wrapper, int dataIndex)
		{
			return wrapper.GetValue(dataIndex / this._colCount, dataIndex % this._colCount);
		}

		/// <summary>
		/// Clears the four single-dimension bits (61440 = 4096|8192|16384|32768) and sets at most
		/// one for each wrapper. When wrapper1 is both single row and single column, the single-row
		/// bit wins. When wrapper2 is both, the branch taken decides which bit it gets.
		/// </summary>
		private void InitSingleOptions()
		{
			this._options &= -61441;
			if (this._wrapper1.SingleRow)
			{
				if (this._wrapper2.SingleColumn)
				{
					this._options |= 36864;
					return;
				}
				this._options |= 4096;
				return;
			}
			else
			{
				if (this._wrapper1.SingleColumn)
				{
					if (this._wrapper2.SingleRow)
					{
						this._options |= 24576;
						return;
					}
					this._options |= 8192;
					return;
				}
				else if (this._wrapper2.SingleRow)
				{
					this._options |= 16384;
					return;
				}
				else
				{
					if (this._wrapper2.SingleColumn)
					{
						this._options |= 32768;
					}
					return;
				}
			}
		}

		/// <summary>
		/// The copy keeps the current cursor and flags, with wrapper copies built from
		/// this._relInfo.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperCombinedTwoDiffDim(this, this._wrapper1.GetCopy(this._relInfo), this._wrapper2.GetCopy(this._relInfo), this._rowCount, this._colCount);
		}

		/// <summary>
		/// Rows and columns swap, so a single-row input becomes single-column. That is why the
		/// options are rebuilt and the iterator is restarted instead of keeping src's state.
		/// </summary>
		public override IRangeDataWrapperFormulaNode Transpose()
		{
			RangeDataWrapperCombinedTwoDiffDim rangeDataWrapperCombinedTwoDiffDim = new RangeDataWrapperCombinedTwoDiffDim(this, this._wrapper1.Transpose(), this._wrapper2.Transpose(), this._colCount, this._rowCount);
			rangeDataWrapperCombinedTwoDiffDim.InitSingleOptions();
			rangeDataWrapperCombinedTwoDiffDim.ResetIterator();
			return rangeDataWrapperCombinedTwoDiffDim;
		}

		/// <summary>
		/// The shape is unchanged, so the options carry over, but the cursor must restart because
		/// the element order of both inputs is reversed.
		/// </summary>
		public override IRangeDataWrapperFormulaNode Reverse()
		{
			RangeDataWrapperCombinedTwoDiffDim rangeDataWrapperCombinedTwoDiffDim = new RangeDataWrapperCombinedTwoDiffDim(this, this._wrapper1.Reverse(), this._wrapper2.Reverse(), this._rowCount, this._colCount);
			rangeDataWrapperCombinedTwoDiffDim.ResetIterator();
			return rangeDataWrapperCombinedTwoDiffDim;
		}

		/// <summary>
		/// Places each wrapper on or after (row,col) according to its shape, then keeps the earlier
		/// candidate as the cursor. The result is true when at least one wrapper still has a
		/// position. Moving to the cell already held is a no-op and keeps the cached value.
		/// </summary>
		public override bool MoveTo(int row, int col)
		{
			if (row == this._rowIndex && col == this._colIndex)
			{
				return true;
			}
			// The cached value belongs to the old cell, so it is dropped before any wrapper moves.
			this._value = null;
			// A single-row wrapper1 is indexed by column alone, since its one row is replayed on
			// every row.
			if ((this._options & 4096) != 0)
			{
				if (this._wrapper1.MoveToSequence(col))
				{
					// On success the 128 and 512 bits are both set, meaning wrapper1 holds the
					// cursor and is still live. On failure both are cleared.
					this._options |= 640;
					this._rowIndex = row;
					this._colIndex = this._wrapper1.ColumnIndex;
				}
				else
				{
					this._options &= -641;
				}
			}
			else if ((this._options & 8192) != 0)
			{
				if (this._wrapper1.MoveToSequence(row))
				{
					this._options |= 640;
					this._rowIndex = this._wrapper1.RowIndex;
					this._colIndex = col;
				}
				else
				{
					this._options &= -641;
				}
			}
			else if (this._wrapper1.MoveTo(row, col))
			{
				this._options |= 640;
				this._rowIndex = this._wrapper1.RowIndex;
				this._colIndex = this._wrapper1.ColumnIndex;
			}
			else
			{
				this._options &= -641;
			}
			// A single-row wrapper2 is also searched by column alone; its row is the requested
			// row.
			if ((this._options & 16384) != 0)
			{
				if (this._wrapper2.MoveToSequence(col))
				{
					this._options |= MASK_NEXT2;
					this.CheckSingleRowMatch(row);
				}
				else if (this._rowIndex > row)
				{
					this._wrapper2.ResetIterator();
					this.SetFlag(MASK_NEXT2, this._wrapper2.MoveNext());
					this.CheckSingleRowMatch(this._rowIndex);
				}
				else
				{
					// wrapper2 has nothing left at or after this cell. The move only fails when
					// wrapper1 does not hold the cursor either.
					this._options &= -257;
					if ((this._options & 128) == 0)
					{
						return false;
					}
				}
			}
			else if ((this._options & 32768) != 0)
			{
				// A single-column wrapper2 is searched by row. Its value then covers any column of
				// that row, so the requested column is the candidate.
				this.SetFlag(MASK_NEXT2, this._wrapper2.MoveToSequence(row));
				if ((this._options & MASK_NEXT2) != 0)
				{
					this.CheckSingleColumnMatch(col);
				}
				else
				{
					this._options &= -257;
					if ((this._options & 128) == 0)
					{
						return false;
					}
				}
			}
			else
			{
				if (this._wrapper2.MoveTo(row, col))
				{
					this._options |= MASK_NEXT2;
					this.Check2DMatch();
				}
				else
				{
					this._options &= -1281;
					if ((this._options & 128) == 0)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Merges a single-row wrapper2 candidate (row, wrapper2.ColumnIndex) with the cursor. When
		/// wrapper1 holds the cursor, the earlier cell in row-major order wins; on equal cells both
		/// match bits stay set. Otherwise wrapper2 takes the cursor alone.
		/// </summary>
		private void CheckSingleRowMatch(int row)
		{
			if ((this._options & 128) != 0)
			{
				// wrapper1 sits on a later row, so wrapper2's cell in this row comes first and
				// wrapper1 loses the cursor.
				if (this._rowIndex > row)
				{
					this._options &= -129;
					this._options |= MASK_MATCH2;
					this._rowIndex = row;
					this._colIndex = this._wrapper2.ColumnIndex;
					return;
				}
				int columnIndex = this._wrapper2.ColumnIndex;
				if (columnIndex == this._colIndex)
				{
					this._options |= MASK_MATCH2;
					return;
				}
				if (columnIndex < this._colIndex)
				{
					this._options &= -129;
					this._options |= MASK_MATCH2;
					this._colIndex = columnIndex;
					return;
				}
				// wrapper2's column lies after wrapper1's, so only wrapper1 sits on the cursor and
				// the 256 bit is cleared.
				this._options &= -257;
				return;
			}
			else
			{
				this._options |= MASK_MATCH2;
				this._rowIndex = row;
				this._colIndex = this._wrapper2.ColumnIndex;
				return;
			}
		}

		/// <summary>
		/// A single-column wrapper2 covers every column of its row. So on wrapper1's row it matches
		/// wherever wrapper1 is, and it moves the cursor left to col when col is earlier. Example:
		/// cursor (2,5), wrapper2 at row 2, col 3 → cursor (2,3), with wrapper1 no longer on it.
		/// </summary>
		private void CheckSingleColumnMatch(int col)
		{
			if ((this._options & 128) != 0)
			{
				int rowIndex = this._wrapper2.RowIndex;
				if (rowIndex == this._rowIndex)
				{
					this._options |= MASK_MATCH2;
					if (this._colIndex > col)
					{
						this._options &= -129;
						this._colIndex = col;
						return;
					}
				}
				else
				{
					// wrapper2's row is earlier, so its row starts at the requested column and
					// wrapper1 drops off the cursor.
					if (rowIndex < this._rowIndex)
					{
						this._options |= MASK_MATCH2;
						this._options &= -129;
						this._rowIndex = rowIndex;
						this._colIndex = col;
						return;
					}
					this._options &= -257;
				}
				return;
			}
			this._options |= MASK_MATCH2;
			this._rowIndex = this._wrapper2.RowIndex;
			this._colIndex = col;
		}

		/// <summary>
		/// The plain two-dimensional merge: compare rows first, then columns, and keep the smaller
		/// cell. Equal cells leave both wrappers on the cursor.
		/// </summary>
		private void Check2DMatch()
		{
			if ((this._options & 128) != 0)
			{
				int rowIndex = this._wrapper2.RowIndex;
				if (rowIndex == this._rowIndex)
				{
					int columnIndex = this._wrapper2.ColumnIndex;
					if (columnIndex == this._colIndex)
					{
						this._options |= MASK_MATCH2;
						return;
					}
					if (columnIndex < this._colIndex)
					{
						this._options |= MASK_MATCH2;
						this._options &= -129;
						this._colIndex = columnIndex;
						return;
					}
					this._options &= -257;
					return;
				}
				else
				{
					if (rowIndex < this._rowIndex)
					{
						this._options &= -129;
						this._options |= MASK_MATCH2;
						this._rowIndex = rowIndex;
						this._colIndex = this._wrapper2.ColumnIndex;
						return;
					}
					this._options &= -257;
					return;
				}
			}
			else
			{
				this._options |= MASK_MATCH2;
				this._rowIndex = this._wrapper2.RowIndex;
				this._colIndex = this._wrapper2.ColumnIndex;
				return;
			}
		}

		/// <summary>
		/// Example: colCount 3 and dataIndex 7 give MoveTo(2,1).
		/// </summary>
		public override bool MoveToSequence(int dataIndex)
		{
			this._value = null;
			return this.MoveTo(dataIndex / this._colCount, dataIndex % this._colCount);
		}

		/// <summary>
		/// Restores the same pre-start position as the constructor so that the next MoveNext lands
		/// on row 0.
		/// </summary>
		public override void ResetIterator()
		{
			base.ResetIterator();
			this._rowIndex = -1;
			this._colIndex = this._colCount;
		}

		/// <summary>
		/// Advances to the next non-empty cell in row-major order. It first works out (nextRow,
		/// nextCol) as the cell just after the cursor, then advances whichever wrapper sat on the
		/// cursor, and re-merges. When the 2048 bit is set, the step is handed to MoveNextDirect
		/// instead.
		/// </summary>
		public override bool MoveNext()
		{
			if ((this._options & 2048) != 0)
			{
				return this.MoveNextDirect();
			}
			this._value = null;
			int nextCol = this._colIndex + 1;
			int nextRow;
			// End of a row: moving past the last row ends the iteration. Otherwise any wrapper
			// replayed per row must start over.
			if (nextCol >= this._colCount)
			{
				nextRow = this._rowIndex + 1;
				if (nextRow >= this._rowCount)
				{
					return false;
				}
				nextCol = 0;
				// A single-row wrapper1 restarts for the new row. Setting 128 with 512 makes the
				// step below take its first element through MoveNext.
				if ((this._options & 4096) != 0)
				{
					this._wrapper1.ResetIterator();
					this._options |= 640;
				}
				else if ((this._options & 16384) != 0)
				{
					this._wrapper2.ResetIterator();
					this._options |= 1280;
				}
				// 8704 = 8192|512, a live single-column wrapper1. It advances one row only if it
				// was consumed on the old row, and the 128 bit is then set only when its row
				// equals nextRow.
				if ((this._options & 8704) == 8704)
				{
					if ((this._options & 128) != 0)
					{
						if (this._wrapper1.MoveNext())
						{
							if (this._wrapper1.RowIndex == nextRow)
							{
								this._options |= 128;
							}
							else
							{
								this._options &= -129;
							}
						}
						else
						{
							this._options &= -641;
						}
					}
					else if (this._wrapper1.RowIndex == nextRow)
					{
						this._options |= 128;
					}
				}
				else if ((this._options & 33792) == 33792)
				{
					if ((this._options & MASK_MATCH2) != 0)
					{
						if (this._wrapper2.MoveNext())
						{
							if (this._wrapper2.RowIndex == nextRow)
							{
								this._options |= MASK_MATCH2;
							}
							else
							{
								this._options &= -257;
							}
						}
						else
						{
							this._options &= -1281;
						}
					}
					else if (this._wrapper2.RowIndex == nextRow)
					{
						this._options |= MASK_MATCH2;
					}
				}
			}
			else
			{
				nextRow = this._rowIndex;
			}
			// The cursor is parked on the past-the-end cell (rowCount, colCount), so any real
			// candidate found below compares as earlier. It stays there when neither wrapper
			// supplies a cell.
			this._rowIndex = this._rowCount;
			this._colIndex = this._colCount;
			// wrapper1 sat on the old cursor, so it is advanced first. A single-column wrapper1
			// does not move within its row; it simply covers the next column.
			if ((this._options & 128) != 0)
			{
				if ((this._options & 4096) != 0)
				{
					if (this._wrapper1.MoveNext())
					{
						this._options |= 128;
						this._rowIndex = nextRow;
						this._colIndex = this._wrapper1.ColumnIndex;
					}
					else
					{
						// A single-row wrapper1 is exhausted in this row; the iteration ends only
						// if wrapper2 is also spent.
						if ((this._options & MASK_NEXT2) == 0)
						{
							return false;
						}
						// 33024 = 32768|256: wrapper2 is single-column and not on the old cursor,
						// so its pending row begins at column 0. wrapper1 then restarts to see
						// whether its first element also falls on column 0.
						if ((this._options & 33024) == 32768)
						{
							this._options |= MASK_MATCH2;
							this._rowIndex = this._wrapper2.RowIndex;
							this._colIndex = 0;
							this._wrapper1.ResetIterator();
							if (this._wrapper1.MoveNext())
							{
								if (this._wrapper1.ColumnIndex == 0)
								{
									this._options |= 640;
								}
								else
								{
									this._options |= MASK_NEXT1;
									this._options &= -129;
								}
							}
							else
							{
								this._options &= -641;
							}
							return true;
						}
						this._options &= -513;
					}
				}
				else if ((this._options & 8192) != 0)
				{
					this._rowIndex = nextRow;
					this._colIndex = nextCol;
				}
				else if (this._wrapper1.MoveNext())
				{
					this._options |= 640;
					this._rowIndex = this._wrapper1.RowIndex;
					this._colIndex = this._wrapper1.ColumnIndex;
				}
				else
				{
					if ((this._options & MASK_NEXT2) == 0)
					{
						return false;
					}
					this._options &= -641;
				}
			}
			else if ((this._options & MASK_NEXT1) != 0)
			{
				this._options |= 128;
				if ((this._options & 4096) != 0)
				{
					this._rowIndex = nextRow;
					this._colIndex = this._wrapper1.ColumnIndex;
				}
				else
				{
					this._rowIndex = this._wrapper1.RowIndex;
					if ((this._options & 8192) != 0)
					{
						this._colIndex = 0;
					}
					else
					{
						this._colIndex = this._wrapper1.ColumnIndex;
					}
				}
			}
			// wrapper2 also sat on the old cursor and must be advanced or re-merged against
			// wrapper1's new candidate.
			if ((this._options & MASK_MATCH2) != 0)
			{
				if ((this._options & 16384) != 0)
				{
					if (this._wrapper2.MoveNext())
					{
						this.CheckSingleRowMatch(nextRow);
					}
					else if (this._rowIndex > nextRow)
					{
						this._wrapper2.ResetIterator();
						if (this._wrapper2.MoveNext())
						{
							this.CheckSingleRowMatch(this._rowIndex);
						}
						else
						{
							if ((this._options & MASK_NEXT1) == 0)
							{
								return false;
							}
							this._options &= -1281;
						}
					}
					else
					{
						if ((this._options & MASK_NEXT1) == 0)
						{
							return false;
						}
						this._options &= -1281;
					}
				}
				else if ((this._options & 32768) != 0)
				{
					if ((this._options & 128) != 0)
					{
						if (this._rowIndex > nextRow)
						{
							this._options &= -129;
							this._rowIndex = nextRow;
							this._colIndex = nextCol;
						}
						else if (this._colIndex > nextCol)
						{
							this._options &= -129;
							this._colIndex = nextCol;
						}
					}
					else
					{
						this._rowIndex = nextRow;
						this._colIndex = nextCol;
					}
				}
				else if (this._wrapper2.MoveNext())
				{
					this._options |= MASK_NEXT2;
					this.Check2DMatch();
				}
				else
				{
					if ((this._options & MASK_NEXT1) == 0)
					{
						return false;
					}
					this._options &= -1281;
				}
			}
			else if ((this._options & MASK_NEXT2) != 0)
			{
				if ((this._options & 16384) != 0)
				{
					this.CheckSingleRowMatch(nextRow);
				}
				else if ((this._options & 32768) != 0)
				{
					this.CheckSingleColumnMatch(nextCol);
				}
				else
				{
					this.Check2DMatch();
				}
			}
			else
			{
				// wrapper2 has nothing pending. Continue only on wrapper1, restarting a single-row
				// wrapper2 if wrapper1 jumped to a later row.
				if ((this._options & MASK_NEXT1) == 0)
				{
					return false;
				}
				if ((this._options & 16384) != 0 && this._rowIndex > nextRow)
				{
					this._wrapper2.ResetIterator();
					this.SetFlag(MASK_NEXT2, this._wrapper2.MoveNext());
					if ((this._options & MASK_NEXT2) != 0)
					{
						this.CheckSingleRowMatch(this._rowIndex);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Clears the 2048 bit, then jumps with MoveTo to the pending position of the wrapper that
		/// is not flagged as holding the cursor. For single-row inputs, it goes on to the next row
		/// and restarts that wrapper when it has nothing pending; past the last row or on an empty
		/// restart it returns false.
		/// </summary>
		private bool MoveNextDirect()
		{
			this._options &= -2049;
			if ((this._options & 128) != 0)
			{
				if ((this._options & 16384) != 0)
				{
					if ((this._options & MASK_NEXT2) != 0)
					{
						return this.MoveTo(this._rowIndex, this._wrapper2.ColumnIndex);
					}
					this._rowIndex++;
					if (this._rowIndex < this._rowCount)
					{
						this._wrapper2.ResetIterator();
						if (this._wrapper2.MoveNext())
						{
							return this.MoveTo(this._rowIndex, this._wrapper2.ColumnIndex);
						}
					}
					return false;
				}
				else
				{
					if ((this._options & 32768) != 0)
					{
						// A single-column wrapper2's pending row is entered at its first column.
						return (this._options & MASK_NEXT2) != 0 && this.MoveTo(this._wrapper2.RowIndex, 0);
					}
					return (this._options & MASK_NEXT2) != 0 && this.MoveTo(this._wrapper2.RowIndex, this._wrapper2.ColumnIndex);
				}
			}
			else
			{
				if ((this._options & 4096) != 0)
				{
					if ((this._options & MASK_NEXT1) != 0)
					{
						return this.MoveTo(this._rowIndex, this._wrapper1.ColumnIndex);
					}
					this._rowIndex++;
					if (this._rowIndex < this._rowCount)
					{
						this._wrapper1.ResetIterator();
						if (this._wrapper1.MoveNext())
						{
							return this.MoveTo(this._rowIndex, this._wrapper1.ColumnIndex);
						}
					}
					return false;
				}
				if ((this._options & 8192) != 0)
				{
					return (this._options & MASK_NEXT1) != 0 && this.MoveTo(this._wrapper1.RowIndex, 0);
				}
				return (this._options & MASK_NEXT1) != 0 && this.MoveTo(this._wrapper1.RowIndex, this._wrapper1.ColumnIndex);
			}
		}

		/// <summary>
		/// When neither input is a single column, each input is sliced to the row and the slices
		/// are combined as equal shapes. Otherwise the whole combined view is filtered to the row.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			if (this._wrapper1.SingleColumn || this._wrapper2.SingleColumn)
			{
				return new RangeDataWrapperFilterSingleRow(base.RefMode, base.BaseType, this, row);
			}
			return new RangeDataWrapperCombinedTwoSameDim(base.RefMode, base.BaseType, this._wrapper1.GetSingleRow(row), this._wrapper2.GetSingleRow(row), this._algorithm, this._relInfo);
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
		{
			if (this._wrapper1.SingleColumn || this._wrapper2.SingleColumn)
			{
				RangeDataWrapperFilterSingleRow rangeDataWrapperFilterSingleRow = new RangeDataWrapperFilterSingleRow(refMode, baseType, this, row);
				// The filter is then cut to colCount cells starting at colOffset, with the boolean
				// false passed to To1D for row slices.
				return rangeDataWrapperFilterSingleRow.To1D(colOffset, colCount, false, refMode, baseType);
			}
			return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, this._wrapper1.GetSingleRow(row, colOffset, colCount), this._wrapper2.GetSingleRow(row, colOffset, colCount), this._algorithm, this._relInfo);
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			if (this._wrapper1.SingleRow || this._wrapper2.SingleRow)
			{
				return new RangeDataWrapperFilterSingleColumn(base.RefMode, base.BaseType, this, column);
			}
			return new RangeDataWrapperCombinedTwoSameDim(base.RefMode, base.BaseType, this._wrapper1.GetSingleColumn(column), this._wrapper2.GetSingleColumn(column), this._algorithm, this._relInfo);
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
		{
			if (this._wrapper1.SingleRow || this._wrapper2.SingleRow)
			{
				RangeDataWrapperFilterSingleColumn rangeDataWrapperFilterSingleColumn = new RangeDataWrapperFilterSingleColumn(refMode, baseType, this, column);
				return rangeDataWrapperFilterSingleColumn.To1D(rowOffset, rowCount, true, refMode, baseType);
			}
			return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, this._wrapper1.GetSingleColumn(column, rowOffset, rowCount), this._wrapper2.GetSingleColumn(column, rowOffset, rowCount), this._algorithm, this._relInfo);
		}

		/// <summary>
		/// The cache reads from this instance, while the cached wrapper iterates a copy, so the two
		/// cursors move independently.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
		{
			IWrapperValueCache cache = new WrapperValueCache2D(this, this._defaultValue);
			return new RangeDataWrapperCombinedWithCache(this.GetCopy(this._relInfo), cache, relInfo);
		}

		public override int RowIndex
		{
			get
			{
				return this._rowIndex;
			}
		}

		public override int ColumnIndex
		{
			get
			{
				return this._colIndex;
			}
		}

		public override int DataIndex
		{
			get
			{
				// Row-major flat index of the cursor, e.g. (2,1) with colCount 4 gives 9.
				return this._rowIndex * this._colCount + this._colIndex;
			}
		}

		public override bool SingleRow
		{
			get
			{
				// Requires both single-row bits at once.
				return (this._options & 4096) != 0 && (this._options & 16384) != 0;
			}
		}

		public override bool SingleColumn
		{
			get
			{
				return (this._options & 8192) != 0 && (this._options & 32768) != 0;
			}
		}

		public override int RowCount
		{
			get
			{
				return this._rowCount;
			}
		}

		public override int ColumnCount
		{
			get
			{
				return this._colCount;
			}
		}

		public override int DataCount
		{
			get
			{
				return this._rowCount * this._colCount;
			}
		}

		public override bool EnumerableEdgeInited
		{
			get
			{
				return this._wrapper1.EnumerableEdgeInited && this._wrapper2.EnumerableEdgeInited;
			}
		}

		/// <summary>
		/// A negative bound means the wrapper has no enumerable data. A single-row wrapper with any
		/// data fills every row, so the minimum is 0. Otherwise the smaller non-negative minimum is
		/// taken, e.g. 3 and -1 give 3, while 5 and 2 give 2.
		/// </summary>
		public override int MinEnumerableRowIndex
		{
			get
			{
				if ((this._options & 4096) != 0)
				{
					if (this._wrapper1.MaxEnumerableColumnIndex < 0)
					{
						return this._wrapper2.MinEnumerableRowIndex;
					}
					return 0;
				}
				else
				{
					if ((this._options & 16384) != 0)
					{
						if (this._wrapper2.MaxEnumerableColumnIndex < 0)
						{
							return this._wrapper1.MinEnumerableRowIndex;
						}
						return 0;
					}
					else
					{
						int minEnumerableRowIndex = this._wrapper1.MinEnumerableRowIndex;
						if (minEnumerableRowIndex < 0)
						{
							return this._wrapper2.MinEnumerableRowIndex;
						}
						int minEnumerableRowIndex2 = this._wrapper2.MinEnumerableRowIndex;
						if (minEnumerableRowIndex2 <= -1 || minEnumerableRowIndex2 >= minEnumerableRowIndex)
						{
							return minEnumerableRowIndex;
						}
						return minEnumerableRowIndex2;
					}
				}
			}
		}

		/// <summary>
		/// A replayed single-row input with data reaches the last row; otherwise the larger of the
		/// two maxima is used.
		/// </summary>
		public override int MaxEnumerableRowIndex
		{
			get
			{
				if ((this._options & 4096) != 0)
				{
					if (this._wrapper1.MaxEnumerableColumnIndex < 0)
					{
						return this._wrapper2.MaxEnumerableRowIndex;
					}
					return this._rowCount - 1;
				}
				else
				{
					if ((this._options & 16384) != 0)
					{
						if (this._wrapper2.MaxEnumerableColumnIndex < 0)
						{
							return this._wrapper1.MaxEnumerableRowIndex;
						}
						return this._rowCount - 1;
					}
					else
					{
						return Math.Max(this._wrapper1.MaxEnumerableRowIndex, this._wrapper2.MaxEnumerableRowIndex);
					}
				}
			}
		}

		/// <summary>
		/// The column counterpart of MinEnumerableRowIndex, where a single-column input with data
		/// covers column 0 onward.
		/// </summary>
		public override int MinEnumerableColumnIndex
		{
			get
			{
				if ((this._options & 8192) != 0)
				{
					if (this._wrapper1.MaxEnumerableRowIndex < 0)
					{
						return this._wrapper2.MinEnumerableColumnIndex;
					}
					return 0;
				}
				else
				{
					if ((this._options & 32768) != 0)
					{
						if (this._wrapper2.MaxEnumerableRowIndex < 0)
						{
							return this._wrapper1.MinEnumerableColumnIndex;
						}
						return 0;
					}
					else
					{
						int minEnumerableColumnIndex = this._wrapper1.MinEnumerableColumnIndex;
						if (minEnumerableColumnIndex < 0)
						{
							return this._wrapper2.MinEnumerableColumnIndex;
						}
						int minEnumerableColumnIndex2 = this._wrapper2.MinEnumerableColumnIndex;
						if (minEnumerableColumnIndex2 <= -1 || minEnumerableColumnIndex2 >= minEnumerableColumnIndex)
						{
							return minEnumerableColumnIndex;
						}
						return minEnumerableColumnIndex2;
					}
				}
			}
		}

		public override int MaxEnumerableColumnIndex
		{
			get
			{
				if ((this._options & 8192) != 0)
				{
					if (this._wrapper1.MaxEnumerableRowIndex < 0)
					{
						return this._wrapper2.MaxEnumerableColumnIndex;
					}
					return this._colCount - 1;
				}
				else
				{
					if ((this._options & 32768) != 0)
					{
						if (this._wrapper2.MaxEnumerableRowIndex < 0)
						{
							return this._wrapper1.MaxEnumerableColumnIndex;
						}
						return this._colCount - 1;
					}
					else
					{
						return Math.Max(this._wrapper1.MaxEnumerableColumnIndex, this._wrapper2.MaxEnumerableColumnIndex);
					}
				}
			}
		}

		/// <summary>
		/// Flat start of enumerable data. For a single-row wrapper1 with a single-column wrapper2,
		/// an empty wrapper1 gives the start of wrapper2's first row. Otherwise the result is 0
		/// when wrapper2 covers row 0, or else wrapper1's first column in row 0. Example: colCount
		/// 5, wrapper1 min column 2, wrapper2 min row 3 → 2; wrapper1 empty → 3*5 = 15.
		/// </summary>
		public override int MinEnumerableDataIndex
		{
			get
			{
				if ((this._options & 4096) != 0)
				{
					int num = this._wrapper1.MinEnumerableColumnIndex;
					if ((this._options & 32768) != 0)
					{
						if (num < 0)
						{
							num = this._wrapper2.MinEnumerableRowIndex;
							if (num < 0)
							{
								return -1;
							}
							return num * this._colCount;
						}
						else
						{
							int minEnumerableRowIndex = this._wrapper2.MinEnumerableRowIndex;
							if (minEnumerableRowIndex != 0)
							{
								return num;
							}
							return 0;
						}
					}
					else
					{
						if (num < 0)
						{
							return this._wrapper2.MinEnumerableDataIndex;
						}
						// wrapper2 has no data in row 0, so wrapper1's first column in row 0 is
						// the earliest cell.
						if (this._wrapper2.MinEnumerableRowIndex != 0)
						{
							return num;
						}
						return Math.Min(num, this._wrapper2.MinEnumerableDataIndex);
					}
				}
				else if ((this._options & 16384) != 0)
				{
					int num2 = this._wrapper2.MinEnumerableColumnIndex;
					if ((this._options & 8192) != 0)
					{
						if (num2 < 0)
						{
							num2 = this._wrapper1.MinEnumerableRowIndex;
							if (num2 < 0)
							{
								return -1;
							}
							return num2 * this._colCount;
						}
						else
						{
							int minEnumerableRowIndex2 = this._wrapper1.MinEnumerableRowIndex;
							if (minEnumerableRowIndex2 != 0)
							{
								return num2;
							}
							return 0;
						}
					}
					else
					{
						if (num2 < 0)
						{
							return this._wrapper1.MinEnumerableDataIndex;
						}
						if (this._wrapper1.MinEnumerableRowIndex != 0)
						{
							return num2;
						}
						return Math.Min(num2, this._wrapper1.MinEnumerableDataIndex);
					}
				}
				else if ((this._options & 8192) != 0)
				{
					// A single-column wrapper1 fills whole rows, so its first row begins at
					// rowIndex*colCount unless wrapper2 starts on an earlier row. Example:
					// colCount 4, wrapper1 row 2, wrapper2 row 3 → 8.
					int minEnumerableRowIndex3 = this._wrapper1.MinEnumerableRowIndex;
					if (minEnumerableRowIndex3 < 0)
					{
						return this._wrapper2.MinEnumerableDataIndex;
					}
					if (minEnumerableRowIndex3 == 0)
					{
						return 0;
					}
					int minEnumerableRowIndex4 = this._wrapper2.MinEnumerableRowIndex;
					if (minEnumerableRowIndex4 > -1 && minEnumerableRowIndex4 < minEnumerableRowIndex3)
					{
						return this._wrapper2.MinEnumerableDataIndex;
					}
					return minEnumerableRowIndex3 * this._colCount;
				}
				else
				{
					if ((this._options & 32768) == 0)
					{
						int minEnumerableDataIndex = this._wrapper1.MinEnumerableDataIndex;
						if (minEnumerableDataIndex < 0)
						{
							return this._wrapper2.MinEnumerableDataIndex;
						}
						int minEnumerableDataIndex2 = this._wrapper2.MinEnumerableDataIndex;
						if (minEnumerableDataIndex2 <= -1 || minEnumerableDataIndex2 >= minEnumerableDataIndex)
						{
							return minEnumerableDataIndex;
						}
						return minEnumerableDataIndex2;
					}
					int minEnumerableRowIndex5 = this._wrapper2.MinEnumerableRowIndex;
					if (minEnumerableRowIndex5 < 0)
					{
						return this._wrapper1.MinEnumerableDataIndex;
					}
					if (minEnumerableRowIndex5 == 0)
					{
						return 0;
					}
					int minEnumerableRowIndex6 = this._wrapper1.MinEnumerableRowIndex;
					if (minEnumerableRowIndex6 > -1 && minEnumerableRowIndex6 < minEnumerableRowIndex5)
					{
						return this._wrapper1.MinEnumerableDataIndex;
					}
					return minEnumerableRowIndex5 * this._colCount;
				}
			}
		}

		/// <summary>
		/// Flat end of enumerable data, using the last cell of each input as it is replayed. In the
		/// single-row plus single-column case with wrapper1 empty, the result is the end of
		/// wrapper2's last row, which is -1 when wrapper2 is also empty (0*colCount-1). Example:
		/// rowCount 3, colCount 4, wrapper1 max column 2, wrapper2 ending before row 2 → 2*4+2 =
		/// 10.
		/// </summary>
		public override int MaxEnumerableDataIndex
		{
			get
			{
				if ((this._options & 4096) != 0)
				{
					int num = this._wrapper1.MaxEnumerableColumnIndex;
					if ((this._options & 32768) != 0)
					{
						if (num < 0)
						{
							// The end of wrapper2's last covered row, e.g. max row 1 and colCount
							// 4 give 7.
							return (this._wrapper2.MaxEnumerableRowIndex + 1) * this._colCount - 1;
						}
						if (this._wrapper2.MaxEnumerableRowIndex == this._rowCount - 1)
						{
							return this._rowCount * this._colCount - 1;
						}
						return (this._rowCount - 1) * this._colCount + num;
					}
					else
					{
						if (num < 0)
						{
							return this._wrapper2.MaxEnumerableDataIndex;
						}
						return Math.Max((this._rowCount - 1) * this._colCount + num, this._wrapper2.MaxEnumerableDataIndex);
					}
				}
				else if ((this._options & 16384) != 0)
				{
					int num2 = this._wrapper2.MaxEnumerableColumnIndex;
					if ((this._options & 8192) != 0)
					{
						if (num2 < 0)
						{
							return (this._wrapper1.MaxEnumerableRowIndex + 1) * this._colCount - 1;
						}
						if (this._wrapper1.MaxEnumerableRowIndex == this._rowCount - 1)
						{
							return this._rowCount * this._colCount - 1;
						}
						return (this._rowCount - 1) * this._colCount + num2;
					}
					else
					{
						if (num2 < 0)
						{
							return this._wrapper1.MaxEnumerableDataIndex;
						}
						return Math.Max((this._rowCount - 1) * this._colCount + num2, this._wrapper1.MaxEnumerableDataIndex);
					}
				}
				else if ((this._options & 8192) != 0)
				{
					int maxEnumerableRowIndex = this._wrapper1.MaxEnumerableRowIndex;
					if (maxEnumerableRowIndex < 0)
					{
						return this._wrapper2.MaxEnumerableDataIndex;
					}
					// A single-column wrapper1 fills its last row to the final column, e.g. max
					// row 2 and colCount 4 give 11, unless wrapper2 reaches further.
					return Math.Max((maxEnumerableRowIndex + 1) * this._colCount - 1, this._wrapper2.MaxEnumerableDataIndex);
				}
				else
				{
					if ((this._options & 32768) != 0)
					{
						int maxEnumerableRowIndex2 = this._wrapper2.MaxEnumerableRowIndex;
						if (maxEnumerableRowIndex2 < 0)
						{
							return this._wrapper1.MaxEnumerableDataIndex;
						}
						return Math.Max((maxEnumerableRowIndex2 + 1) * this._colCount - 1, this._wrapper1.MaxEnumerableDataIndex);
					}
					return Math.Max(this._wrapper1.MaxEnumerableDataIndex, this._wrapper2.MaxEnumerableDataIndex);
				}
			}
		}

		protected const int MASK_SINGLEROW1 = 4096;

		protected const int MASK_SINGLECOL1 = 8192;

		protected const int MASK_SINGLEROW2 = 16384;

		protected const int MASK_SINGLECOL2 = 32768;

		/// <summary>
		/// Shares its value with MASK_SINGLECOL2.
		/// </summary>
		protected const int MASK_LASTDEFINED3 = 32768;

		private readonly int _rowCount;

		private readonly int _colCount;

		/// <summary>
		/// Cursor row: -1 before the first move, rowCount after MoveNext finds no candidate, and
		/// otherwise the row of the earlier wrapper.
		/// </summary>
		private int _rowIndex;

		/// <summary>
		/// Cursor column: colCount before the first move, so the next step rolls to row 0.
		/// </summary>
		private int _colIndex;
	}
}
