/*
 * Holds fixed block sizes and lists of registered values that together size one combined table,
 * and also builds ExpressionParser4 loaders. The constructor fills three lists by draining the
 * TokenKind5, TokenType and StyleKind5 enumerators, and copies the NamedValue3 and ResultCode
 * registries into new lists. The names and extras lists start empty. GetTotalCount adds every
 * block size and every list count except extras into one figure.
 */
using System.Collections.Generic;
using System.IO;

internal class LookupTables3
{
    /// <summary>
    /// Protected so subclasses can read it directly. It is a copy, so adding to it leaves the
    /// NamedValue3 registry as it was.
    /// </summary>
    protected readonly List<NamedValue3> tableRecords;

    protected readonly List<ResultCode> tableTags;

    private int blockSize1 = 256;

    private int blockSize2 = 256;

    /// <summary>
    /// GetTotalCount reads this through the virtual method below, so an override of that method
    /// changes the total too.
    /// </summary>
    private int extendedBlockSize = 2100;

    private int blockSize3 = 257;

    private int blockSize4 = 256;

    private int blockSize5 = 256;

    private int blockSize6 = 256;

    private int blockSize7 = 256;

    private int blockSize8 = 48;

    private int blockSize9 = 256;

    private int blockSize10 = 256;

    private int blockSize11 = 256;

    private int blockSize12 = 256;

    private int blockSize13 = 256;

    private int blockSize14 = 256;

    private int blockSize15 = 256;

    private int blockSize16 = 256;

    private readonly List<TokenKind5> keys = new List<TokenKind5>();

    private readonly List<TokenType> values = new List<TokenType>();

    private readonly List<StyleKind5> glyphs = new List<StyleKind5>();

    private readonly List<RegistryEntry> names = new List<RegistryEntry>();

    private readonly List<ErrorInfo2> extras = new List<ErrorInfo2>();

    internal LookupTables3()
    {
        // The enumerators are drained once here, so these lists are snapshots taken at
        // construction.
        IEnumerator<TokenKind5> enumerator = TokenKind5.EnumerateAll();
        while (enumerator.MoveNext())
        {
            keys.Add(enumerator.Current);
        }
        IEnumerator<TokenType> enumerator2 = TokenType.GetAll();
        while (enumerator2.MoveNext())
        {
            values.Add(enumerator2.Current);
        }
        IEnumerator<StyleKind5> enumerator3 = StyleKind5.GetAll();
        while (enumerator3.MoveNext())
        {
            glyphs.Add(enumerator3.Current);
        }
        tableRecords = new List<NamedValue3>(NamedValue3.GetRegistry());
        tableTags = new List<ResultCode>(ResultCode.GetRegistry());
    }

    internal int GetBlockSize1()
    {
        return blockSize1;
    }

    internal int GetBlockSize2()
    {
        return blockSize2;
    }

    internal virtual int __n312dc60991caea6664140db1()
    {
        return extendedBlockSize;
    }

    /// <summary>
    /// These getters return the live lists rather than copies, so changes made by callers show up
    /// in GetTotalCount.
    /// </summary>
    internal List<TokenKind5> GetKeys()
    {
        return keys;
    }

    internal int GetBlockSize3()
    {
        return blockSize3;
    }

    internal List<TokenType> GetValues()
    {
        return values;
    }

    internal int GetBlockSize4()
    {
        return blockSize4;
    }

    internal int GetBlockSize5()
    {
        return blockSize5;
    }

    internal List<StyleKind5> GetGlyphs()
    {
        return glyphs;
    }

    internal int GetBlockSize6()
    {
        return blockSize6;
    }

    internal List<RegistryEntry> GetNames()
    {
        return names;
    }

    internal int GetBlockSize7()
    {
        return blockSize7;
    }

    internal int GetBlockSize8()
    {
        return blockSize8;
    }

    internal int GetBlockSize9()
    {
        return blockSize9;
    }

    internal int GetBlockSize10()
    {
        return blockSize10;
    }

    internal int GetBlockSize11()
    {
        return blockSize11;
    }

    internal int GetBlockSize12()
    {
        return blockSize12;
    }

    internal int GetBlockSize13()
    {
        return blockSize13;
    }

    internal List<NamedValue3> GetRecords()
    {
        return tableRecords;
    }

    internal int GetBlockSize14()
    {
        return blockSize14;
    }

    internal int GetBlockSize15()
    {
        return blockSize15;
    }

    internal List<ResultCode> GetTags()
    {
        return tableTags;
    }

    internal int GetBlockSize16()
    {
        return blockSize16;
    }

    internal List<ErrorInfo2> GetExtras()
    {
        return extras;
    }

    internal int GetTotalCount()
    {
        // With the default sizes, fourteen blocks of 256 plus 257, 48 and 2100 give 5989. The
        // constant terms add +1 four times and -1 once, so the total is 5992 plus the counts of
        // keys, values, glyphs, names, records and tags.
        return blockSize1 + blockSize2 + 1 + __n312dc60991caea6664140db1() + keys.Count - 1 + blockSize3 + 1 + values.Count + blockSize4 + blockSize5 + 1 + glyphs.Count + names.Count + blockSize6 + blockSize7 + 1 + blockSize8 + blockSize9 + blockSize10 + blockSize11 + blockSize12 + blockSize13 + tableRecords.Count + blockSize14 + blockSize15 + tableTags.Count + blockSize16;
    }

    internal string GetRecordName(int position)
    {
        // position indexes tableRecords directly, so a value outside 0..Count-1 throws
        // ArgumentOutOfRangeException.
        return tableRecords[position].GetLabel();
    }

    internal string GetTagName(int position)
    {
        return tableTags[position].GetLabel();
    }

    /// <summary>
    /// Virtual so a subclass can supply its own parser; each overload passes its arguments
    /// unchanged to the matching ExpressionParser4 constructor.
    /// </summary>
    internal virtual ExpressionParser4 CreateLoader(GraphicsElement2 PageContext, ContextSettings options)
    {
        return new ExpressionParser4(PageContext, options);
    }

    internal virtual ExpressionParser4 CreateLoaderFromString(string FileName, GraphicsElement2 PageContext, ContextSettings options)
    {
        return new ExpressionParser4(FileName, PageContext, options);
    }

    internal virtual ExpressionParser4 CreateLoaderFromStream(Stream mainStream, GraphicsElement2 PageContext, ContextSettings options)
    {
        return new ExpressionParser4(mainStream, PageContext, options);
    }
}
