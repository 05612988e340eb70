/*
 * Holds an ordered list of Row objects. You can add, replace, look up, remove and enumerate rows
 * by position or by reference. Measure walks the rows in index order and adds up what each row
 * reports for one table, page and size.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo
{
	public sealed class Rows : IEnumerable<Row>, IEnumerable
	{
		private List<Row> rows = new List<Row>();

		public int Count
		{
			get
			{
				return rows.Count;
			}
		}

		public Row this[int index]
		{
			get
			{
				return rows[index];
			}
			set
			{
				rows[index] = value;
			}
		}

		public Rows()
		{
		}

		public Row Add()
		{
			Row val = new Row();
			rows.Add(val);
			return val;
		}

		public void Add(Row row)
		{
			rows.Add(row);
		}

		public int IndexOf(Row row)
		{
			return rows.IndexOf(row);
		}

		public void Remove(Row row)
		{
			rows.Remove(row);
		}

		public void RemoveAt(int index)
		{
			rows.RemoveAt(index);
		}

		public void RemoveRange(int index, int count)
		{
			rows.RemoveRange(index, count);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)rows.GetEnumerator();
		}

		public IEnumerator<Row> GetEnumerator()
		{
			return rows.GetEnumerator();
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// The total starts at 0.0, so an empty collection measures 0. The same table, page, width
		/// and height go to every row's hjbt. For example, two rows that return 12.5 and 7.5 give
		/// 20.
		/// </summary>
		internal double Measure(Table table, Page page, double width, double height)
		{
			double num = 0.0;
			int num2 = 0;
			while (num2 < Count)
			{
				Row val2 = this[num2];
				num = num + val2.hjbt(table, page, width, height);
				num2++;
			}
			return num;
		}
	}
}
