/*
 * Caches Cell objects for one row in a singly linked list kept in most-recently-used order, with
 * at most capacity nodes. Each lookup walks from the head and moves a hit to the front. On a miss
 * it either pushes a new node at the front or, once the walk reaches the capacity-th node,
 * recycles that node and drops everything after it. GetCellOrCreate leaves creation and validation
 * to the base class's InsertCell and TrySetCell, while AddCell and Reset remove nodes.
 */
using Aspose.Cells;

internal sealed class RowCellCache : RowCellCursor
{
	private readonly int capacity;

	private CellNode head;

	private int currentIndex;

	internal RowCellCache(int capacity, Row row)
		: base(row)
	{
		this.capacity = capacity;
		// -1 marks that no index has been set yet; GetCount returns this value unchanged.
		currentIndex = -1;
	}

	public override int GetCount()
	{
		return currentIndex;
	}

	public override void SetCurrentIndex(int index)
	{
		currentIndex = index;
	}

	public override void Reset()
	{
		head = null;
	}

	public override Cell GetCell(int index)
	{
		if (head == null)
		{
			// With an empty list the column is not looked up; the new cell is created from the
			// storage index alone.
			head = new CellNode();
			head.Cell = new Cell(CurrentRow, index);
			return head.Cell;
		}
		int num = CurrentRow.ColumnMap.GetColumnAt(index);
		if (head.Cell.Column == num)
		{
			head.Cell.StorageIndex = index;
			// A hit is pointed at the new storage index and its flags are merged with mask 7, so
			// the same Cell object follows the new index.
			head.Cell.StateFlags = CurrentRow.ColumnMap.MergeFlags(index, head.Cell.StateFlags, 7);
			return head.Cell;
		}
		CellNode previous = head;
		CellNode node = head.Next;
		// num2 is the position of the node being examined, with head at 1. With capacity 3, the
		// second node is checked at 2, and the third (3) is recycled unless it matches, which
		// keeps the list at three entries.
		int num2 = 2;
		while (true)
		{
			if (node == null)
			{
				node = new CellNode();
				node.Cell = new Cell(CurrentRow, index);
				node.Next = head;
				head = node;
				return head.Cell;
			}
			if (node.Cell.Column == num)
			{
				previous.Next = node.Next;
				node.Next = head;
				head = node;
				head.Cell.StorageIndex = index;
				head.Cell.StateFlags = CurrentRow.ColumnMap.MergeFlags(index, head.Cell.StateFlags, 7);
				return head.Cell;
			}
			if (num2 >= capacity)
			{
				previous.Next = null;
				node.Cell = new Cell(CurrentRow, index);
				node.Next = head;
				head = node;
				return head.Cell;
			}
			previous = node;
			node = node.Next;
			num2++;
		}
	}

	public override Cell FindCell(int column)
	{
		if (head == null)
		{
			return null;
		}
		if (head.Cell.Column == column)
		{
			return head.Cell;
		}
		CellNode previous = head;
		for (CellNode node = head.Next; node != null; node = node.Next)
		{
			if (node.Cell.Column == column)
			{
				previous.Next = node.Next;
				node.Next = head;
				head = node;
				return head.Cell;
			}
			previous = node;
		}
		return null;
	}

	public override Cell GetCellOrCreate(int column, bool create, bool check)
	{
		if (head == null)
		{
			Cell cell = InsertCell(column, -1, create, check);
			if (cell == null)
			{
				return null;
			}
			head = new CellNode();
			head.Cell = cell;
			return head.Cell;
		}
		if (head.Cell.Column == column)
		{
			if (TrySetCell(head.Cell, column, create, check))
			{
				return head.Cell;
			}
			// When TrySetCell rejects the head, that node is dropped from the cache and null is
			// returned.
			head = head.Next;
			return null;
		}
		CellNode previous = head;
		CellNode node = head.Next;
		int num = 2;
		while (true)
		{
			if (node == null)
			{
				Cell cell = InsertCell(column, -1, create, check);
				if (cell == null)
				{
					return null;
				}
				node = new CellNode();
				node.Next = head;
				node.Cell = cell;
				head = node;
				return cell;
			}
			if (node.Cell.Column == column)
			{
				if (TrySetCell(node.Cell, column, create, check))
				{
					previous.Next = node.Next;
					node.Next = head;
					head = node;
					return head.Cell;
				}
				previous.Next = node.Next;
				return null;
			}
			if (num >= capacity)
			{
				// If InsertCell returns null here, the list is left unchanged and nothing is
				// evicted.
				Cell cell = InsertCell(column, -1, create, check);
				if (cell == null)
				{
					return null;
				}
				previous.Next = null;
				node.Cell = cell;
				node.Next = head;
				head = node;
				return cell;
			}
			previous = node;
			node = node.Next;
			num++;
		}
	}

	public override void AddCell(Cell cell)
	{
		if (head == null)
		{
			return;
		}
		// Unlinks the node holding this cell, if there is one. The cell itself is not touched, and
		// a cell not in the list leaves the list as it is.
		if (head.Cell == cell)
		{
			head = head.Next;
			return;
		}
		CellNode previous = head;
		for (CellNode node = head.Next; node != null; node = node.Next)
		{
			if (node.Cell == cell)
			{
				previous.Next = node.Next;
				break;
			}
			previous = node;
		}
	}

	private sealed class CellNode
	{
		internal CellNode Next;

		internal Cell Cell;
	}
}
