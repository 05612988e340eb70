/*
 * Parses a text attribute into a ValueList split on spaces or on commas, as chosen per instance.
 * It writes a list back by clearing the target's values and adding each one in order. In comma
 * mode it sets the writer's separator before formatting.
 */
using System;
using System.Collections.Generic;

internal sealed class DelimitedListProperty : PropertyBase<ValueList, string>
{
    internal enum SeparatorMode
    {
        Space,
        Comma
    }

    private readonly SeparatorMode separatorMode;

    public DelimitedListProperty(PropertyOwner owner, 
        string name, 
        SeparatorMode mode, 
        string defaultValue) : 
       base(owner, name, defaultValue)
    {
        separatorMode = mode;
    }

    internal override ValueList ParseValue(string value)
    {
        if (value == null)
        {
            value = GetDefaultText();
        }

        SeparatorMode mode = separatorMode;
        // Space mode drops empty pieces, so "a  b" gives [a, b]. Only the space character splits,
        // so tabs stay inside items.
        if (mode == SeparatorMode.Space)
        {
            return new ValueList(new List<string>(value.Split(new char[]
            { ' ' }, 
            StringSplitOptions.RemoveEmptyEntries)));
        }

        // Comma mode keeps empty pieces but trims each, so " a, ,b " gives [a, "", b]. Blank text
        // gives an empty list rather than one empty item.
        value = value.Trim();
        List<string> parts = value.Equals(string.Empty)
        ? new List<string>()
        : new List<string>(value.Split(new char[]
           { ',' }));
        for (int index = 0; index < parts.Count; index++)
        {
            parts[index] = parts[index].Trim();
        }

        return new ValueList(parts);
    }

    protected override void WriteValues(ValueList values)
    {
        GetTarget().ClearValues();
        foreach (string value in values)
        {
            GetTarget().AddValue(value);
        }
    }

    protected override ValueList CreateValueCollection(
        List<string> values)
    {
        return new ValueList(values);
    }

    protected override string FormatValue(ValueWriter writer)
    {
        if (separatorMode == SeparatorMode.Comma)
        {
            writer.SetSeparator(StringTable.Decode(243326127));
        }

        return base.FormatValue(writer);
    }
}
