/*
 * Holds one PositionedItemList built with 1024f / calCtx, e.g. 256 for calCtx 4. The division is
 * in float, so calCtx 0 gives infinity, not an exception.
 */
#pragma warning disable CS1591 // Suppress XML comment warnings for internal classes
#pragma warning disable CS0108 // Suppress new keyword warnings
#pragma warning disable CS0114 // Suppress virtual method hiding warnings

internal sealed class TableHolder
{
	private readonly PositionedItemList table;

	public TableHolder(int calCtx)
	{
		table = new PositionedItemList(1024f / (float)calCtx);
	}

	public PositionedItemList GetTable()
	{
		return table;
	}
}
#pragma warning restore CS1591
#pragma warning restore CS0108
#pragma warning restore CS0114
