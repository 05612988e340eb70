/*
 * Maps CaretSymbol values to a storage key and a display name, each fetched through
 * ResourceStrings.gsqx, and parses either form back to the enum.
 */
using DraneZo.Annotations;
using System;

internal sealed class CaretSymbolMapper
{
    // Convert enum -> stored key
    public static string ToStorageKey(CaretSymbol symbol)
    {
        // Only None and Paragraph have keys; any other value throws, so a new enum member needs a
        // case here and in ToDisplayName.
        switch (symbol)
        {
            case CaretSymbol.None:
                return ResourceStrings.gsqx(644050402);

            case CaretSymbol.Paragraph:
                return ResourceStrings.gsqx(643884569);

            default:
                throw new NotSupportedException(ResourceStrings.gsqx(644358443));
        }
    }

    public static string ToDisplayName(CaretSymbol symbol)
    {
        switch (symbol)
        {
            case CaretSymbol.None:
                return ResourceStrings.gsqx(643863702);

            case CaretSymbol.Paragraph:
                return ResourceStrings.gsqx(643998701);

            default:
                throw new NotSupportedException(ResourceStrings.gsqx(644358443));
        }
    }

    // Parse stored key or display name -> enum (unknown text maps to None)
    public static CaretSymbol ParseCaretSymbol(string text)
    {
        // Uses the same resource ids as ToStorageKey and ToDisplayName, so both of their outputs
        // parse back to the original value.
        if (text == ResourceStrings.gsqx(644050402) || text == ResourceStrings.gsqx(643863702))
            return CaretSymbol.None;

        if (text == ResourceStrings.gsqx(643884569) || text == ResourceStrings.gsqx(643998701))
            return CaretSymbol.Paragraph;

        return CaretSymbol.None;
    }
}
