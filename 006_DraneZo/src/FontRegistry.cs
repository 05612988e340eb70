/*
 * Keeps a set of fonts keyed by their names, each paired with a CodeMap2 built from it, plus the
 * ITextRenderingState passed in at construction. AddItem fills both dictionaries and marks the
 * cached list stale. GetItems rebuilds that list lazily, while FindMap, FindItemByCode and
 * MergeItem look up or replace the per-font maps.
 */
#nullable enable

using System.Collections.Generic;

internal sealed class FontRegistry
{
    private ITextRenderingState program;
    /// <summary>
    /// Dirty flag: set by AddItem and cleared when GetItems rebuilds itemList, so repeated reads
    /// between adds reuse one list.
    /// </summary>
    private bool itemsChanged;
    private Dictionary<string, FontFile2> items = new Dictionary<string, FontFile2>();
    private Dictionary<string, CodeMap2> maps = new Dictionary<string, CodeMap2>();
    private List<FontFile2> itemList = new List<FontFile2>();

    public FontRegistry(ITextRenderingState underlyingEncoding)
    {
        program = underlyingEncoding;
    }

    public FontRegistry(ITextRenderingState underlyingEncoding, FontFile2 font)
    {
        program = underlyingEncoding;
        AddItem(font);
    }

    public void AddItem(FontFile2 font)
    {
        // A map is created only the first time a name is seen; adding another font under the same
        // name replaces the font but keeps the earlier map.
        if (!maps.ContainsKey(font.GetName()))
        {
            maps[font.GetName()] = new CodeMap2(font);
        }
        items[font.GetName()] = font;
        itemsChanged = true;
    }

    public ITextRenderingState GetProgram()
    {
        return program;
    }

    public List<FontFile2> GetItems()
    {
        if (itemsChanged)
        {
            // Callers get the same list instance until the next AddItem; its order follows the
            // dictionary's enumeration.
            itemList = new List<FontFile2>(items.Count);
            foreach (var item in items)
            {
                itemList.Add(item.Value);
            }
            itemsChanged = false;
        }

        return itemList;
    }

    public CodeMap2 FindMap(string fontName)
    {
        CodeMap2? value = null;
        maps.TryGetValue(fontName, out value);
        // Fallback when the name is not a key: scans fonts whose GetName matches and takes that
        // entry's map; the result is null if neither lookup finds one.
        if (value == null)
        {
            foreach (var item in items)
            {
                if (item.Value.GetName() == fontName)
                {
                    if (maps.TryGetValue(item.Key, out value))
                    {
                        break;
                    }
                }
            }
        }

        return value!;
    }

    public FontFile2 FindItemByCode(Glyph sequence, char sp)
    {
        FontFile2? retVal = null;
        // An exact code match returns at once; otherwise the first font whose map holds the glyph
        // at all is kept. Example: map A holds the glyph with code 65 and map B with 66; sp 'B'
        // returns B's font, sp 'C' returns whichever is enumerated first, and no match returns
        // null.
        foreach (var item in maps)
        {
            Dictionary<Glyph, int> seqBreaks = item.Value.GetGlyphCodes();
            if (seqBreaks.ContainsKey(sequence))
            {
                if (seqBreaks[sequence] == sp)
                {
                    return items[item.Key];
                }
                else if (retVal == null)
                {
                    retVal = items[item.Key];
                }
            }
        }

        return retVal!;
    }

    public bool MergeItem(FontRegistry fdState, string fontName)
    {
        if (!items.ContainsKey(fontName))
        {
            return false;
        }
        // Takes the other registry's map as is, which is null when that registry has none for the
        // name.
        this.maps[fontName] = fdState.FindMap(fontName);
        return true;
    }
}
