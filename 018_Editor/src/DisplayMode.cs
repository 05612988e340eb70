/*
 * Wraps a DisplayKind in four shared static instances. ToText maps the current kind to a resolved
 * string: Second and Third give the same text, and any other kind throws NotSupportedException.
 * SetValue is public, so a caller can change the kind a shared instance reports.
 */
using System;

internal sealed class DisplayMode
{
    private DisplayKind value;
    public static DisplayMode First = new DisplayMode(DisplayKind.First);

    public static DisplayMode Second = new DisplayMode(DisplayKind.Second);

    public static DisplayMode Third = new DisplayMode(DisplayKind.Third);

    public static DisplayMode Fourth = new DisplayMode(DisplayKind.Fourth);

    private DisplayMode(DisplayKind kind)
    {
        SetValue(kind);
    }

    public DisplayKind GetValue()
    {
        return value;
    }

    public void SetValue(DisplayKind kind)
    {
        value = kind;
    }

    public string ToText()
    {
        return GetValue() switch
        {
            DisplayKind.First => GetDefaultText(),
            DisplayKind.Second => StringResolver.Get(-1069084058),
            DisplayKind.Third => StringResolver.Get(-1069084058),
            DisplayKind.Fourth => StringResolver.Get(-1069084137),
            _ => throw new NotSupportedException(StringResolver.Get(-1069083197)),
        };
    }

    private static string GetDefaultText()
    {
        return StringResolver.Get(-1069083156);
    }
}
