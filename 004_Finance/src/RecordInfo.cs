/*
 * Holds a level, a row count, a start and end column and a list of items. The level and columns
 * are stored in narrower types than their setters accept.
 */
using System.Collections;

internal sealed class RecordInfo
{
	private byte level;

	private int rowCount;

	private short startColumn;

	private short endColumn;

	private ArrayList items;

	internal RecordInfo(int level)
	{
		// The cast keeps only the low 8 bits, so a level of 300 is stored as 44.
		this.level = (byte)level;
		items = new ArrayList();
	}

	internal byte GetLevel()
	{
		return level;
	}

	internal void SetLevel(byte value)
	{
		level = value;
	}

	public ArrayList GetItems()
	{
		return items;
	}

	/// <summary>
	/// The list is shared by reference, so changes made through the list returned by GetItems show
	/// up here.
	/// </summary>
	public void SetItems(ArrayList value)
	{
		items = value;
	}

	internal int GetRowCount()
	{
		return rowCount;
	}

	internal void SetRowCount(int value)
	{
		rowCount = value;
	}

	internal int GetStartColumn()
	{
		return startColumn;
	}

	internal void SetStartColumn(int value)
	{
		// The cast to short wraps values outside its range: 40000 is stored as -25536.
		// SetEndColumn does the same.
		startColumn = (short)value;
	}

	internal int GetEndColumn()
	{
		return endColumn;
	}

	internal void SetEndColumn(int value)
	{
		endColumn = (short)value;
	}
}
