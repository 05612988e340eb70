/*
 * Presents a two-dimensional source cursor as a one-dimensional sequence that walks its rows
 * (vertical) or its columns (horizontal), optionally in reverse (flipped). Each entry is a whole
 * row or column of the source, or a single source value when the source is already a vector along
 * the other axis. The bounds of the occupied span load lazily from the source into firstIndex and
 * lastIndex and are then shared by the bound accessors, Reset, MoveNext and HasElement. position
 * always holds a source index, so flipped walks count it down from the end. Calls that the view
 * does not reshape, such as validity, sparseness and preparation, go straight to the source.
 */
using System;
using System.Runtime.CompilerServices;

namespace Aspose.Cells
{
	internal sealed class FlippedRange : ArrayView
	{
		private readonly Cursor2 source;

		/// <summary>
		/// Cached bounds in source coordinates. -2 means not loaded yet; lastIndex -1 means the
		/// source reported no last row or column. Otherwise firstIndex..lastIndex is the occupied
		/// span.
		/// </summary>
		private int firstIndex = -2;

		private int lastIndex = -2;

		/// <summary>
		/// Current source row or column index, even when the view is flipped. -1 means before the
		/// start.
		/// </summary>
		private int position = -1;

		/// <summary>
		/// Bit 128 marks walking rows and bit 256 marks reversed order. Layout and order are taken
		/// from the source.
		/// </summary>
		internal FlippedRange(Cursor2 source, bool vertical, bool flipped)
			: base(source.Layout(), source.Order())
		{
			this.source = source;
			if (vertical)
			{
				layoutFlags |= 128;
			}
			if (flipped)
			{
				layoutFlags |= 256;
			}
		}

		internal FlippedRange(Cursor2 source, ValueKind6 layout, ValueKind4 order, bool vertical, bool flipped)
			: base(layout, order)
		{
			this.source = source;
			if (vertical)
			{
				layoutFlags |= 128;
			}
			if (flipped)
			{
				layoutFlags |= 256;
			}
		}

		private bool IsVertical()
		{
			return (layoutFlags & 0x80) != 0;
		}

		private bool IsFlipped()
		{
			return (layoutFlags & 0x100) != 0;
		}

		/// <summary>
		/// A vertical view is a column of source.Rows() entries; a horizontal view is a single row
		/// of source.Columns() entries.
		/// </summary>
		[SpecialName]
		public override int Rows()
		{
			if (!IsVertical())
			{
				return 1;
			}
			return source.Rows();
		}

		[SpecialName]
		public override int Columns()
		{
			if (!IsVertical())
			{
				return source.Columns();
			}
			return 1;
		}

		[SpecialName]
		public override int Count()
		{
			if (!IsVertical())
			{
				return source.Columns();
			}
			return source.Rows();
		}

		/// <summary>
		/// Returns position as it stands, a source index, without the n - k - 1 mirroring the bound
		/// accessors apply when flipped.
		/// </summary>
		[SpecialName]
		public override int CurrentRow()
		{
			if (!IsVertical())
			{
				return 0;
			}
			return position;
		}

		[SpecialName]
		public override int CurrentColumn()
		{
			if (!IsVertical())
			{
				return position;
			}
			return 0;
		}

		[SpecialName]
		public override int LinearIndex()
		{
			return position;
		}

		/// <summary>
		/// Vertical: the entry is source row position, returned as the single value when the source
		/// reports IsRowVector, otherwise wrapped in an ArrayWrapper over an ExternSheetRef of that
		/// row. Horizontal works the same way with columns, IsColumnVector and ColumnIterator.
		/// </summary>
		[SpecialName]
		public override FormulaValue2 CurrentElement()
		{
			if (IsVertical())
			{
				if (source.IsRowVector())
				{
					return source.GetElement(position, 0);
				}
				return ArrayWrapper.Create(new ExternSheetRef(Layout(), Order(), source, position));
			}
			if (source.IsColumnVector())
			{
				return source.GetElement(0, position);
			}
			return ArrayWrapper.Create(new ColumnIterator(Layout(), Order(), source, position));
		}

		[SpecialName]
		public override bool IsScalar()
		{
			if (!IsVertical())
			{
				return source.IsRowVector();
			}
			return source.IsColumnVector();
		}

		[SpecialName]
		public override bool IsColumnVector()
		{
			if (IsVertical())
			{
				return source.IsColumnVector();
			}
			return true;
		}

		[SpecialName]
		public override bool IsRowVector()
		{
			if (IsVertical())
			{
				return true;
			}
			return source.IsRowVector();
		}

