/// <summary>
/// Declares a font lookup matching family, style, weight, stretch and variant strings.
/// </summary>
internal interface IFontLookup2
{
    FontMatch FindFont(string family, string style, string weight, string stretch, string variant);
}
