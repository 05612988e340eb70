/*
 * Holds four NumericValue entries for the regular, bold, italic and bold-italic faces, each
 * starting at zero, and exposes them as glyph tables. GetTablesA turns them into four
 * PropertyEntry2 items in that fixed order. Each item has an empty first field, a decoded name,
 * the value's string form and one decoded fourth field shared by all four. GetTablesB returns an
 * empty array.
 */
using System.Collections.Generic;

internal sealed class PropertyBag : IGlyphTables
{
    private NumericValue regularFace = new NumericValue(0L);
    private NumericValue boldFace = new NumericValue(0L);
    private NumericValue italicFace = new NumericValue(0L);
    private NumericValue boldItalicFace = new NumericValue(0L);

    internal NumericValue GetRegularFace()
    {
        return regularFace;
    }

    /// <summary>
    /// Pass a non-null value, because GetTablesA calls ToValueString on every stored face value.
    /// </summary>
    internal void SetRegularFace(NumericValue pagetableRootPages)
    {
        regularFace = pagetableRootPages;
    }

    internal NumericValue GetBoldFace()
    {
        return boldFace;
    }

    internal void SetBoldFace(NumericValue pagesTableRootPages)
    {
        boldFace = pagesTableRootPages;
    }

    internal NumericValue GetItalicFace()
    {
        return italicFace;
    }

    internal void SetItalicFace(NumericValue pagestableRootPages)
    {
        italicFace = pagestableRootPages;
    }

    internal NumericValue GetBoldItalicFace()
    {
        return boldItalicFace;
    }

    internal void SetBoldItalicFace(NumericValue storageRoot)
    {
        boldItalicFace = storageRoot;
    }

    public PropertyEntry2[] GetTablesA()
    {
        // Values are turned into strings at call time, so a later setter call shows up in the next
        // result but not in arrays already returned.
        List<PropertyEntry2> specialDictionaryEntries = new List<PropertyEntry2>();
        specialDictionaryEntries.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580665441), regularFace.ToValueString(), StringDecoder2.GetString(1580275290)));
        specialDictionaryEntries.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580719090), boldFace.ToValueString(), StringDecoder2.GetString(1580275290)));
        specialDictionaryEntries.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580717644), italicFace.ToValueString(), StringDecoder2.GetString(1580275290)));
        specialDictionaryEntries.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580711592), boldItalicFace.ToValueString(), StringDecoder2.GetString(1580275290)));
        return specialDictionaryEntries.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        // Returns a new empty array on every call.
        return new ConfigNode2[0];
    }
}
