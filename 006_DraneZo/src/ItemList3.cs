using System;

/// <summary>
/// A read-only view over a list of MetricsRecord. The count is stored separately from the list, so
/// it is not checked against the list length.
/// </summary>
internal sealed class ItemList3
{
	private System.Int32 count;
	private System.UInt32 state;
	private System.Boolean isCleared;
	private System.Collections.Generic.List<MetricsRecord> items;

	/// <summary>
	/// Gets the length of the collection.
	/// </summary>
	///
	/// <value>The length.</value>
	public System.Int32 GetCount()
	{
		return this.count;
	}

	/// <summary>
	/// Gets the item at specific position.
	/// </summary>
	///
	/// <param name="position">the index of the item to get.</param>
	///
	/// <returns>the item at <paramref name="position"/>.</returns>
	public MetricsRecord GetItem(System.Int32 position)
	{
		// Once cleared, this returns null for every position, even an out-of-range one. Otherwise
		// an invalid position throws from the list indexer.
		if (this.isCleared)
		{
			return null;
		}
		return this.items[position];
	}
}
