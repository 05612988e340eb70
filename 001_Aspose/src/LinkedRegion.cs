/*
 * One node in a singly linked chain of regions. Each node holds a parent index, depth, first row,
 * tree node and column span, which SetRegion assigns together.
 */
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class LinkedRegion : ILinkedNode
{
	private ILinkedNode next;

	private CellCollection cells;

	private TreeNode node;

	private int firstRow;

	/// <summary>
	/// Stays at -1 until SetRegion assigns a parent.
	/// </summary>
	private int parentIndex = -1;

	private int depth;

	private int firstColumn;

	private int lastColumn;

	public LinkedRegion(Cells source)
	{
		cells = source.GetCellCollection();
	}

	public int GetFirstRow()
	{
		return firstRow;
	}

	public int GetFirstColumn()
	{
		return firstColumn;
	}

	public int GetLastColumn()
	{
		return lastColumn;
	}

	public int GetParentIndex()
	{
		return parentIndex;
	}

	public int GetDepth()
	{
		return depth;
	}

	public void SetRegion(int parent, int level, int row, TreeNode treeNode, int startColumn, int endColumn)
	{
		parentIndex = parent;
		depth = level;
		firstRow = row;
		node = treeNode;
		firstColumn = startColumn;
		lastColumn = endColumn;
	}

	/// <summary>
	/// Stores the link first, then walks the new chain and throws a limitation CellsException if
	/// the walk reaches this node, which rejects cycles. The link is already stored when the
	/// exception is thrown.
	/// </summary>
	public void SetNext(ILinkedNode value)
	{
		next = value;
		while (value != null)
		{
			if (value == this)
			{
				throw new CellsException(ExceptionType.Limitation, StringTable.Get(-301394007));
			}
			value = value.GetNext();
		}
	}

	public ILinkedNode GetNext()
	{
		return next;
	}
}