		[SpecialName]
		public override bool IsSparse()
		{
			return source.IsSparse();
		}

		[SpecialName]
		public override bool IsDense()
		{
			return source.IsDense();
		}

		[SpecialName]
		public override bool HasCurrent()
		{
			// True once the bounds have been loaded, including the empty case where lastIndex is
			// -1.
			return lastIndex > -2;
		}

		private void LoadBounds()
		{
			// An empty source sets both bounds to -1; otherwise both come from the walking axis.
			lastIndex = (IsVertical() ? source.LastRow() : source.LastColumn());
			if (lastIndex < 0)
			{
				lastIndex = -1;
				firstIndex = -1;
			}
			else
			{
				firstIndex = (IsVertical() ? source.FirstRow() : source.FirstColumn());
			}
		}

		/// <summary>
		/// Loads the bounds on first use. Flipped bounds mirror the source span: with 10 source
		/// rows occupied from 2 to 5, FirstRow is 10 - 5 - 1 = 4 and LastRow is 10 - 2 - 1 = 7.
		/// </summary>
		[SpecialName]
		public override int LastRow()
		{
			if (lastIndex < -1)
			{
				LoadBounds();
			}
			if (lastIndex < 0)
			{
				return -1;
			}
			if (!IsVertical())
			{
				return 0;
			}
			if (!IsFlipped())
			{
				return lastIndex;
			}
			return source.Rows() - firstIndex - 1;
		}

		[SpecialName]
		public override int FirstRow()
		{
			if (lastIndex < -1)
			{
				LoadBounds();
			}
			if (lastIndex < 0)
			{
				return -1;
			}
			if (!IsVertical())
			{
				return 0;
			}
			if (!IsFlipped())
			{
				return firstIndex;
			}
			return source.Rows() - lastIndex - 1;
		}

		[SpecialName]
		public override int LastColumn()
		{
			if (lastIndex < -1)
			{
				LoadBounds();
			}
			if (lastIndex < 0)
			{
				return -1;
			}
			if (IsVertical())
			{
				return 0;
			}
			if (!IsFlipped())
			{
				return lastIndex;
			}
			return source.Columns() - firstIndex - 1;
		}

		[SpecialName]
		public override int FirstColumn()
		{
			if (lastIndex < -1)
			{
				LoadBounds();
			}
			if (lastIndex < 0)
			{
				return -1;
			}
			if (IsVertical())
			{
				return 0;
			}
			if (!IsFlipped())
			{
				return firstIndex;
			}
			return source.Columns() - lastIndex - 1;
		}

		/// <summary>
		/// Same result as LastRow or LastColumn, taken along whichever axis the view walks.
		/// </summary>
		[SpecialName]
		public override int LastIndex()
		{
			if (lastIndex < -1)
			{
				LoadBounds();
			}
			if (lastIndex < 0)
			{
				return -1;
			}
			if (!IsFlipped())
			{
				return lastIndex;
			}
			return (IsVertical() ? source.Rows() : source.Columns()) - firstIndex - 1;
		}

		[SpecialName]
		public override int FirstIndex()
		{
			if (lastIndex < -1)
			{
				LoadBounds();
			}
			if (lastIndex < 0)
			{
				return -1;
			}
			if (!IsFlipped())
			{
				return firstIndex;
			}
			return (IsVertical() ? source.Rows() : source.Columns()) - lastIndex - 1;
		}

		[SpecialName]
		public override FormulaValue2 ZeroElement()
		{
			// Shape of one entry: 1 × source.Columns() when vertical, source.Rows() × 1 when
			// horizontal, filled with the source's zero element.
			return new ArrayRange(source.ZeroElement(), IsVertical() ? 1 : source.Rows(), IsVertical() ? source.Columns() : 1, Layout(), Order(), false);
		}

		[SpecialName]
		public override FormulaValue2 OneElement()
		{
			// A null element from the source is passed through as null, not wrapped.
			FormulaValue2 element = source.OneElement();
			if (element == null)
			{
				return null;
			}
			return new ArrayRange(element, IsVertical() ? 1 : source.Rows(), IsVertical() ? source.Columns() : 1, Layout(), Order(), false);
		}

		[SpecialName]
		public override bool IsEmpty()
		{
			return source.IsEmpty();
		}

