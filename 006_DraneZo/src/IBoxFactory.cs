/// <summary>
/// Builds block boxes or inline boxes from the same kind of source.
/// </summary>
internal interface IBoxFactory
{
	dbf CreateBlock(ryn source);

	dbf CreateInline(ryn source);
}
