/// <summary>
/// Locates glyphs in a zv source and returns them as an nbg array.
/// </summary>
internal interface IGlyphLocator
{
	nbg[] LocateGlyphs(zv source);
}
