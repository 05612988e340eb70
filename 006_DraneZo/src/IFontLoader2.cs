/// <summary>
/// Supplies a font's file as a range node together with its name.
/// </summary>
internal interface IFontLoader2
{
	IRangeNode GetFontFile();

	string GetFontName();
}
