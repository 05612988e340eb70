/*
 * Presents an ArrayList of FormulaValue2[] rows as a grid of formula values. Each row is one
 * array, a row may be null, and rows may differ in length. Row queries answer 0 or null for a null
 * row. The cell accessors cast the row and index into it directly, so they need a non-null row and
 * an in-range column.
 */
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells
{
	internal sealed class ArrayListDataSource : ArrayGrid
	{
		private readonly ArrayList items;

		public ArrayListDataSource(ArrayList rows)
		{
			items = rows;
		}

		internal ArrayList GetItems()
		{
			return items;
		}

		public int RowCount()
		{
			return items.Count;
		}

		public int GetMaxColumnCount()
		{
			int max = 0;
			// Every element must be a FormulaValue2[] or null, because any other type makes the
			// foreach cast throw. An empty list, or a list of only null rows, gives 0.
			foreach (FormulaValue2[] item in items)
			{
				if (item != null && item.Length > max)
				{
					max = item.Length;
				}
			}
			return max;
		}

		public int GetRowWidth(int row)
		{
			if (items[row] != null)
			{
				return ((FormulaValue2[])items[row]).Length;
			}
			return 0;
		}

		public IGridBuffer GetRowValues(int row)
		{
			if (items[row] != null)
			{
				return new TermList((FormulaValue2[])items[row]);
			}
			return null;
		}

		public ValueKind GetRowType(int row)
		{
			return ValueKind.Array;
		}

		public bool IsSameSource(ArrayGrid other)
		{
			// Two sources match only when they wrap the very same ArrayList instance; equal
			// contents are not enough.
			return other is ArrayListDataSource && ((ArrayListDataSource)other).items == items;
		}

		public bool CellEquals(int row, int column, FormulaValue2 value)
		{
			// The stored cell is passed to the given value's null-compatibility check, so a null
			// row throws here rather than comparing false.
			return value.IsNullCompatible(((FormulaValue2[])items[row])[column]);
		}

		public FormulaValue2 GetCell(int row, int column)
		{
			return ((FormulaValue2[])items[row])[column];
		}

		public Token2 GetCellResult(int row, int column, EvalContext2 context)
		{
			return ((FormulaValue2[])items[row])[column].GetTypeInfo(context);
		}

		public object GetCellObject(int row, int column, EvalContext3 context)
		{
			return ((FormulaValue2[])items[row])[column].GetValueFor(context);
		}

		public void AppendCell(int row, int column, StringBuilder builder, FormatOptions options)
		{
			((FormulaValue2[])items[row])[column].AppendTo(builder, options);
		}
	}
}
