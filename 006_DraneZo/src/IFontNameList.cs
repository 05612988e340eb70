/// <summary>
/// Provides an array of font names and a ContentWriter returned by GetFontFamily.
/// </summary>
internal interface IFontNameList
{
	string[] GetFontNames();

	ContentWriter GetFontFamily();
}
