using System;
using DraneZo.Annotations;

/// <summary>
/// Provides conversion between <see cref="CaretSymbol"/> and string values.
/// </summary>
internal sealed class CaretSymbolConverter
{
    /// <summary>
    /// Converts a <see cref="CaretSymbol"/> to its lower-case string value.
    /// </summary>
    /// <param name="symbol">The symbol to convert.</param>
    /// <returns>The string representation.</returns>
    public static string GetSymbolName(CaretSymbol symbol)
    {
        // Only None and Paragraph are mapped. Any other value throws NotSupportedException.
        switch (symbol)
        {
            case CaretSymbol.None:
                return "none";

            case CaretSymbol.Paragraph:
                return "paragraph";

            default:
                throw new NotSupportedException("Unsupported caret symbol type");
        }
    }

    /// <summary>
    /// Converts a <see cref="CaretSymbol"/> to its capitalized string value.
    /// </summary>
    /// <param name="symbol">The symbol to convert.</param>
    /// <returns>The string representation.</returns>
    public static string GetSymbolLabel(CaretSymbol symbol)
    {
        switch (symbol)
        {
            case CaretSymbol.None:
                return "None";

            case CaretSymbol.Paragraph:
                return "Paragraph";

            default:
                throw new NotSupportedException("Unsupported caret symbol type");
        }
    }

    /// <summary>
    /// Converts a string value to a <see cref="CaretSymbol"/>.
    /// </summary>
    /// <param name="value">The string value to convert.</param>
    /// <returns>The corresponding <see cref="CaretSymbol"/>.</returns>
    public static CaretSymbol ParseCaretSymbol(string value)
    {
        // Matching is case-sensitive, and only the all-lower and capitalized spellings are
        // accepted. Unknown or null input returns None, not an error.
        switch (value)
        {
            case "none":
            case "None":
                return CaretSymbol.None;

            case "paragraph":
            case "Paragraph":
                return CaretSymbol.Paragraph;

            default:
                return CaretSymbol.None;
        }
    }
}
