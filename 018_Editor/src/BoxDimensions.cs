/// <summary>
/// Position, span and horizontal padding of a table cell box.
/// </summary>
internal sealed class BoxDimensions
{
	/// <summary>
	/// Start position is signed, while spans and paddings are unsigned, so those can never go below
	/// zero.
	/// </summary>
	private int startRow;
	private int startColumn;
	private uint rowSpan;
	private uint columnSpan;
	private uint leftPadding;
	private uint rightPadding;

	/// <summary>
	/// Every field stays zero until its setter is called.
	/// </summary>
	public BoxDimensions()
	{
	}

	public int GetStartRow()
	{
		return startRow;
	}

	public void SetStartRow(int value)
	{
		startRow = value;
	}

	public int GetStartColumn()
	{
		return startColumn;
	}

	public void SetStartColumn(int value)
	{
		startColumn = value;
	}

	public uint GetRowSpan()
	{
		return rowSpan;
	}

	public void SetRowSpan(uint value)
	{
		rowSpan = value;
	}

	public uint GetColumnSpan()
	{
		return columnSpan;
	}

	public void SetColumnSpan(uint value)
	{
		columnSpan = value;
	}

	public uint GetLeftPadding()
	{
		return leftPadding;
	}

	public void SetLeftPadding(uint value)
	{
		leftPadding = value;
	}

	public uint GetRightPadding()
	{
		return rightPadding;
	}

	public void SetRightPadding(uint value)
	{
		rightPadding = value;
	}
}
