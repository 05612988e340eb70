/*
 * Holds a key, a name string, a value string and a list of child nodes. ResolveBytes uses the two
 * strings to load byte data through a font catalog. It tries the name first and falls back to the
 * value, and it returns null on failure or when both strings are empty.
 */
using System;
using System.Collections.Generic;

internal sealed class ContentEntry
{
    private Alignment4 parserContext;

    private List<ChildNode2> lstInLine;

    private string outStream = string.Empty;

    private string outCachedStream = string.Empty;

    public ContentEntry()
    {
    }

    /// <summary>
    /// Cloning
    /// </summary>
    public ContentEntry Clone()
    {
        // The clone shares the same key reference and gets the name and value strings, but not the
        // item list. Its first GetItems call creates a new empty list.
        ContentEntry clone = new ContentEntry();
        clone.SetKey(GetKey());
        clone.SetName(GetName());
        clone.SetValue(GetValue());
        return clone;
    }

    public byte[] ResolveBytes(IFontCatalog bitmapStream)
    {
        // Any exception from the catalog is swallowed and turned into null. Callers cannot tell a
        // failed load from an entry with no name and no value.
        try
        {
            if (UtilityHelpers.HasLength(GetName()))
            {
                return bitmapStream.LoadFontData(GetName());
            }
            if (UtilityHelpers.HasLength(GetValue()))
            {
                return bitmapStream.LoadFontDataAsync(GetValue());
            }
        }
        catch (Exception)
        {
            return null;
        }
        return null;
    }

    public Alignment4 GetKey()
    {
        return parserContext;
    }

    public void SetKey(Alignment4 value)
    {
        parserContext = value;
    }

    public string GetName()
    {
        // A null set through SetName reads back as an empty string. GetValue and GetItems use the
        // same lazy replacement.
        if (outStream == null)
        {
            outStream = string.Empty;
        }
        return outStream;
    }

    public void SetName(string value)
    {
        outStream = value;
    }

    public string GetValue()
    {
        if (outCachedStream == null)
        {
            outCachedStream = string.Empty;
        }
        return outCachedStream;
    }

    public void SetValue(string value)
    {
        outCachedStream = value;
    }

    public List<ChildNode2> GetItems()
    {
        if (lstInLine == null)
        {
            lstInLine = new List<ChildNode2>();
        }
        return lstInLine;
    }

    public void SetItems(List<ChildNode2> value)
    {
        lstInLine = value;
    }
}
