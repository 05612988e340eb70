/*
 * Holds one table's column walkers and column spans, plus two lazily created lists of rows of
 * graphics states, a kind and an index.
 */
using System.Collections.Generic;

internal sealed class TableBlock2 : StatusDescriptor
{
	private IntVector3 kind;

	private int index;

	private List<TreeWalker> columns;

	private List<ColumnSpan> spans;

	private List<List<IGraphicsState2>> cellRows;

	private List<List<IGraphicsState2>> extraRows;

	public TableBlock2(int id, IntVector3 kind, int index, NodeBase6 parent, bool flag)
		: base(id, parent, flag)
	{
		this.kind = kind;
		this.index = index;
		columns = new List<TreeWalker>();
		spans = new List<ColumnSpan>();
	}

	/// <summary>
	/// Copies the given lists into new ones, so later adds here don't change the caller's lists;
	/// kind becomes None and index 0.
	/// </summary>
	public TableBlock2(int id, List<TreeWalker> columns, List<ColumnSpan> spans, NodeBase6 parent, bool flag)
		: base(id, parent, flag)
	{
		kind = IntVector3.None;
		index = 0;
		this.columns = new List<TreeWalker>(columns);
		this.spans = new List<ColumnSpan>(spans);
	}

	/// <summary>
	/// Returns the live list, so changes made through it show up in HasColumns.
	/// </summary>
	public List<TreeWalker> GetColumns()
	{
		return columns;
	}

	public List<ColumnSpan> GetSpans()
	{
		return spans;
	}

	public bool HasColumns()
	{
		return columns.Count > 0;
	}

	public bool HasSpans()
	{
		return spans.Count > 0;
	}

	public void AddCellRow(List<IGraphicsState2> row)
	{
		// Row lists start null, so GetCellRows and GetExtraRows return null until the first add.
		if (cellRows == null)
		{
			cellRows = new List<List<IGraphicsState2>>();
		}
		cellRows.Add(row);
	}

	public List<List<IGraphicsState2>> GetCellRows()
	{
		return cellRows;
	}

	public void AddExtraRow(List<IGraphicsState2> row)
	{
		if (extraRows == null)
		{
			extraRows = new List<List<IGraphicsState2>>();
		}
		extraRows.Add(row);
	}

	public List<List<IGraphicsState2>> GetExtraRows()
	{
		return extraRows;
	}

	public IntVector3 GetKind()
	{
		return kind;
	}

	public void SetKind(IntVector3 value)
	{
		kind = value;
	}

	public int GetIndex()
	{
		return index;
	}
}