		/// <summary>
		/// Places position one step before the first entry in walking order: firstIndex - 1
		/// forward, lastIndex + 1 flipped, or -1 for an empty source. Without loaded bounds it
		/// falls back to -1, or to the row or column count when flipped.
		/// </summary>
		public override void Reset()
		{
			// Bounds are loaded here only once the source reports HasCurrent.
			if (lastIndex < -1 && source.HasCurrent())
			{
				LoadBounds();
			}
			if (lastIndex > -2)
			{
				if (lastIndex == -1)
				{
					position = -1;
				}
				else
				{
					position = (IsFlipped() ? (lastIndex + 1) : (firstIndex - 1));
				}
			}
			else
			{
				position = (IsFlipped() ? (IsVertical() ? source.Rows() : source.Columns()) : (-1));
			}
		}

		/// <summary>
		/// With bounds loaded, it steps one index and stops once it leaves firstIndex..lastIndex.
		/// Without bounds, a flipped walk counts down to 0 and a forward horizontal walk stops at
		/// source.Columns(). A forward vertical walk asks the source and jumps to the source's
		/// CurrentRow, which may skip rows.
		/// </summary>
		public override bool MoveNext()
		{
			if (lastIndex < -1 && source.HasCurrent())
			{
				LoadBounds();
			}
			if (lastIndex > -2)
			{
				if (IsFlipped())
				{
					position--;
					return position >= firstIndex;
				}
				position++;
				return position <= lastIndex;
			}
			if (IsFlipped())
			{
				position--;
				return position > -1;
			}
			position++;
			if (IsVertical())
			{
				if (position >= source.Rows() || !source.HasElement(position, 0))
				{
					return false;
				}
				position = source.CurrentRow();
				return true;
			}
			return position < source.Columns();
		}

		/// <summary>
		/// Moves position to the requested entry, given in view coordinates, and reports whether it
		/// exists. Flipped requests are mirrored with n - k - 1; a mirrored index past lastIndex is
		/// clamped to lastIndex, and one before firstIndex fails. Forward requests before
		/// firstIndex start at firstIndex, and requests beyond lastIndex fail.
		/// </summary>
		public override bool HasElement(int row, int column)
		{
			if (lastIndex < -1 && source.HasCurrent())
			{
				LoadBounds();
			}
			if (IsVertical())
			{
				if (lastIndex > -2)
				{
					if (lastIndex == -1)
					{
						return false;
					}
					if (IsFlipped())
					{
						row = source.Rows() - row - 1;
						if (row < firstIndex)
						{
							return false;
						}
						if (row > lastIndex)
						{
							position = lastIndex;
						}
						else
						{
							position = row;
						}
						return true;
					}
					if (row > lastIndex)
					{
						return false;
					}
					if (row < firstIndex)
					{
						row = firstIndex;
					}
					// Vertical forward lookups go through the source, so position lands on the
					// source's CurrentRow, which can be a later row than the one requested.
					if (!source.HasElement(row, 0))
					{
						return false;
					}
					position = source.CurrentRow();
					return true;
				}
				if (IsFlipped())
				{
					row = source.Rows() - row - 1;
					if (row < 0)
					{
						return false;
					}
					position = row;
					return true;
				}
				if (row >= source.Rows())
				{
					return false;
				}
				if (!source.HasElement(row, 0))
				{
					return false;
				}
				position = source.CurrentRow();
				return true;
			}
			if (lastIndex > -2)
			{
				if (lastIndex == -1)
				{
					return false;
				}
				if (IsFlipped())
				{
					column = source.Columns() - column - 1;
					if (column < firstIndex)
					{
						return false;
					}
					if (column > lastIndex)
					{
						position = lastIndex;
					}
					else
					{
						position = column;
					}
					return true;
				}
				if (column > lastIndex)
				{
					return false;
				}
				// Horizontal forward lookups are clamped to firstIndex without asking the source.
				if (column < firstIndex)
				{
					position = firstIndex;
				}
				else
				{
					position = column;
				}
				return true;
			}
			if (IsFlipped())
			{
				column = source.Columns() - column - 1;
				if (column < 0)
				{
					return false;
				}
				position = column;
				return true;
			}
			if (column >= source.Columns())
			{
				return false;
			}
			position = column;
			return true;
		}

		public override bool HasIndex(int index)
		{
			if (IsVertical())
			{
				return HasElement(index, 0);
			}
			return HasElement(0, index);
		}

		/// <summary>
		/// Unlike position, row and column here are view indices. A flipped view mirrors them to
		/// source row n - row - 1 or column n - column - 1.
		/// </summary>
		public override FormulaValue2 GetElement(int row, int column)
		{
			if (IsVertical())
			{
				if (source.IsRowVector())
				{
					return source.GetElement(IsFlipped() ? (source.Rows() - row - 1) : row, 0);
				}
				return ArrayWrapper.Create(new ExternSheetRef(Layout(), Order(), source, IsFlipped() ? (source.Rows() - row - 1) : row));
			}
			if (source.IsColumnVector())
			{
				return source.GetElement(0, IsFlipped() ? (source.Columns() - column - 1) : column);
			}
			return ArrayWrapper.Create(new ColumnIterator(Layout(), Order(), source, IsFlipped() ? (source.Columns() - column - 1) : column));
		}

