/// <summary>
/// Exposes header, panose and table data, and tries to find a LayoutKind through an out parameter
/// using the given factories and index.
/// </summary>
internal interface ILayoutSearcher
{
	uis GetHeader();

	wgt GetPanose();

	ybc GetTables();

	bool TryFind(ICompressionFactory factory, IDrawingBuilder2 builder, int index, IFactory2 creator, out LayoutKind result);
}
