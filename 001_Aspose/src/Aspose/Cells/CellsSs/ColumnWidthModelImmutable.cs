/*
 * Precomputes column widths in a builder-chosen integer unit, so single widths, range sums and
 * distance-to-column searches never touch the collection again. Columns 0 through the last stored
 * column whose index is below maxColumn are kept as prefix sums. Past that, columns take
 * _defaultWidth1, the collection's standard width, up to _startDefaultColumn, and _defaultWidth2,
 * the default column info's width, from there on. Width queries subtract prefix sums or multiply
 * default widths. GetColumnByInnerUnitWidth walks forward or back from a column by a distance and
 * reports where it lands.
 */
using System;
using System.Linq;

namespace Aspose.Cells.CellsSs
{
	internal class ColumnWidthModelImmutable
	{
		/// <summary>
		/// This is the first index that takes _defaultWidth2. When the array already covers it, it
		/// is moved to the array length.
		/// </summary>
		private readonly int _startDefaultColumn;
		private readonly int _defaultWidth1;
		/// <summary>
		/// Set to 0 when the default column info is hidden, and equal to _defaultWidth1 when there
		/// is no default column info.
		/// </summary>
		private readonly int _defaultWidth2;
		/// <summary>
		/// Entry i holds the total width of columns 0..i. The array is null when no stored column
		/// has an index below maxColumn.
		/// </summary>
		private readonly int[] _arrColumnWidth;
		/// <summary>
		/// The total width1 gap between the array end and _startDefaultColumn, e.g. array length 5,
		/// start 8 and width1 64 give 3 * 64 = 192.
		/// </summary>
		private readonly int _accumW1;

		internal ColumnWidthModelImmutable(Cells cells, int maxColumn, IColumnWidthModelBuilder builder)
		{
			ColumnCollection columns = cells.Columns;
			Column defaultColumn = columns.m_DefColInfo;
			this._defaultWidth1 = builder.ToInnerUnit(columns.Width);
			int startDefaultColumn;
			if (defaultColumn != null)
			{
				startDefaultColumn = defaultColumn.Index;
				this._defaultWidth2 = defaultColumn.IsHidden ? 0 : builder.ToInnerUnit(defaultColumn.Width);
			}
			else
			{
				// Without default info, width2 equals width1, so this split point does not change
				// any width.
				startDefaultColumn = maxColumn + 1;
				this._defaultWidth2 = this._defaultWidth1;
			}

			int count = columns.Count;
			int[] arrColumnWidth = null;
			if (count > 0)
			{
				count--;
				// Scans stored columns from the last position backwards for the last one whose
				// index is below maxColumn; its index fixes the array length.
				while (true)
				{
					Column col = columns.GetColumnByIndex(count);
					if (col.Index < maxColumn)
					{
						arrColumnWidth = new int[col.Index + 1];
						arrColumnWidth[col.Index] = col.IsHidden ? 0 : builder.ToInnerUnit(col.Width);
						// Default fill comes first and stored columns then overwrite their own
						// slots. When the default start lies inside the array, slots before it get
						// width1 and the rest get width2, and the start moves to the array end.
						if (startDefaultColumn < arrColumnWidth.Length)
						{
							for (int i = 0; i < startDefaultColumn; i++)
							{
								arrColumnWidth[i] = this._defaultWidth1;
							}
							for(int i = arrColumnWidth.Length - 2; i >= startDefaultColumn; i--)
							{
								arrColumnWidth[i] = this._defaultWidth2;
							}
							startDefaultColumn = arrColumnWidth.Length;
						}
						else
						{
							for(int i = arrColumnWidth.Length - 2; i >= 0; i--)
							{
								arrColumnWidth[i] = this._defaultWidth1;
							}
						}
						count--;
						while (count >= 0)
						{
							col = columns.GetColumnByIndex(count);
							arrColumnWidth[col.Index] = col.IsHidden ? 0 : builder.ToInnerUnit(col.Width);
							count--;
						}
						count = 1;
						// Turns widths into running totals, e.g. 10, 0, 20 become 10, 10, 30.
						while(count < arrColumnWidth.Length)
						{
							arrColumnWidth[count] += arrColumnWidth[count - 1];
							count++;
						}
						break;
					}
					count--;
					if (count < 0)
					{
						break;
					}
				}
			}
			this._arrColumnWidth = arrColumnWidth;
			this._startDefaultColumn = startDefaultColumn;
			// The gap sum applies only when the default start lies past the end of the array.
			if (arrColumnWidth != null && this._startDefaultColumn > this._arrColumnWidth.Length)
			{
				this._accumW1 = (this._startDefaultColumn - this._arrColumnWidth.Length) * this._defaultWidth1;
			}
			else
			{
				this._accumW1 = 0;
			}
		}

