/*
 * Keeps an ordered list of Row objects behind a thin wrapper. Indexing, adding, removing and
 * enumeration all pass straight to the inner list, so its ordering and range rules apply
 * unchanged. MeasureTotalHeight walks the rows in index order and adds up what each row reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;

namespace DraneZo;

public sealed class Rows : IEnumerable<Row>, IEnumerable
{
	private List<Row> rows = new List<Row>();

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

	/// <summary>
	/// Starts at zero and adds each row's hjjp result for the same table, page, x and y, so an
	/// empty collection yields 0.0.
	/// </summary>
	internal double MeasureTotalHeight(Table table, Page page, double x, double y)
	{
		double num = 0.0;
		for (int i = 0; i < Count; i++)
		{
			Row row = this[i];
			num += row.hjjp(table, page, x, y);
		}
		return num;
	}
}
