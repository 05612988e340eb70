using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Layout tree node with no validation. Every number defaults to zero, and format, style and
/// children default to null.
/// </summary>
internal sealed class LayoutNode : ILayoutNode
{
	private int depth;

	private int priority;

	private List<ILayoutNode> children;

	private int rowIndex;

	private int columnIndex;

	private ITextStyle format;

	private float offsetX;

	private float offsetY;

	private NodeStyle style;

	[SpecialName]
	public int GetDepth()
	{
		return depth;
	}

	[SpecialName]
	public void SetDepth(int value)
	{
		this.depth = value;
	}

	[SpecialName]
	public int GetPriority()
	{
		return priority;
	}

	[SpecialName]
	public void SetPriority(int value)
	{
		this.priority = value;
	}

	[SpecialName]
	public List<ILayoutNode> GetChildren()
	{
		// Returns the list itself, so adding to it changes this node's children. It is null until
		// SetChildren is called.
		return children;
	}

	[SpecialName]
	public void SetChildren(List<ILayoutNode> value)
	{
		this.children = value;
	}

	[SpecialName]
	public int GetRowIndex()
	{
		return rowIndex;
	}

	[SpecialName]
	public void SetRowIndex(int value)
	{
		this.rowIndex = value;
	}

	[SpecialName]
	public int GetColumnIndex()
	{
		return columnIndex;
	}

	[SpecialName]
	public void SetColumnIndex(int value)
	{
		this.columnIndex = value;
	}

	[SpecialName]
	public ITextStyle GetFormat()
	{
		return format;
	}

	[SpecialName]
	public void SetFormat(ITextStyle value)
	{
		format = value;
	}

	[SpecialName]
	public float GetOffsetX()
	{
		return offsetX;
	}

	[SpecialName]
	public void SetOffsetX(float value)
	{
		this.offsetX = value;
	}

	[SpecialName]
	public float GetOffsetY()
	{
		return offsetY;
	}

	[SpecialName]
	public void SetOffsetY(float value)
	{
		this.offsetY = value;
	}

	public NodeStyle GetStyle()
	{
		return style;
	}

	public void SetStyle(NodeStyle value)
	{
		style = value;
	}
}