		/// <summary>
		/// Inside the array, a width is the difference of neighbouring sums, e.g. sums 10, 10, 30
		/// give column 2 a width of 20. Outside it, the width is width2 at or past
		/// _startDefaultColumn and width1 before.
		/// </summary>
		public int GetInnerUnitColumnWidth(int columnIndex)
		{
			if (this._arrColumnWidth != null && columnIndex < this._arrColumnWidth.Length)
			{
				if (columnIndex == 0)
				{
					return this._arrColumnWidth[0];
				}
				return this._arrColumnWidth[columnIndex] - this._arrColumnWidth[columnIndex - 1];
			}
			else if (columnIndex >= this._startDefaultColumn)
			{
				return this._defaultWidth2;
			}
			return this._defaultWidth1;
		}

		/// <summary>
		/// Sums columns start..end, both inclusive. The part inside the array comes from prefix
		/// sums. The part past it uses width1 up to _startDefaultColumn, or _accumW1 when the whole
		/// gap is covered, and width2 after that.
		/// </summary>
		public int GetInnerUnitColumnWidth(int startColumnIndex, int endColumnIndex)
		{
			if (this._arrColumnWidth != null && startColumnIndex < this._arrColumnWidth.Length)
			{
				if (endColumnIndex < this._arrColumnWidth.Length)
				{
					if (startColumnIndex == 0)
					{
						return this._arrColumnWidth[endColumnIndex];
					}
					return this._arrColumnWidth[endColumnIndex] - this._arrColumnWidth[startColumnIndex - 1];
				}
				else if (startColumnIndex == 0)
				{
					if(endColumnIndex < this._startDefaultColumn)
					{
						// E.g. sums of length 3 ending at 30, width1 64 and end 4 give 30 + 64 * 2
						// = 158.
						return this._arrColumnWidth[this._arrColumnWidth.Length - 1] + this._defaultWidth1 * (endColumnIndex - this._arrColumnWidth.Length + 1);
					}
					return this._arrColumnWidth[this._arrColumnWidth.Length - 1] + this._accumW1 + this._defaultWidth2 * (endColumnIndex - this._startDefaultColumn + 1);
				}
				else if(endColumnIndex < this._startDefaultColumn)
				{
					return this._arrColumnWidth[this._arrColumnWidth.Length - 1] - this._arrColumnWidth[startColumnIndex - 1] + this._defaultWidth1 * (endColumnIndex - this._arrColumnWidth.Length + 1);
				}
				return this._arrColumnWidth[this._arrColumnWidth.Length - 1] - this._arrColumnWidth[startColumnIndex - 1] + this._accumW1 + this._defaultWidth2 * (endColumnIndex - this._startDefaultColumn + 1);
			}
			else if (startColumnIndex < this._startDefaultColumn)
			{
				if(endColumnIndex < this._startDefaultColumn)
				{
					return this._defaultWidth1 * (endColumnIndex - startColumnIndex + 1);
				}
				// E.g. default start 10, range 8..11, width1 64 and width2 0 give 64 * 2 + 0 * 2 =
				// 128.
				return this._defaultWidth1 * (this._startDefaultColumn - startColumnIndex) + this._defaultWidth2 * (endColumnIndex - this._startDefaultColumn + 1);
			}
			return this._defaultWidth2 * (endColumnIndex - startColumnIndex + 1);
		}

