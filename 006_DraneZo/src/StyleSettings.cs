/*
 * Holds a base style and lists of font and tag names, and produces deep copies through GetValue,
 * which ICloneable.Clone calls. The base style is copied with its own GetValue, and each list is
 * copied into a new List, so later edits to a copy's lists do not reach the original. Null members
 * stay null in the copy.
 */
using System;
using System.Collections.Generic;

internal class StyleSettings : IValueHolder7<StyleSettings>, ICloneable
{
    private edj baseStyle;

    internal virtual edj GetBaseStyle()
    {
        return baseStyle;
    }

    internal virtual void SetBaseStyle(edj field)
    {
        baseStyle = field;
    }

    private List<string> fontNames;

    internal List<string> GetFontNames()
    {
        return fontNames;
    }

    internal void SetFontNames(List<string> value)
    {
        fontNames = value;
    }
    private List<string> tagNames;

    internal List<string> GetTagNames()
    {
        return tagNames;
    }

    internal void SetTagNames(List<string> value)
    {
        tagNames = value;
    }

    public StyleSettings GetValue()
    {
        var clone = new StyleSettings();
        if (GetBaseStyle() != null)
            clone.SetBaseStyle(GetBaseStyle().GetValue());

        // Only the list is new; its string elements are the same instances as in the original.
        if (GetTagNames() != null) clone.SetTagNames(new System.Collections.Generic.List<string>(GetTagNames()));
        if (GetFontNames() != null) clone.SetFontNames(new System.Collections.Generic.List<string>(GetFontNames()));
        return clone;
    }

    object ICloneable.Clone()
    {
        StyleSettings object_returning_method_call = GetValue();

        return object_returning_method_call;
    }
}
