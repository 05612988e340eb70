/*
 * Holds a table as a list of rows, each a list of cells that collect linked nodes. Column widths
 * are measured by counting text elements, meaning user-perceived characters, in the names of each
 * cell's named nodes. The grid is itself a linked node with next and previous links and a flag,
 * and it passes itself to a visitor through VisitTable. Width lists are rebuilt from the current
 * rows on every call.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

internal sealed class ColumnGrid : ILinkedNode
{
	internal sealed class Row2
	{
		private readonly List<Cell2> cells = new List<Cell2>();

		public List<Cell2> GetCells()
		{
			return cells;
		}

		/// <summary>
		/// The cell keeps the indices passed in; nothing compares them with the cell's actual place
		/// in the row.
		/// </summary>
		public Cell2 AddCell(int rowIndex, int colIndex)
		{
			Cell2 cell = new Cell2(rowIndex, colIndex);
			GetCells().Add(cell);
			return cell;
		}
	}

	internal sealed class Cell2 : IElementList
	{
		private readonly int row;

		private readonly int column;

		private readonly List<ILinkedNode> items;

		public Cell2(int rowIndex, int colIndex)
		{
			row = rowIndex;
			column = colIndex;
			items = new List<ILinkedNode>();
		}

		public int GetWidth()
		{
			return row;
		}

		public int GetHeight()
		{
			return column;
		}

		[SpecialName]
		public List<ILinkedNode> GetItems()
		{
			return items;
		}

		/// <summary>
		/// When items exist, the new element's next link is set to the current last item and that
		/// item's previous link to the new element, and only then is the element appended at the
		/// end.
		/// </summary>
		public void AddItem(ILinkedNode element)
		{
			if (checked(GetItems().Count) != 0)
			{
				element.SetNext(GetItems()[checked(GetItems().Count - 1)]);
				GetItems()[checked(GetItems().Count - 1)].SetPrevious(element);
			}
			GetItems().Add(element);
		}

		/// <summary>
		/// Places the element at the front of the list; when items exist, the current first item's
		/// next link points to the element and the element's previous link points to that item.
		/// </summary>
		public void RemoveItem(ILinkedNode element)
		{
			checked
			{
				if (GetItems().Count > 0)
				{
					ILinkedNode first = GetItems()[0];
					first.SetNext(element);
					element.SetPrevious(first);
				}
				GetItems().Insert(0, element);
			}
		}

		public void Accept(IEventSink2 sink)
		{
			sink.Accept(this);
		}

		/// <summary>
		/// Counting text elements means a letter followed by a combining accent counts as one;
		/// items that are not INamedNode add nothing, so names "ab" and "c" give 3.
		/// </summary>
		public int CountTextElements()
		{
			int num2 = 0;
			foreach (ILinkedNode item in GetItems())
			{
				INamedNode namedNode = item as INamedNode;
				if (namedNode != null)
				{
					TextElementEnumerator textElements = StringInfo.GetTextElementEnumerator(namedNode.GetName());
					while (textElements.MoveNext())
					{
						num2++;
					}
				}
			}
			return num2;
		}
	}

	private bool flagged;

	private readonly List<Row2> rows;

	private ILinkedNode next;

	private ILinkedNode previous;

	public ColumnGrid()
	{
		rows = new List<Row2>();
	}

	public bool GetFlagged()
	{
		return flagged;
	}

	public void SetFlagged(bool value)
	{
		flagged = value;
	}

	public List<Row2> GetRows()
	{
		return rows;
	}

	/// <summary>
	/// The list starts with one zero per cell of the first row and grows while cells are read.
	/// Rows of lengths 3 and 1 give three entries, each the widest cell in its column.
	/// </summary>
	public List<int> GetColumnMaxWidths()
	{
		int num = default(int);
		checked
		{
			List<int> list = new List<int>();
			int num2 = 0;
			// With no rows the upper bound is -1, the loop does not run and the list starts empty.
			int num3 = (GetRows().Count > 0 ? GetRows()[0].GetCells().Count : 0) - 1;
			for (int i = num2; i <= num3; i++)
			{
				list.Add(0);
			}
			foreach (Row2 item in GetRows())
			{
				int num4 = 0;
				int num5 = item.GetCells().Count - 1;
				for (int j = num4; j <= num5; j++)
				{
					num = item.GetCells()[j].CountTextElements();
					// A row longer than every earlier row appends a zero for the new column before
					// the comparison.
					if (j >= list.Count)
					{
						list.Add(0);
					}
					if (num > list[j])
					{
						list[j] = num;
					}
				}
			}
			return list;
		}
	}

	/// <summary>
	/// Reads only the first row and ignores the rest; with no rows, indexing row 0 throws.
	/// </summary>
	public List<int> GetFirstRowWidths()
	{
		checked
		{
			int num = GetRows()[0].GetCells().Count;
			List<int> list = new List<int>();
			int num2 = 0;
			int num3 = num - 1;
			for (int i = num2; i <= num3; i++)
			{
				list.Add(0);
			}
			int num4 = 0;
			int num5 = num - 1;
			for (int j = num4; j <= num5; j++)
			{
				Cell2 cell = GetRows()[0].GetCells()[j];
				list[j] = cell.CountTextElements();
			}
			return list;
		}
	}

	public Row2 AddRow()
	{
		Row2 row = new Row2();
		GetRows().Add(row);
		return row;
	}

	[SpecialName]
	public ILinkedNode GetNext()
	{
		return next;
	}

	[SpecialName]
	public void SetNext(ILinkedNode value)
	{
		next = value;
	}

	[SpecialName]
	public ILinkedNode GetPrevious()
	{
		return previous;
	}

	[SpecialName]
	public void SetPrevious(ILinkedNode value)
	{
		previous = value;
	}

	/// <summary>
	/// The visitor receives this grid through VisitTable.
	/// </summary>
	public void Accept(IVisitor8 visitor)
	{
		visitor.VisitTable(this);
	}
}
