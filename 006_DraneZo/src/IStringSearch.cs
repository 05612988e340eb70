/// <summary>
/// Reader that tests an ItemCursor and can find a match through a ref position bounded by a limit.
/// </summary>
internal interface IStringSearch : IReader
{
	bool Contains(ItemCursor cursor);

	bool Find(ItemCursor cursor, ref int position, int limit);
}
