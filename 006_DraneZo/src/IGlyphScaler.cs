/// <summary>
/// Reports whether scaling is possible and scales an IStoreItem horizontally or vertically by a
/// double factor, producing a wkw.
/// </summary>
internal interface IGlyphScaler
{
	bool IsScalable();

	wkw ScaleHorizontally(IStoreItem item, double factor);

	wkw ScaleVertically(IStoreItem item, double factor);
}
