/// <summary>
/// Maps an oku font to a swv result, with a separate method for fallback mapping.
/// </summary>
internal interface IFontMapper
{
	swv Map(oku font);
	swv MapFallback(oku font);
}