		/// <summary>
		/// Slot 0 holds a column index. When slot 2 is not negative, the method moves forward from
		/// that column's left edge by slot 1 + slot 2; when slot 2 is negative, it moves back by
		/// -slot2 - slot1. On return, slot 0 is the column the point lands in, slot 1 the distance
		/// from that column's left edge and slot 2 the distance to its right edge. A point exactly
		/// on a border lands in the left column.
		/// </summary>
		public void GetColumnByInnerUnitWidth(int[] arrCW)
		{
			int columnIndex = arrCW[0];
			if (arrCW[2] < 0)
			{
				int pixelWidth = -arrCW[2] - arrCW[1];
				if (pixelWidth <= 0)
				{
					// A backward move of zero or less becomes a forward move, e.g. slot 2 = -5 and
					// slot 1 = 8 give pw = -3, a forward move of 3. Negating int.MinValue would
					// overflow, so that value is clamped to int.MaxValue.
					arrCW[2] = pixelWidth == int.MinValue ? int.MaxValue : -pixelWidth;
					arrCW[1] = 0;
					this.GetColumnByInnerUnitWidth(arrCW);
					return ;
				}
				columnIndex--;
				// Moving back from column 0 stops there, with its full width in slot 2.
				if (columnIndex < 0)
				{
					arrCW[1] = 0;
					arrCW[2] = this._arrColumnWidth == null ? this._defaultWidth1 : this._arrColumnWidth[0];
				}
				else
				{
					int count;
					if (columnIndex >= this._startDefaultColumn)
					{
						if(this._defaultWidth2 > 0)
						{
							// Counts the whole width2 columns stepped over, e.g. pw 150 and width2
							// 64 give count 2 and a remainder of 22, landing 2 columns back with
							// 42 to the left and 22 to the right.
							count = (pixelWidth - 1) / this._defaultWidth2;
							if(columnIndex - count >= this._startDefaultColumn)
							{
								pixelWidth -= count * this._defaultWidth2;
								arrCW[0] = columnIndex - count;
								arrCW[1] = this._defaultWidth2 - pixelWidth;
								arrCW[2] = pixelWidth;
								return ;
							}
							// The walk passes every width2 column down to the start and goes on in
							// width1 columns; zero-width columns use up no distance.
							pixelWidth -= (columnIndex - this._startDefaultColumn + 1) * this._defaultWidth2;
						}
						columnIndex = this._startDefaultColumn - 1;
					}
					if(this._arrColumnWidth == null)
					{
						if(this._defaultWidth1 > 0)
						{
							count = (pixelWidth - 1) / this._defaultWidth1;
							// More columns would be needed than exist to the left, so the result
							// is clamped at column 0's left edge.
							if(columnIndex < count)
							{
								arrCW[0] = 0;
								arrCW[1] = 0;
								arrCW[2] = this._defaultWidth1;
							}
							else
							{
								pixelWidth -= count * this._defaultWidth1;
								arrCW[0] = columnIndex - count;
								arrCW[1] = this._defaultWidth1 - pixelWidth;
								arrCW[2] = pixelWidth;
							}
						}
						else
						{
							// All columns here have zero width, so the distance cannot be used up;
							// the column is returned with the whole distance in slot 2.
							arrCW[0] = columnIndex;
							arrCW[1] = 0;
							arrCW[2] = pixelWidth;
						}
					}
					else
					{
						if (columnIndex >= this._arrColumnWidth.Length)
						{
							// Width1 fills the gap between the array end and this column. pw is
							// positive here, so this branch is taken only when width1 is above
							// zero, and the division below cannot be by zero.
							int gapWidth = (columnIndex - this._arrColumnWidth.Length + 1) * this._defaultWidth1;
							if (pixelWidth <= gapWidth)
							{
								count = (pixelWidth - 1) / this._defaultWidth1;
								pixelWidth -= count * this._defaultWidth1;
								arrCW[0] = columnIndex - count;
								arrCW[1] = this._defaultWidth1 - pixelWidth;
								arrCW[2] = pixelWidth;
								return ;
							}
							pixelWidth -= gapWidth;
							columnIndex = this._arrColumnWidth.Length - 1;
						}
						// Turns the distance into an absolute position from column 0's left edge.
						pixelWidth = this._arrColumnWidth[columnIndex] - pixelWidth;
						if (pixelWidth > 0)
						{
							columnIndex--;
							// Finds the last column whose running total ends at or before the
							// point; the point lies in the next column.
							while (columnIndex >= 0)
							{
								if (this._arrColumnWidth[columnIndex] <= pixelWidth)
								{
									arrCW[0] = columnIndex + 1;
									arrCW[1] = pixelWidth - this._arrColumnWidth[columnIndex];
									arrCW[2] = this._arrColumnWidth[columnIndex + 1] - pixelWidth;
									return ;
								}
								columnIndex--;
							}
						}
						// The point lies in column 0, or before it and clamped to its left edge.
						arrCW[0] = 0;
						arrCW[1] = pixelWidth > 0 ? pixelWidth : 0;
						arrCW[2] = this._arrColumnWidth[0] - arrCW[1];
					}
				}
			}
			else
			{
				// Forward moves work on an absolute position once they are inside the array.
				int pixelWidth = arrCW[1] + arrCW[2];
				if (this._arrColumnWidth != null && columnIndex < this._arrColumnWidth.Length)
				{
					if (columnIndex > 0)
					{
						pixelWidth += this._arrColumnWidth[columnIndex - 1];
					}
					while (columnIndex < this._arrColumnWidth.Length)
					{
						if (pixelWidth <= this._arrColumnWidth[columnIndex])
						{
							arrCW[0] = columnIndex;
							arrCW[1] = columnIndex > 0 ? pixelWidth - this._arrColumnWidth[columnIndex - 1] : pixelWidth;
							arrCW[2] = this._arrColumnWidth[columnIndex] - pixelWidth;
							return ;
						}
						columnIndex++;
					}
					// The point is past the array, so only the distance beyond its end is kept.
					pixelWidth -= this._arrColumnWidth[this._arrColumnWidth.Length - 1];
					if (pixelWidth < this._accumW1)
					{
						// E.g. width1 64, 100 left over and a gap of 192 give count 1, landing on
						// array length + 1 with 36 to the left and 28 to the right.
						int count = (pixelWidth - 1) / this._defaultWidth1;
						pixelWidth -= count * this._defaultWidth1;
						arrCW[0] = this._arrColumnWidth.Length + count;
						arrCW[1] = pixelWidth;
						arrCW[2] = this._defaultWidth1 - pixelWidth;
						return ;
					}
					if(pixelWidth == this._accumW1)
					{
						// Landing exactly at the gap's end reports the last gap column, with its
						// full width to the left.
						arrCW[0] = this._startDefaultColumn - 1;
						arrCW[1] = this._defaultWidth1;
						arrCW[2] = 0;
						return ;
					}
					pixelWidth -= this._accumW1;
					columnIndex = this._startDefaultColumn;
				}
				if(columnIndex < this._startDefaultColumn)
				{
					if(this._defaultWidth1 > 0)
					{
						int count = (pixelWidth - 1) / this._defaultWidth1;
						if(columnIndex + count < this._startDefaultColumn)
						{
							pixelWidth -= count * this._defaultWidth1;
							arrCW[0] = columnIndex + count;
							arrCW[1] = pixelWidth;
							arrCW[2] = this._defaultWidth1 - pixelWidth;
							return ;
						}
						pixelWidth -= (this._startDefaultColumn - columnIndex) * this._defaultWidth1;
					}
					columnIndex = this._startDefaultColumn;
				}
				if (this._defaultWidth2 > 0)
				{
					// Width2 columns go on without end to the right, so a landing column is always
					// found here.
					int count = (pixelWidth - 1) / this._defaultWidth2;
					pixelWidth -= count * this._defaultWidth2;
					arrCW[0] = columnIndex + count;
					arrCW[1] = pixelWidth;
					arrCW[2] = this._defaultWidth2 - pixelWidth;
				}
				else
				{
					// 这意味着剩余的距离无法再往后走了，返回最后一个列，偏移量为width
					arrCW[0] = columnIndex;
					arrCW[1] = pixelWidth;
					arrCW[2] = -pixelWidth;
				}
			}
		}
	}
}
