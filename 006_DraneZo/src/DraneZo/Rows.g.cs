using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo
{
	public sealed class Rows : IEnumerable<Row>, IEnumerable
	{
		private List<Row> rows;

		public int Count => rows.Count;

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
			rows = new List<Row>();
		}

		public Row Add()
		{
			Row row = new Row();
			rows.Add(row);
			return row;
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
			return rows.GetEnumerator();
		}

		public IEnumerator<Row> GetEnumerator()
		{
			return rows.GetEnumerator();
		}

		public void Dispose()
		{
		}

		internal double MeasureHeight(Table table, Page page, double width, double offset)
		{
			double num = 0.0;
			for (int i = 0; i < Count; i++)
			{
				Row row = this[i];
				num += row.hgra(table, page, width, offset);
			}
			return num;
		}
	}
}
