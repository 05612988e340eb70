/*
 * Converts between the three ElementKind values and their string names, with an exact parser and a
 * parser that lowercases its input first. On a miss, both parsers set kind to Draft and return
 * false, so callers must check the return value before using kind.
 */
using System;

internal static class ModeNames2
{
    public static string ToName(ElementDefinition3.ElementKind kind)
    {
        switch (kind)
        {
            case ElementDefinition3.ElementKind.Draft:
                return StringDecoder2.GetString(1580272207);
            case ElementDefinition3.ElementKind.Regular:
                return StringDecoder2.GetString(1580272217);
            case ElementDefinition3.ElementKind.XmlDeclaration:
                return StringDecoder2.GetString(1580272232);
            default:
                // Any kind other than the three listed, such as an undefined value cast to the
                // enum, throws ArgumentException.
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    public static bool TryParseExact(string text, out ElementDefinition3.ElementKind kind)
    {
        if (text == StringDecoder2.GetString(1580272207))
        {
            kind = ElementDefinition3.ElementKind.Draft;
            return true;
        }
        if (text == StringDecoder2.GetString(1580272217))
        {
            kind = ElementDefinition3.ElementKind.Regular;
            return true;
        }
        if (text == StringDecoder2.GetString(1580272232))
        {
            kind = ElementDefinition3.ElementKind.XmlDeclaration;
            return true;
        }
        kind = ElementDefinition3.ElementKind.Draft;
        return false;
    }

    public static bool TryParseIgnoreCase(string text, out ElementDefinition3.ElementKind kind)
    {
        // ToLower uses the current culture, and a null text throws NullReferenceException here.
        var lower = text.ToLower();
        // The Draft and XmlDeclaration checks compare against different string ids than ToName and
        // TryParseExact use; only Regular shares its id.
        if (lower == StringDecoder2.GetString(1580272241))
        {
            kind = ElementDefinition3.ElementKind.Draft;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580272217))
        {
            kind = ElementDefinition3.ElementKind.Regular;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580272131))
        {
            kind = ElementDefinition3.ElementKind.XmlDeclaration;
            return true;
        }
        kind = ElementDefinition3.ElementKind.Draft;
        return false;
    }
}
