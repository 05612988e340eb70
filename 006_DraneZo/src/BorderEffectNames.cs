/*
 * Converts BorderEffect values to and from short style codes and full display names. Both To
 * methods throw NotSupportedException for any value other than None and Cloudy, while parsing
 * accepts either form and never throws.
 */
using System;
using DraneZo.Annotations;

internal sealed class BorderEffectNames
{
    public static string ToStyleName(BorderEffect value)
    {
        switch (value)
        {
            case BorderEffect.None:
                return "S";
            case BorderEffect.Cloudy:
                return "C";
        }
        throw new NotSupportedException("Unknown Border effect type");
    }

    public static string ToDisplayName(BorderEffect value)
    {
        switch (value)
        {
            case BorderEffect.None:
                return "Solid";
            case BorderEffect.Cloudy:
                return "Cloudy";
        }
        throw new NotSupportedException("Unknown Border effect type");
    }

    public static BorderEffect ParseBorderEffect(string value)
    {
        string text = value;
        if (text == "S" || text == "Solid")
        {
            return BorderEffect.None;
        }
        // Any text that is not a Cloudy form, including null or unknown text, falls back to None
        // instead of failing.
        if (!(text == "C") && !(text == "Cloudy"))
        {
            return BorderEffect.None;
        }
        return BorderEffect.Cloudy;
    }
}
