/// <summary>
/// Maps an int code to a font entry, given a current entry, a request and a fallback.
/// </summary>
internal interface IFontMapper2
{
	FontEntry MapFont(int code, FontEntry font, FontRequest request, FontFallback fallback);
}
