using System.Globalization;

/// <summary>
/// Represents text formatter
/// </summary>
internal interface ITextFormatter
{
    /// <summary>
    /// Formats the text
    /// </summary>
    /// <param name="text">Text</param>
    /// <returns>Formatted text</returns>
    string Format(string text);

    /// <summary>
    /// Formats the text for the given culture
    /// </summary>
    /// <param name="text">Text</param>
    /// <param name="culture">Culture</param>
    /// <returns>Formatted text</returns>
    string Format(string text, CultureInfo culture);
}