		/// <summary>
		/// A view that reports IsColumnVector returns itself; otherwise the entry at that row is
		/// wrapped in a new ArrayReference.
		/// </summary>
		public override Cursor2 Row(int row)
		{
			if (IsColumnVector())
			{
				return this;
			}
			return new ArrayReference(GetElement(row, 0), Layout(), Order(), source.IsContiguous());
		}

		public override Cursor2 Column(int column)
		{
			if (IsRowVector())
			{
				return this;
			}
			return new ArrayReference(GetElement(0, column), Layout(), Order(), source.IsContiguous());
		}

		/// <summary>
		/// A non-array value can match only when each entry is a single source value. An ArrayRange
		/// matches only if it has the shape of one entry (1 × Columns when vertical, Rows × 1 when
		/// horizontal) and the source contains its underlying source.
		/// </summary>
		public override bool ContainsElement(FormulaValue2 value)
		{
			if (value.GetKind() != FormulaValueKind.Array || !(value is ArrayRange range))
			{
				if (IsVertical())
				{
					if (source.IsRowVector())
					{
						return source.ContainsElement(value);
					}
				}
				else if (source.IsColumnVector())
				{
					return source.ContainsElement(value);
				}
				return false;
			}
			if (IsVertical())
			{
				return range.RowCount() == 1 && range.ColumnCount() == source.Columns() && source.ContainsElement(range.Source());
			}
			return range.ColumnCount() == 1 && range.RowCount() == source.Rows() && source.ContainsElement(range.Source());
		}

		[SpecialName]
		public override bool IsReversed()
		{
			return source.IsReversed();
		}

		[SpecialName]
		public override void IsReversed(bool value)
		{
			source.IsReversed(value);
		}

		[SpecialName]
		public override bool IsContiguous()
		{
			return source.IsContiguous();
		}

		[SpecialName]
		public override bool IsValid()
		{
			return source.IsValid();
		}

		[SpecialName]
		public override void SetSorted(bool value)
		{
			source.SetSorted(value);
		}

		public override void Prepare(EvalContext3 context)
		{
			source.Prepare(context);
		}

		/// <summary>
		/// Flipped views throw CellsException with UnsupportedFeature; otherwise the call goes
		/// straight to the source.
		/// </summary>
		public override bool TryGetBounds(EvalContext3 context, int[] bounds)
		{
			if (IsFlipped())
			{
				throw new CellsException(ExceptionType.UnsupportedFeature, StringTable.Get(-301225401));
			}
			return source.TryGetBounds(context, bounds);
		}

		public override bool TryGetIndices(EvalContext3 context, int[] indices)
		{
			if (IsFlipped())
			{
				throw new CellsException(ExceptionType.UnsupportedFeature, StringTable.Get(-301225401));
			}
			return source.TryGetIndices(context, indices);
		}

		/// <summary>
		/// Keeps the same source and axis and toggles only the flipped flag.
		/// </summary>
		public override Cursor2 AsColumnMajor()
		{
			return new FlippedRange(source, Layout(), Order(), IsVertical(), !IsFlipped());
		}

		public override Cursor2 AsRowMajor()
		{
			// Uses the source's AsRowMajor, toggles the vertical flag and keeps the flipped flag.
			return new FlippedRange(source.AsRowMajor(), Layout(), Order(), !IsVertical(), IsFlipped());
		}

		/// <summary>
		/// Returns this when slicing leaves the source unchanged, which keeps the cached bounds.
		/// Otherwise it builds a new view with the same flags, taking layout and order from the
		/// sliced source.
		/// </summary>
		public override Cursor2 Slice(EvalContext3 context)
		{
			Cursor2 sliced = source.Slice(context);
			if (sliced == source)
			{
				return this;
			}
			return new FlippedRange(sliced, IsVertical(), IsFlipped());
		}

		public override Cursor2 Transpose()
		{
			Cursor2 transposed = source.Transpose();
			// A null transpose from the source gives null instead of a wrapper.
			if (transposed == null)
			{
				return null;
			}
			return new FlippedRange(transposed, IsVertical(), IsFlipped());
		}

		public override Cursor2 Diagonal(EvalContext3 context)
		{
			return new FlippedRange(source.Diagonal(context), IsVertical(), IsFlipped());
		}
	}
}
