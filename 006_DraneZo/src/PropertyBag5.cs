/*
 * Holds a mode and four strings, set through paired getters and setters, and exposes them through
 * GetTablesA as a fixed table of five named PropertyEntry2 values. The mode starts as
 * ContextInfo.Auto and the texts stay null until set. Validate reports the isValid field, and
 * GetTablesB returns an empty array.
 */
using System.Collections.Generic;

/// <summary>
/// Bag of a mode and four text values.
/// </summary>
internal sealed class PropertyBag5 : IValidatable3, IGlyphTables
{
    private string primaryText;
    private string secondaryText;
    private string tertiaryText;
    private string quaternaryText;
    private bool isValid;
    private ContextInfo mode = ContextInfo.Auto;

    public PropertyBag5()
    {
    }

    internal ContextInfo GetMode()
    {
        return mode;
    }

    internal void SetMode(ContextInfo value)
    {
        mode = value;
    }

    internal string GetPrimaryText()
    {
        return primaryText;
    }

    internal void SetPrimaryText(string value)
    {
        primaryText = value;
    }

    internal string GetSecondaryText()
    {
        return secondaryText;
    }

    internal void SetSecondaryText(string value)
    {
        secondaryText = value;
    }

    internal string GetTertiaryText()
    {
        return tertiaryText;
    }

    internal void SetTertiaryText(string value)
    {
        tertiaryText = value;
    }

    internal string GetQuaternaryText()
    {
        return quaternaryText;
    }

    internal void SetQuaternaryText(string value)
    {
        quaternaryText = value;
    }

    public bool Validate()
    {
        return isValid;
    }

    public PropertyEntry2[] GetTablesA()
    {
        // Entries are built in a fixed order with the mode first, converted to a keyword by
        // KeywordConverter. Texts that were never set are passed on as null.
        List<PropertyEntry2> entries = new List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719340), KeywordConverter.ToKeyword(mode)));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719329), primaryText));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719349), secondaryText));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719241), tertiaryText));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719262), quaternaryText));
        return entries.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        // A new empty array is returned on each call, never null.
        return new ConfigNode2[0];
    }
}
