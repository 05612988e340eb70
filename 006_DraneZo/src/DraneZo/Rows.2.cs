/*
 * Keeps a table's rows in a list and provides adding, removal, indexed access and enumeration in
 * order. MeasureTotalHeight sums each row's measured height.
 */
using System.Collections;
using System.Collections.Generic;
namespace DraneZo
{
	/// <summary>
	/// Row collection for Table object
	/// </summary>
	public sealed class Rows : IEnumerable<Row>, IEnumerable
	{
		private List<Row> _rows = new List<Row>();

		/// <summary>
		/// Creates an empty row, appends it and returns it for setup.
		/// </summary>
		public Row Add()
		{
			Row row = new Row();
			_rows.Add(row);
			return row;
		}

		public void Add(Row row)
		{
			_rows.Add(row);
		}

		public int IndexOf(Row row)
		{
			return _rows.IndexOf(row);
		}

		public void Remove(Row row)
		{
			_rows.Remove(row);
		}

		public void RemoveAt(int index)
		{
			_rows.RemoveAt(index);
		}

		public void RemoveRange(int index, int count)
		{
			_rows.RemoveRange(index, count);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _rows.GetEnumerator();
		}

		public IEnumerator<Row> GetEnumerator()
		{
			return _rows.GetEnumerator();
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Every row is measured against the same height and bottomlimit, not stacked. A row
		/// spanning later rows can raise their MinRowHeight before they are measured.
		/// </summary>
		internal double MeasureTotalHeight(Table table, Page page, double height, double bottomlimit)
		{
			double num = 0.0;
			for (int i = 0; i < Count; i++)
			{
				Row row = this[i];
				num += row.MeasureHeight(table, page, height, bottomlimit);
			}
			return num;
		}

		public int Count
		{
			get
			{
				return _rows.Count;
			}
		}

		/// <summary>
		/// Rows[index]
		/// </summary>
		public Row this[int index]
		{
			get
			{
				return _rows[index];
			}
			set
			{
				_rows[index] = value;
			}
		}
	}
}
