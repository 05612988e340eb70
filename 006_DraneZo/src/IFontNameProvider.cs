/// <summary>
/// Supplies a Type3Glyph through a method named GetFontName.
/// </summary>
internal interface IFontNameProvider
{
	Type3Glyph GetFontName();
}
