/// <summary>
/// Supplies information about a font source through a single getter.
/// </summary>
internal interface IFontSource {
	FontSourceInfo GetFontSource();
}
