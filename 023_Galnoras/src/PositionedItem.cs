/*
 * Generic base for items located in a scanned document. It stores a wrapped value, an Index fixed
 * at construction, a flag, and a replaceable table position. CopyPosition writes table, row and
 * cell into the item's own TablePosition instead of sharing the source object.
 */
using Galnoras.Engine.Documents.TemplateCreators.Words;
using System;

internal abstract class PositionedItem<T>
{
	private T value;

	private int index;

	private bool flagged;

	private TablePosition position;

	protected PositionedItem(int index, bool flagged)
	{
		this.SetIndex(index);
		this.SetFlagged(flagged);
		// Every item gets its own TablePosition, so CopyPosition always has an object to write
		// into.
		this.Position(new TablePosition());
	}

	protected PositionedItem(int index) : this(index, false)
	{
	}

	public T GetValue()
	{
		return this.value;
	}

	protected void SetValue(T value)
	{
		this.value = value;
	}

	public int Index()
	{
		return this.index;
	}

	private void SetIndex(int index)
	{
		this.index = index;
	}

	protected bool IsFlagged()
	{
		return this.flagged;
	}

	private void SetFlagged(bool flagged)
	{
		this.flagged = flagged;
	}

	public TablePosition Position()
	{
		return this.position;
	}

	public void Position(TablePosition position)
	{
		this.position = position;
	}

	public void CopyPosition(TablePosition source)
	{
		// Copying the members one by one means later changes to the source object do not alter
		// this item's position.
		this.Position().Table = source.Table;
		this.Position().Row = source.Row;
		this.Position().Cell = source.Cell;
	}

	public override string ToString()
	{
		// The flag suffix is appended only for flagged items.
		string text = string.Format(StringResolver.DecodeString(-573992777), this.GetValue(), this.Index(), this.Position());
		if (this.IsFlagged())
		{
			text += StringResolver.DecodeString(-573992803);
		}
		return text;
	}
}
