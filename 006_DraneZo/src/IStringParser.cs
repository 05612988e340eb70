using System.Globalization;

/// <summary>
/// Format takes an explicit culture, but TryParse takes none.
/// </summary>
internal interface IStringParser
{
    string Format(CultureInfo culture);
    bool TryParse(string text);
}
