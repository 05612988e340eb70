/*
 * Turns one CSS style declaration and its node options into a comparable value that describes how
 * text is styled. The constructor parses every field once. It reads several keys with a fallback
 * to a legacy key, and it builds four read-only lists from CSS value lists. Three fields hold
 * CachedResult entries taken from singleton providers, while the rest are plain parsed values with
 * simple getters and setters. Because this is a struct, each setter changes only the copy it is
 * called on, so callers must store the copy back. Equals and GetHashCode cover every field, which
 * lets equal styles be matched.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

#nullable disable
internal struct CachedTextStyle : IEquatable<CachedTextStyle>
{
    /// <summary>
    /// Holds the entry returned by TiuSingleton's Get rather than a bare CacheKey3; GetLayoutStore
    /// unwraps it with GetValue, and SetLayoutStore replaces it.
    /// </summary>
    private CachedResult<CacheKey3> layoutStore;

    private CachedResult<StyleKey2> styleStore;

    private CachedResult<ShapeDescriptor> themeStore;

    /// <summary>
    /// Parsed with ParseListStyle, like italicFlag; the constructor reads the legacy key only when
    /// the primary key parses to 0.
    /// </summary>
    private BreakType boldFlag;

    private BreakType italicFlag;

    private FloatMode alignmentMode;

    private JustifyMode borderLeft;

    private JustifyMode borderRight;

    private JustifyMode borderTop;

    private JustifyMode borderBottom;

    private JustifyMode padding;

    private JustifyMode indent;

    /// <summary>
    /// Holds the entries built from the ListLevels value, in the same order the CSS list gives
    /// them; it is empty when that value is none or normal.
    /// </summary>
    private ReadOnlyCollection<DimensionBase> listLevels;

    /// <summary>
    /// Holds name/number pairs read from the HeaderItems list; footerItems and noteItems are filled
    /// the same way from their own keys.
    /// </summary>
    private ReadOnlyCollection<ResourceKey4> headerItems;

    private ReadOnlyCollection<ResourceKey4> footerItems;

    private ReadOnlyCollection<ResourceKey4> noteItems;

    private string fontName;

    private float fontSize;

    private int lineSpacing;

    private Color highlight;

    private ShadingMode shading;

    private LayoutKey spacing;

    /// <summary>
    /// Fills every field from style, so no field is left at its default apart from what the parsers
    /// return; the three cached stores are fetched from their providers with keys built from the
    /// same options and style.
    /// </summary>
    public CachedTextStyle(NodeOptions options, CssStyleDeclaration style)
    {
        List<DimensionBase> list;
        List<ResourceKey4> list2;
        List<ResourceKey4> list3;
        List<ResourceKey4> list4;

        layoutStore = TiuSingleton.GetInstance().Get(new CacheKey3(options, style));
        styleStore = StyleKeySingleton.GetInstance().Get(new StyleKey2(options, style));
        fontName = NodeOptions.ParseFontName(style, options);
        boldFlag = NodeOptions.ParseListStyle(style.GetValueByKey(ValueKind2.BoldFlag));
        // A result of 0 counts as "not set", so the legacy key is tried; if that also gives 0, the
        // flag stays 0.
        if (boldFlag == 0)
        {
            boldFlag = NodeOptions.ParseListStyle(style.GetValueByKey(ValueKind2.LegacyBoldFlag));
        }
        italicFlag = NodeOptions.ParseListStyle(style.GetValueByKey(ValueKind2.ItalicFlag));
        if (italicFlag == 0)
        {
            italicFlag = NodeOptions.ParseListStyle(style.GetValueByKey(ValueKind2.LegacyItalicFlag));
        }
        alignmentMode = NodeOptions.ParseClearValue(style.GetValueByKey(ValueKind2.AlignmentMode));
        // Same fallback as the flags: a zero alignment from the primary key makes the legacy key
        // decide.
        if (alignmentMode == 0)
        {
            alignmentMode = NodeOptions.ParseClearValue(style.GetValueByKey(ValueKind2.LegacyAlignmentMode));
        }
        borderLeft = NodeOptions.ParseJustifyMode(style.GetValueByKey(ValueKind2.BorderLeft));
        borderRight = NodeOptions.ParseJustifyMode(style.GetValueByKey(ValueKind2.BorderRight));
        borderTop = NodeOptions.ParseJustifyMode(style.GetValueByKey(ValueKind2.BorderTop));
        borderBottom = NodeOptions.ParseJustifyMode(style.GetValueByKey(ValueKind2.BorderBottom));
        padding = NodeOptions.ParseJustifyMode(style.GetValueByKey(ValueKind2.Padding));
        indent = NodeOptions.ParseJustifyMode(style.GetValueByKey(ValueKind2.Indent));
        spacing = NodeOptions.ParseSpacing(style, options);
        // The value for each of these three keys is cast directly to CssPrimitiveValue, so a value
        // of any other CSS type throws InvalidCastException here.
        fontSize = ((CssPrimitiveValue)style.GetValueByKey(ValueKind2.FontSize)).GetFloatValue(1);
        // The int cast drops the fraction toward zero, for example 1.9 becomes 1 and -1.5 becomes
        // -1.
        lineSpacing = (int)((CssPrimitiveValue)style.GetValueByKey(ValueKind2.LineSpacing)).GetFloatValue(1);
        highlight = ((CssPrimitiveValue)style.GetValueByKey(ValueKind2.Highlight)).GetRGBColorValue().ToColor();
        shading = NodeOptions.ParseShading(style);
        themeStore = AseProvider.GetInstance().Get(new ShapeDescriptor(options, style));
        // The none and normal keywords from the palette yield an empty list; any other value is
        // cast to CssValueList and walked item by item.
        CssValue3 content = style.GetValueByKey(ValueKind2.ListLevels);
        list = new List<DimensionBase>();
        if (content != ValueCatalog.Palette.NoneValue && content != ValueCatalog.Palette.NormalValue)
        {
            foreach (CssPrimitiveValue item in ((CssValueList)content).Cast<CssPrimitiveValue>())
            {
                // Each item is sorted by its primitive type code: 21 and 24 both become
                // ValueRecord5, 22 becomes TextKey, 25 becomes a counter entry, and 23 is a
                // keyword; items of any other code are skipped by the continue below.
                if (item.PrimitiveType == 21)
                {
                    list.Add(new ValueRecord5(item.GetStringValue()));
                }
                else if (item.PrimitiveType == 24)
                {
                    list.Add(new ValueRecord5(item.GetStringValue()));
                }
                else if (item.PrimitiveType == 22)
                {
                    list.Add(new TextKey(item.GetStringValue()));
                }
                else if (item.PrimitiveType == 25)
                {
                    CounterDefinition counter = item.GetCounterValue();
                    // The last argument records whether the counter came from a function value, so
                    // the same counter data written in two different forms gives different
                    // entries.
                    list.Add(new FontResourceKey(counter.Identifier, counter.ListStyle, counter.Separator, item is CssFunctionValue));
                }
                else
                {
                    if (item.PrimitiveType != 23)
                    {
                        continue;
                    }
                    // A type-23 keyword is matched against the four palette keywords; a keyword
                    // that matches none of them adds nothing.
                    if (item == ValueCatalog.Palette.FirstKeyword)
                    {
                        list.Add(new VersionedKey(KeywordKind.First));
                    }
                    else if (item == ValueCatalog.Palette.SecondKeyword)
                    {
                        list.Add(new VersionedKey(KeywordKind.Second));
                    }
                    else if (item == ValueCatalog.Palette.ThirdKeyword)
                    {
                        list.Add(new VersionedKey(KeywordKind.Third));
                    }
                    else if (item == ValueCatalog.Palette.FourthKeyword)
                    {
                        list.Add(new VersionedKey(KeywordKind.Fourth));
                    }
                }
            }
        }
        // Copying to an array means the read-only collection does not share storage with the
        // working list.
        listLevels = new ReadOnlyCollection<DimensionBase>(list.ToArray());
        list2 = new List<ResourceKey4>();
        // The list is read as alternating entries: a string name followed by an int. For example,
        // ["a", 1, "b", 2] gives two ResourceKey4 entries. A value that is not a CssValueList
        // makes the as-cast return null, which leaves the list empty.
        CssValueList headerList = style.GetValueByKey(ValueKind2.HeaderItems) as CssValueList;
        if (headerList != null)
        {
            using (IEnumerator<CssValue3> enumerator = headerList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string name = ((CssPrimitiveValue)enumerator.Current).GetStringValue();
                    // Moves onto the entry that follows the name and supplies its number.
                    enumerator.MoveNext();
                    int value = ((CssPrimitiveValue)enumerator.Current).GetIntValue(1);
                    list2.Add(new ResourceKey4(name, value));
                }
            }
        }
        headerItems = new ReadOnlyCollection<ResourceKey4>(list2.ToArray());
        list3 = new List<ResourceKey4>();
        // Footer entries use the same name-then-number pairing as the header list.
        CssValueList footerList = style.GetValueByKey(ValueKind2.FooterItems) as CssValueList;
        if (footerList != null)
        {
            using (IEnumerator<CssValue3> enumerator = footerList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string name = ((CssPrimitiveValue)enumerator.Current).GetStringValue();
                    enumerator.MoveNext();
                    int value = ((CssPrimitiveValue)enumerator.Current).GetIntValue(1);
                    list3.Add(new ResourceKey4(name, value));
                }
            }
        }
        footerItems = new ReadOnlyCollection<ResourceKey4>(list3.ToArray());
        list4 = new List<ResourceKey4>();
        // Note entries use the same name-then-number pairing as the header list.
        CssValueList noteList = style.GetValueByKey(ValueKind2.NoteItems) as CssValueList;
        if (noteList != null)
        {
            using (IEnumerator<CssValue3> enumerator = noteList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string name = ((CssPrimitiveValue)enumerator.Current).GetStringValue();
                    enumerator.MoveNext();
                    int value = ((CssPrimitiveValue)enumerator.Current).GetIntValue(1);
                    list4.Add(new ResourceKey4(name, value));
                }
            }
        }
        noteItems = new ReadOnlyCollection<ResourceKey4>(list4.ToArray());
    }

    internal CacheKey3 GetLayoutStore()
    {
        return layoutStore.GetValue();
    }

    /// <summary>
    /// The provider is asked again only when the unwrapped value differs, so setting an equal key
    /// keeps the current CachedResult entry unchanged.
    /// </summary>
    internal void SetLayoutStore(CacheKey3 value)
    {
        if (!layoutStore.GetValue().Equals(value))
        {
            layoutStore = TiuSingleton.GetInstance().Get(value);
        }
    }

    internal StyleKey2 GetStyleStore()
    {
        return styleStore.GetValue();
    }

    /// <summary>
    /// Works like SetLayoutStore, but uses StyleKeySingleton as the provider.
    /// </summary>
    internal void SetStyleStore(StyleKey2 value)
    {
        if (!styleStore.GetValue().Equals(value))
        {
            styleStore = StyleKeySingleton.GetInstance().Get(value);
        }
    }

    internal BreakType GetBoldFlag()
    {
        return boldFlag;
    }

    /// <summary>
    /// Plain assignment: no parsing or validation runs here, unlike the legacy-key fallback in the
    /// constructor.
    /// </summary>
    internal void SetBoldFlag(BreakType value)
    {
        boldFlag = value;
    }

    internal BreakType GetItalicFlag()
    {
        return italicFlag;
    }

    internal void SetItalicFlag(BreakType value)
    {
        italicFlag = value;
    }

    internal FloatMode GetAlignmentMode()
    {
        return alignmentMode;
    }

    internal void SetAlignmentMode(FloatMode value)
    {
        alignmentMode = value;
    }

    internal JustifyMode GetBorderLeft()
    {
        return borderLeft;
    }

    internal void SetBorderLeft(JustifyMode value)
    {
        borderLeft = value;
    }

    internal JustifyMode GetBorderRight()
    {
        return borderRight;
    }

    internal void SetBorderRight(JustifyMode value)
    {
        borderRight = value;
    }

    internal JustifyMode GetBorderTop()
    {
        return borderTop;
    }

    internal void SetBorderTop(JustifyMode value)
    {
        borderTop = value;
    }

    internal JustifyMode GetBorderBottom()
    {
        return borderBottom;
    }

    internal void SetBorderBottom(JustifyMode value)
    {
        borderBottom = value;
    }

    internal JustifyMode GetIndent()
    {
        return indent;
    }

    internal void SetIndent(JustifyMode value)
    {
        indent = value;
    }

    internal JustifyMode GetPadding()
    {
        return padding;
    }

    internal void SetPadding(JustifyMode value)
    {
        padding = value;
    }

    internal float GetFontSize()
    {
        return fontSize;
    }

    internal void SetFontSize(float value)
    {
        fontSize = value;
    }

    internal int GetLineSpacing()
    {
        return lineSpacing;
    }

    internal void SetLineSpacing(int value)
    {
        lineSpacing = value;
    }

    internal Color GetHighlight()
    {
        return highlight;
    }

    internal void SetHighlight(Color value)
    {
        highlight = value;
    }

    internal ShadingMode GetShading()
    {
        return shading;
    }

    internal void SetShading(ShadingMode value)
    {
        shading = value;
    }

    internal ShapeDescriptor GetThemeStore()
    {
        return themeStore.GetValue();
    }

    /// <summary>
    /// Works like SetLayoutStore, but uses AseProvider as the provider.
    /// </summary>
    internal void SetThemeStore(ShapeDescriptor value)
    {
        if (!themeStore.GetValue().Equals(value))
        {
            themeStore = AseProvider.GetInstance().Get(value);
        }
    }

    internal ReadOnlyCollection<DimensionBase> GetListLevels()
    {
        return listLevels;
    }

    /// <summary>
    /// Stores the given collection reference as it is, without copying it.
    /// </summary>
    internal void SetListLevels(ReadOnlyCollection<DimensionBase> value)
    {
        listLevels = value;
    }

    internal ReadOnlyCollection<ResourceKey4> GetHeaderItems()
    {
        return headerItems;
    }

    internal void SetHeaderItems(ReadOnlyCollection<ResourceKey4> value)
    {
        headerItems = value;
    }

    internal ReadOnlyCollection<ResourceKey4> GetFooterItems()
    {
        return footerItems;
    }

    internal void SetFooterItems(ReadOnlyCollection<ResourceKey4> value)
    {
        footerItems = value;
    }

    internal ReadOnlyCollection<ResourceKey4> GetNoteItems()
    {
        return noteItems;
    }

    internal void SetNoteItems(ReadOnlyCollection<ResourceKey4> value)
    {
        noteItems = value;
    }

    internal string GetFontName()
    {
        return fontName;
    }

    internal void SetFontName(string value)
    {
        fontName = value;
    }

    internal LayoutKey GetSpacing()
    {
        return spacing;
    }

    internal void SetSpacing(LayoutKey value)
    {
        spacing = value;
    }

    /// <summary>
    /// Returns false for null or for an object of another type; otherwise it unboxes the object and
    /// compares field by field.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null || !(obj is CachedTextStyle))
        {
            return false;
        }
        return Equals((CachedTextStyle)obj);
    }

    /// <summary>
    /// The three stores are compared as CachedResult values rather than through GetValue. The lists
    /// are compared element by element in order with SequenceEqual. Font sizes are equal within
    /// 0.0001, so 12.00005 matches 12, while 12.001 does not.
    /// </summary>
    public bool Equals(CachedTextStyle other)
    {
        if (!layoutStore.Equals(other.layoutStore) || !styleStore.Equals(other.styleStore))
        {
            return false;
        }
        return themeStore.Equals(other.themeStore) && boldFlag == other.boldFlag && italicFlag == other.italicFlag && alignmentMode == other.alignmentMode && borderLeft == other.borderLeft && borderRight == other.borderRight && borderTop == other.borderTop && borderBottom == other.borderBottom && padding == other.padding && indent == other.indent && spacing.Equals(other.spacing) && listLevels.SequenceEqual(other.listLevels) && headerItems.SequenceEqual(other.headerItems) && noteItems.SequenceEqual(other.noteItems) && footerItems.SequenceEqual(other.footerItems) && fontName == other.fontName && Math.Abs(fontSize - other.fontSize) < 0.0001f && lineSpacing == other.lineSpacing && highlight == other.highlight && shading == other.shading;
    }

    public override int GetHashCode()
    {
        // Folds the fields together in a fixed order: each step XORs in the next field's hash and
        // multiplies by 397. The stores are hashed through their unwrapped values, and each list
        // is hashed with HashCombiner2.GetSequenceHash.
        int num = layoutStore.GetValue().GetHashCode() * 397;
        num = (num ^ styleStore.GetValue().GetHashCode()) * 397;
        num = (((((((((((((((num ^ themeStore.GetValue().GetHashCode()) * 397 ^ (byte)boldFlag) * 397 ^ (byte)italicFlag) * 397 ^ (byte)alignmentMode) * 397 ^ (int)borderLeft) * 397 ^ (int)borderRight) * 397 ^ (int)borderTop) * 397 ^ (int)borderBottom) * 397 ^ (int)padding) * 397 ^ (int)indent) * 397 ^ spacing.GetHashCode()) * 397 ^ HashCombiner2.GetSequenceHash(listLevels)) * 397 ^ HashCombiner2.GetSequenceHash(headerItems)) * 397 ^ HashCombiner2.GetSequenceHash(noteItems)) * 397 ^ HashCombiner2.GetSequenceHash(footerItems)) * 397;
        // A null name and an empty name both add 0, and Equals treats those two as different, so
        // they hash alike without being equal.
        int num2 = string.IsNullOrEmpty(fontName) ? 0 : fontName.GetHashCode();
        // Font size is left out because equality compares it within a tolerance.
        return (((num ^ num2) * 397 ^ lineSpacing) * 397 ^ highlight.GetHashCode()) * 397 ^ (byte)shading;
    }
}
