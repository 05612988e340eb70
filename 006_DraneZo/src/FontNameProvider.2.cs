/// <summary>
/// Abstract fwm subtype whose concrete classes return a font name string through GetFontName.
/// </summary>
internal abstract class FontNameProvider : fwm
{
	internal abstract string GetFontName();
}
