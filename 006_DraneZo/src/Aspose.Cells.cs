// ReSharper disable All
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
#pragma warning disable 693 // Generic member doesn't override base class member
#pragma warning disable 8625 // Cannot convert null literal to non-nullable reference type
#pragma warning disable 8655 // Not all code paths return a value
#pragma warning disable 8603 // Possible null reference return

internal struct StringTable2
{
    /// <summary>
    /// Cached array, built on the first call to GetStringTable and reused by every later call.
    /// There is no lock, so two threads making the first call at once may each build an array and
    /// assign it.
    /// </summary>
    private static string[] table;
    /// <summary>
    /// Once built, the same array instance is returned every time, so a caller that writes into it
    /// changes the contents for all later callers.
    /// </summary>
    public static string[] GetStringTable()
    {
        if (table == null)
        {
            // Each element is resolved through StringTable5.Lookup once, in this fixed order. An
            // element's position comes from its place in this initializer, so inserting or
            // removing an entry shifts every position after it.
            table = new string[]{StringTable5.Lookup(-844130387), StringTable5.Lookup(-844130371), StringTable5.Lookup(-844132288), StringTable5.Lookup(-844132269), StringTable5.Lookup(-844132252), StringTable5.Lookup(-844132233), StringTable5.Lookup(-844132230), StringTable5.Lookup(-844132339), StringTable5.Lookup(-844132322), StringTable5.Lookup(-844132305), StringTable5.Lookup(-844132304), StringTable5.Lookup(-844132158), StringTable5.Lookup(-844132140), StringTable5.Lookup(-844132122), StringTable5.Lookup(-844132120), StringTable5.Lookup(-844132102), StringTable5.Lookup(-844132212), StringTable5.Lookup(-844132195), StringTable5.Lookup(-844132177), StringTable5.Lookup(-844132175), StringTable5.Lookup(-844132029), StringTable5.Lookup(-844132011), StringTable5.Lookup(-844131993), StringTable5.Lookup(-844131991), StringTable5.Lookup(-844131973), StringTable5.Lookup(-844132083), StringTable5.Lookup(-844132065), StringTable5.Lookup(-844132063), StringTable5.Lookup(-844132045), StringTable5.Lookup(-844131899), StringTable5.Lookup(-844131896), StringTable5.Lookup(-844131877), StringTable5.Lookup(-844131858), StringTable5.Lookup(-844131855), StringTable5.Lookup(-844131965), StringTable5.Lookup(-844131947), StringTable5.Lookup(-844131929), StringTable5.Lookup(-844131927), StringTable5.Lookup(-844131909), StringTable5.Lookup(-844131763), StringTable5.Lookup(-844131745), StringTable5.Lookup(-844131743), StringTable5.Lookup(-844131725), StringTable5.Lookup(-844131835), StringTable5.Lookup(-844131817), StringTable5.Lookup(-844131815), StringTable5.Lookup(-844131797), StringTable5.Lookup(-844131779), StringTable5.Lookup(-844131633), StringTable5.Lookup(-844131631), StringTable5.Lookup(-844131613), StringTable5.Lookup(-844131595), StringTable5.Lookup(-844131705), StringTable5.Lookup(-844131703), StringTable5.Lookup(-844131685), StringTable5.Lookup(-844131667), StringTable5.Lookup(-844131649), StringTable5.Lookup(-844131519), StringTable5.Lookup(-844131501), StringTable5.Lookup(-844131483), StringTable5.Lookup(-844131465), StringTable5.Lookup(-844131463), StringTable5.Lookup(-844131573), StringTable5.Lookup(-844131555), StringTable5.Lookup(-844131537), StringTable5.Lookup(-844131535), StringTable5.Lookup(-844131389), StringTable5.Lookup(-844131371), StringTable5.Lookup(-844131353), StringTable5.Lookup(-844131351), StringTable5.Lookup(-844131333), StringTable5.Lookup(-844131443), StringTable5.Lookup(-844131425), StringTable5.Lookup(-844131423), StringTable5.Lookup(-844131405), StringTable5.Lookup(-844129211), StringTable5.Lookup(-844129193), StringTable5.Lookup(-844129191), StringTable5.Lookup(-844129173), StringTable5.Lookup(-844129155), StringTable5.Lookup(-844129265), StringTable5.Lookup(-844129264), StringTable5.Lookup(-844129246), StringTable5.Lookup(-844129229), StringTable5.Lookup(-844129083), StringTable5.Lookup(-844129065), StringTable5.Lookup(-844129063), StringTable5.Lookup(-844129045), StringTable5.Lookup(-844129027), StringTable5.Lookup(-844129137), StringTable5.Lookup(-844129135), StringTable5.Lookup(-844129117), StringTable5.Lookup(-844129099), StringTable5.Lookup(-844128953), StringTable5.Lookup(-844128951), StringTable5.Lookup(-844128934), StringTable5.Lookup(-844128917), StringTable5.Lookup(-844128900), StringTable5.Lookup(-844129011), StringTable5.Lookup(-844128994), StringTable5.Lookup(-844128977), StringTable5.Lookup(-844128976), StringTable5.Lookup(-844128831), StringTable5.Lookup(-844128814), StringTable5.Lookup(-844128797), StringTable5.Lookup(-844128780), StringTable5.Lookup(-844128891), StringTable5.Lookup(-844128874), StringTable5.Lookup(-844128857), StringTable5.Lookup(-844128856), StringTable5.Lookup(-844128839), StringTable5.Lookup(-844128694), StringTable5.Lookup(-844128677), StringTable5.Lookup(-844128660), StringTable5.Lookup(-844128643), StringTable5.Lookup(-844128754), StringTable5.Lookup(-844128737), StringTable5.Lookup(-844128736), StringTable5.Lookup(-844128719), StringTable5.Lookup(-844128574), StringTable5.Lookup(-844128557), StringTable5.Lookup(-844128540), StringTable5.Lookup(-844128523), StringTable5.Lookup(-844128634), StringTable5.Lookup(-844128617), StringTable5.Lookup(-844128616), StringTable5.Lookup(-844128599), StringTable5.Lookup(-844128582), StringTable5.Lookup(-844128437), StringTable5.Lookup(-844128420), StringTable5.Lookup(-844128403), StringTable5.Lookup(-844128386), StringTable5.Lookup(-844128497), StringTable5.Lookup(-844128496), StringTable5.Lookup(-844128479), StringTable5.Lookup(-844128462), StringTable5.Lookup(-844128317), StringTable5.Lookup(-844128300), StringTable5.Lookup(-844128283), StringTable5.Lookup(-844128266), StringTable5.Lookup(-844128377), StringTable5.Lookup(-844128376), StringTable5.Lookup(-844128359), StringTable5.Lookup(-844128342), StringTable5.Lookup(-844128325), StringTable5.Lookup(-844130228), StringTable5.Lookup(-844130211), StringTable5.Lookup(-844130194), StringTable5.Lookup(-844130177), StringTable5.Lookup(-844130304), StringTable5.Lookup(-844130287), StringTable5.Lookup(-844130270), StringTable5.Lookup(-844130253), StringTable5.Lookup(-844130108), StringTable5.Lookup(-844130091), StringTable5.Lookup(-844130074), StringTable5.Lookup(-844130057), StringTable5.Lookup(-844130056), StringTable5.Lookup(-844130167), StringTable5.Lookup(-844130150), StringTable5.Lookup(-844130133), StringTable5.Lookup(-844130116), StringTable5.Lookup(-844129971), StringTable5.Lookup(-844129954), StringTable5.Lookup(-844129937), StringTable5.Lookup(-844129936), StringTable5.Lookup(-844130047), StringTable5.Lookup(-844130030), StringTable5.Lookup(-844130013), StringTable5.Lookup(-844129996), StringTable5.Lookup(-844129851), StringTable5.Lookup(-844129834), StringTable5.Lookup(-844129817), StringTable5.Lookup(-844129816), StringTable5.Lookup(-844129799), StringTable5.Lookup(-844129910), StringTable5.Lookup(-844129893), StringTable5.Lookup(-844129876), StringTable5.Lookup(-844129859), StringTable5.Lookup(-844129714), StringTable5.Lookup(-844129697), StringTable5.Lookup(-844129696), StringTable5.Lookup(-844129679), StringTable5.Lookup(-844129790), StringTable5.Lookup(-844129773), StringTable5.Lookup(-844129756), StringTable5.Lookup(-844129739), StringTable5.Lookup(-844129594)};
        }
        return table;
    }
}

/// <summary>
/// A solid brush that holds one ColorValue6 source. The constructor passes BrushType.Solid to the
/// base and sends the value through SetSource, so the null check also applies at construction.
/// </summary>
internal sealed class ContextBinding : BrushBase3
{
    /// <summary>
    /// Only SetSource assigns this field, so it is never null once the object is constructed.
    /// </summary>
    private ColorValue6 source;
    public ContextBinding(ColorValue6 value) : base(BrushType.Solid)
    {
        SetSource(value);
    }
    public ColorValue6 GetSource()
    {
        return source;
    }
    public void SetSource(ColorValue6 value)
    {
        // A null value is rejected before the assignment, so a failed call leaves the previous
        // source in place.
        if (value == null)
        {
            throw new System.ArgumentNullException(StringTable5.Lookup(-844772407));
        }
        source = value;
    }
}

internal static class ExceptionFactory2
{
    /// <summary>
    /// Creates an exception of a runtime type by reflection. The type needs a public constructor
    /// that takes one string, or Activator throws MissingMethodException. The `as` cast yields null
    /// if the created object is not an Exception.
    /// </summary>
    public static System.Exception CreateTypedException(System.Type exceptionType, ErrorInfo3 error)
    {
        return System.Activator.CreateInstance(exceptionType, new object[] { error.GetMessage() }) as System.Exception;
    }
    /// <summary>
    /// Same as CreateTypedException, but the type needs a (string, Exception) constructor so the
    /// inner exception is chained.
    /// </summary>
    public static System.Exception CreateTypedExceptionWithInner(System.Type exceptionType, ErrorInfo3 error, System.Exception inner)
    {
        return System.Activator.CreateInstance(exceptionType, new object[] { error.GetMessage(), inner }) as System.Exception;
    }
    public static void ThrowIndexOutOfRange(int index, int lowerBound, int upperBound)
    {
        // Always throws. The index and both bounds go to ErrorInfo3.Create as arguments alongside
        // the IndexOutOfRange code and message. The text of the thrown exception is whatever
        // GetMessage returns for that info.
        throw CreateTypedException(typeof(System.IndexOutOfRangeException), ErrorInfo3.Create(ErrorCodes.IndexOutOfRange.GetCode(), ErrorCodes.IndexOutOfRange.GetMessage(), new object[] { index, lowerBound, upperBound }));
    }
    public static void ThrowIndexOutOfRangeWithMessage(int index, int lowerBound, int upperBound, string detail)
    {
        // The looked-up suffix is appended to the base message before formatting, and detail is
        // the only argument. Any placeholder in the combined text other than index 0 makes
        // string.Format throw FormatException.
        string message = string.Format(ErrorCodes.IndexOutOfRange.GetMessage() + StringTable5.Lookup(-844868392), (object)detail);
        throw CreateTypedException(typeof(System.IndexOutOfRangeException), ErrorInfo3.Create(ErrorCodes.IndexOutOfRange.GetCode(), message, new object[] { index, lowerBound, upperBound }));
    }
    public static System.Exception CreateReoException(ErrorInfo3 error)
    {
        // Returns rather than throws, so the caller decides when to throw.
        return new FatalException(error.GetMessage());
    }
    public static System.Exception CreateZyxException(ErrorInfo3 error)
    {
        return new StringLookupException(error.GetMessage());
    }
    public static string GetMessage(ErrorInfo3 error)
    {
        return error.GetMessage();
    }
    public static string FormatMessage(ErrorInfo3 error, object[] args)
    {
        // args fills the placeholders of the error's message. A placeholder index beyond the
        // length of args makes string.Format throw FormatException.
        return string.Format(error.GetMessage(), args);
    }
}

/// <summary>
/// A provider that reports a field-set element as an entry when one of its descendants meets the
/// condition in GetEntries.
/// </summary>
internal sealed class DocumentItemSource : NamedProvider, IItemProvider, IEntryProvider
{
    /// <summary>
    /// The alias set here is the same looked-up string that GetItems uses as its element query, so
    /// the two must change together.
    /// </summary>
    public DocumentItemSource() : base(StringTable5.Lookup(-844759271), StringTable5.Lookup(-844764411))
    {
        SetKind(StringTable5.Lookup(-844759249));
        SetAliases(new string[] { StringTable5.Lookup(-844764315) });
    }
    /// <summary>
    /// Returns at most one entry per call. The list is empty when the input is not a
    /// FieldSetElement or no descendant qualifies.
    /// </summary>
    public System.Collections.Generic.IList<IAttributeReader> GetEntries(HtmlElement element, bool enabled)
    {
        System.Collections.Generic.List<IAttributeReader> entries = new System.Collections.Generic.List<IAttributeReader>();
        // The cast goes through object with `as`, so a non-FieldSetElement, or null, gives null
        // instead of throwing.
        FieldSetElement fieldSet = (object)element as FieldSetElement;
        if (fieldSet == null)
        {
            return entries;
        }
        // The selectors from FontIdentity2.Selectors are joined with a looked-up separator into
        // one query over the field set's descendants.
        foreach (Node3 node in fieldSet.QuerySelectorAll(string.Join(StringTable5.Lookup(-844753871), FontIdentity2.Selectors)))
        {
            // Only descendants for which EntrySource reports no entries are considered. This inner
            // check uses GetEnabled(), not the enabled parameter.
            if (!System.Linq.Enumerable.Any((System.Collections.Generic.IEnumerable<IAttributeReader>)new EntrySource().GetEntries((HtmlElement)(object)node, GetEnabled())))
            {
                // The tag query runs over the whole field set, not the current node, so it gives
                // the same result on every iteration.
                CellList cells = fieldSet.GetElementsByTagName(StringTable5.Lookup(-844759166));
                if (System.Linq.Enumerable.Any((System.Collections.Generic.IEnumerable<Element6>)cells))
                {
                    // A descendant is skipped only when matching cells exist and every one of them
                    // has non-empty text. With no cells, or with at least one empty cell, the
                    // entry is added.
                    if (!System.Linq.Enumerable.Any((System.Collections.Generic.IEnumerable<Element6>)cells, cell => string.IsNullOrEmpty(cell.TextContent)))
                    {
                        continue;
                    }
                }
                // The entry wraps the field set itself, not the matched descendant, and uses the
                // enabled argument. The break stops the loop after the first entry.
                entries.Add(NodeFactory3.CreateEntry(enabled, new ObjectKindWrapper(fieldSet), GetKind()));
                break;
            }
        }
        return entries;
    }
    internal override System.Collections.Generic.IList<ElementBinding> GetItems(Context4 context)
    {
        System.Collections.Generic.List<ElementBinding> items = new System.Collections.Generic.List<ElementBinding>();
        // The context is queried with the alias string from the constructor. Each element's
        // entries are then paired with this provider.
        CellList cells = context.FindElements(StringTable5.Lookup(-844764315));
        // Elements that are not HtmlElement become null here. GetEntries turns null into an empty
        // list, so those elements add nothing.
        foreach (HtmlElement element in System.Linq.Enumerable.Select((System.Collections.Generic.IEnumerable<Element6>)cells, cell => (object)cell as HtmlElement))
        {
            foreach (IAttributeReader entry in GetEntries(element, GetEnabled()))
            {
                items.Add(new ElementBinding((NamedProvider)this, entry));
            }
        }
        return items;
    }
}

/// <summary>
/// Maps each styled font to a family name. A family is reused when an already-seen font has the
/// same parsed name, a compatible style and equal glyph widths. Otherwise the font's stream is
/// decoded and stored under a new family.
/// </summary>
internal sealed class FontCache2
{
    /// <summary>
    /// Together with lastFamily and lastName, forms a one-entry cache of the last resolution.
    /// GetCachedFamily updates lastName and lastFamily but not this field.
    /// </summary>
    private FontCache2.FontStyleFlags lastStyle;
    private string lastFamily;
    /// <summary>
    /// Decoded MemoryStream copies in registration order. The index that AddStream returns is a
    /// position in this list. Nothing here disposes them.
    /// </summary>
    private System.Collections.Generic.List<System.IO.Stream> streams = new System.Collections.Generic.List<System.IO.Stream>();
    /// <summary>
    /// Families registered by the fallback path of ResolveFont. GetCachedFamily checks membership
    /// here.
    /// </summary>
    private System.Collections.Generic.List<string> familyNames = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Font keys (name plus style) of fonts accepted as a system font. When a key is present, the
    /// parsed style flags are OR-ed into the style that ResolveFont returns.
    /// </summary>
    private System.Collections.Generic.IList<string> styledKeys = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Maps each resolved styled font to the font whose family it uses. It is keyed by the
    /// StyledFont instance's own equality.
    /// </summary>
    private System.Collections.Generic.Dictionary<StyledFont, FontData2> fontMap = new System.Collections.Generic.Dictionary<StyledFont, FontData2>();
    /// <summary>
    /// The family assigned to each registered font. FindMatch scans its keys.
    /// </summary>
    private System.Collections.Generic.Dictionary<FontData2, string> familyMap = new System.Collections.Generic.Dictionary<FontData2, string>();
    /// <summary>
    /// Keyed by the MD5 hex of the font stream plus the style key. It is written only in the
    /// fallback path.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> hashMap = new System.Collections.Generic.Dictionary<string, string>();
    /// <summary>
    /// The resolved style for each family-plus-style-key pair.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, FontCache2.FontStyleFlags> styleMap = new System.Collections.Generic.Dictionary<string, FontCache2.FontStyleFlags>();
    /// <summary>
    /// Space widths, cached per family-plus-style key and then per font size.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<float, float>> spaceWidths = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<float, float>>();
    private string lastName = string.Empty;
    public FontCache2()
    {
    }
    /// <summary>
    /// A hit on lastName returns lastFamily. Otherwise the name is returned only if it is in
    /// familyNames, and only a successful lookup updates the cache. Unknown names give null.
    /// </summary>
    public string GetCachedFamily(string name)
    {
        if (lastName == name)
        {
            return lastFamily;
        }
        string family = familyNames.Contains(name) ? name : null;
        if (family != null)
        {
            lastName = name;
            lastFamily = family;
        }
        return family;
    }
    /// <summary>
    /// Returns the live list, so changes the caller makes affect this cache.
    /// </summary>
    public System.Collections.Generic.List<string> GetFamilyNames()
    {
        return familyNames;
    }
    /// <summary>
    /// Also returns the live list. The streams stay open for the caller to use.
    /// </summary>
    public System.Collections.Generic.List<System.IO.Stream> GetStreams()
    {
        return streams;
    }
    /// <summary>
    /// For names longer than seven characters with '+' at index 6, drops the first seven
    /// characters, so "ABCDEF+Name" becomes "Name". Each looked-up marker is then searched
    /// case-insensitively and only its first occurrence is removed. Shorter or unprefixed names
    /// come back unchanged with Regular.
    /// </summary>
    private static string ParseName(FontData2 font, out FontCache2.FontStyleFlags style)
    {
        string name = font.GetName();
        style = FontCache2.FontStyleFlags.Regular;
        if (name.Length > 7)
        {
            if (name[6] == '+')
            {
                name = name.Substring(7);
                int index = name.ToLower().IndexOf(StringTable5.Lookup(-844748619));
                if (index != -1)
                {
                    // When the first marker is found, the Bold flag is set and four characters are
                    // removed. The removal lengths here and below must equal the lengths of their
                    // looked-up strings.
                    style = style | FontCache2.FontStyleFlags.Bold;
                    name = name.Remove(index, 4);
                }
                index = name.ToLower().IndexOf(StringTable5.Lookup(-844748461));
                if (index != -1)
                {
                    style = style | FontCache2.FontStyleFlags.Italic;
                    name = name.Remove(index, 6);
                }
                index = name.ToLower().IndexOf(StringTable5.Lookup(-844748523));
                if (index != -1)
                {
                    name = name.Remove(index, 9);
                }
                index = name.ToLower().IndexOf(StringTable5.Lookup(-844418055));
                if (index != -1)
                {
                    name = name.Remove(index, 10);
                }
                index = name.ToLower().IndexOf(StringTable5.Lookup(-844175801));
                if (index != -1)
                {
                    name = name.Remove(index, 9);
                }
            }
        }
        // The check reads the original name, so only prefixed names are trimmed of the spaces and
        // punctuation that the removals can leave at the ends.
        if (font.GetName().Length > 7 && font.GetName()[6] == '+')
        {
            name = name.Trim(new char[] { ' ', '+', '-', ':', ';', ',' });
        }
        return name;
    }
    /// <summary>
    /// Takes the MD5 of the stream from its current position and then rewinds to 0 so AddStream can
    /// read it again. The stream must therefore be seekable.
    /// </summary>
    private static string ComputeHash(System.IO.Stream stream)
    {
        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] hash = md5.ComputeHash(stream);
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int index = 0; index < hash.Length; index++)
        {
            // Each of the 16 hash bytes is formatted with the looked-up format string and the
            // results are concatenated.
            builder.Append(hash[index].ToString(StringTable5.Lookup(-844750718)));
        }
        return builder.ToString();
    }
    /// <summary>
    /// On a miss, the width of ' ' is measured from font at size and stored. A later hit for the
    /// same key and size never touches font, so a null font fails only on a miss.
    /// </summary>
    private float GetSpaceWidth(string key, float size, StyledFont font)
    {
        if (!spaceWidths.ContainsKey(key))
        {
            spaceWidths[key] = new System.Collections.Generic.Dictionary<float, float>();
        }
        if (!spaceWidths[key].ContainsKey(size))
        {
            spaceWidths[key][size] = font.Font().GetCharWidth(' ', size);
        }
        return spaceWidths[key][size];
    }
    private int AddStream(System.IO.Stream source)
    {
        System.IO.Stream target = new System.IO.MemoryStream();
        FontHeader2 header;
        // Decodes source into a new MemoryStream. The header output is discarded.
        FontDecoder.Decode(source, target, true, out header);
        // The copy is rewound so readers start at byte 0. The return value is its index in
        // streams.
        target.Seek(0L, System.IO.SeekOrigin.Begin);
        streams.Add(target);
        return streams.Count - 1;
    }
    /// <summary>
    /// Returns true when every glyph of original, except its missing glyph, exists in candidate
    /// under the same char code with an exactly equal float width at size. Extra glyphs in
    /// candidate are ignored. For example, 'A' at 7.5 in both fonts passes, but 7.5 against 7.25
    /// fails.
    /// </summary>
    private static bool HasSameMetrics(FontData2 candidate, FontData2 original, float size)
    {
        foreach (System.Collections.Generic.KeyValuePair<char, GlyphInfo> pair in original.GetGlyphTable().GetGlyphs())
        {
            if ((object)pair.Value == (object)original.GetGlyphTable().GetMissingGlyph())
            {
                continue;
            }
            GlyphInfo glyph = pair.Value;
            char code = glyph.GetCharCode();
            GlyphInfo match = candidate.GetGlyphTable().GetGlyph(code);
            if (match == null || !(match.GetCharCode() == code && match.GetCharCode() == glyph.GetCharCode()))
            {
                return false;
            }
            float candidateWidth = candidate.GetCharWidth(code, size);
            float originalWidth = original.GetCharWidth(code, size);
            if (!candidateWidth.Equals(originalWidth))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Returns the first font in familyMap whose parsed name equals name, whose style is
    /// compatible, whose glyph count is at least that of font, and whose metrics agree. The order
    /// follows dictionary enumeration.
    /// </summary>
    private FontData2 FindMatch(StyledFont font, string name, FontCache2.FontStyleFlags style)
    {
        foreach (FontData2 candidate in familyMap.Keys)
        {
            FontCache2.FontStyleFlags candidateStyle;
            string candidateName = ParseName(candidate, out candidateStyle);
            if (!(candidateName == name))
            {
                continue;
            }
            // The mask of 15 keeps Bold, Italic, Underline and Strikeout and drops
            // DoubleStrikeout. For example, Bold|DoubleStrikeout (17) compares as 1 against the
            // candidate's own style.
            if (candidateStyle == style || (int)candidate.GetStyle() == ((int)style & 15))
            {
                if (candidate.GetGlyphTable().GetGlyphCount() >= font.Font().GetGlyphTable().GetGlyphCount() && HasSameMetrics(candidate, font.Font(), font.Size()))
                {
                    return candidate;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Tries these steps in order: the last-call cache, fontMap, a registered match, a system font
    /// with equal metrics, and finally embedding the font's own stream. Both style and spacing are
    /// in/out, and every successful path updates the last-call cache.
    /// </summary>
    public string ResolveFont(StyledFont font, ref FontCache2.FontStyleFlags style, string mode, ref float spacing, float size)
    {
        string family;
        FontCache2.FontStyleFlags parsedStyle;
        StyledFont probe = null;
        string styleKey;
        // The requested flags are the font's weight OR its style, taken as integers.
        FontCache2.FontStyleFlags requested = (FontCache2.FontStyleFlags)(font.GetWeight() | (int)font.Style());
        string baseName = ParseName(font.Font(), out parsedStyle);
        // The caller's flags join those parsed from the name, so the cache comparison and
        // FindMatch consider both.
        parsedStyle |= style;
        // styleKey uses the requested flags, while fontKey uses only the font's Style. styledKeys
        // is keyed by fontKey.
        styleKey = string.Concat((object)font.Font().GetName(), (object)requested);
        string fontKey = string.Concat((object)font.Font().GetName(), (object)font.Style());
        // The probe is created up front, at font.Size(), only in the looked-up mode.
        if (mode == StringTable5.Lookup(-844756260))
        {
            probe = FontFactory.GetDefault().CreateFont(baseName, font.Size(), (System.Drawing.FontStyle)((int)parsedStyle & 15));
        }
        if (lastName == font.Font().GetName() && parsedStyle == lastStyle)
        {
            style = (FontCache2.FontStyleFlags)((int)requested | (styledKeys.Contains(fontKey) ? (int)parsedStyle : 0));
            // If the mode matches and the probe's family equals baseName, the space width is
            // subtracted. Otherwise spacing minus spacing gives 0. For example, spacing 3 with
            // width 2.5 gives 0.5.
            spacing = spacing - (mode == StringTable5.Lookup(-844756260) && probe != null && probe.Font().GetFamilyName() == baseName ? GetSpaceWidth(lastFamily + styleKey, font.Size(), probe) : spacing);
            return lastFamily;
        }
        if (fontMap.ContainsKey(font))
        {
            family = familyMap[fontMap[font]];
            if (styleMap.ContainsKey(family + styleKey))
            {
                style = styleMap[family + styleKey];
            }
            else
            {
                FontCache2.FontStyleFlags combined = (FontCache2.FontStyleFlags)((int)requested | (styledKeys.Contains(fontKey) ? (int)parsedStyle : 0));
                style = combined;
                styleMap[family + styleKey] = combined;
            }
            // Unlike the fast path, this does not check the probe family. A cached width for the
            // key is reused without measuring.
            spacing = spacing - (mode == StringTable5.Lookup(-844756260) ? GetSpaceWidth(family + styleKey, font.Size(), probe) : spacing);
            lastName = font.Font().GetName();
            lastFamily = family;
            lastStyle = parsedStyle;
            return family;
        }
        System.IO.Stream stream;
        FontData2 match = FindMatch(font, baseName, parsedStyle);
        if (match != null)
        {
            family = familyMap[match];
            style = (FontCache2.FontStyleFlags)((int)requested | (styledKeys.Contains(fontKey) ? (int)parsedStyle : 0));
            spacing = spacing - (mode == StringTable5.Lookup(-844756260) ? GetSpaceWidth(family + styleKey, font.Size(), probe) : spacing);
            fontMap[font] = match;
            styleMap[family + styleKey] = style;
            lastName = font.Font().GetName();
            lastFamily = family;
            lastStyle = parsedStyle;
            return family;
        }
        if (probe == null)
        {
            // When the mode did not match, the probe is created here at the size parameter rather
            // than at font.Size().
            probe = FontFactory.GetDefault().CreateFont(baseName, size, (System.Drawing.FontStyle)((int)parsedStyle & 15));
        }
        // The system font is accepted only when the lowercased baseName is not the looked-up
        // excluded name, the probe family equals baseName, it has enough glyphs, and its metrics
        // are equal at size.
        if (!baseName.ToLower().Equals(StringTable5.Lookup(-844715379)) && probe.Font().GetFamilyName() == baseName && probe.Font().GetGlyphTable().GetGlyphCount() >= font.Font().GetGlyphTable().GetGlyphCount() && HasSameMetrics(probe.Font(), font.Font(), size))
        {
            family = baseName;
            style = requested | parsedStyle;
            spacing = spacing - (mode == StringTable5.Lookup(-844756260) ? GetSpaceWidth(family + styleKey, size, probe) : spacing);
            familyMap[font.Font()] = family;
            fontMap[font] = font.Font();
            styleMap[family + styleKey] = requested | parsedStyle;
            // Recording fontKey makes later resolutions of this key OR the parsed flags into the
            // returned style.
            styledKeys.Add(fontKey);
            lastName = font.Font().GetName();
            lastFamily = family;
            lastStyle = parsedStyle;
            return family;
        }
        // Fallback path: the font is registered under its own full name, style becomes only the
        // requested flags, and spacing is reset to 0.
        stream = font.Font().GetSource().OpenStream();
        try
        {
            string hashKey = ComputeHash(stream) + styleKey;
            // Must follow ComputeHash, which rewinds the stream for this second read. If either
            // call throws, no map is updated and the finally block still disposes the stream.
            AddStream(stream);
            style = requested;
            spacing = 0f;
            family = font.Font().GetName();
            familyNames.Add(family);
            hashMap[hashKey] = family;
            familyMap[font.Font()] = family;
            fontMap[font] = font.Font();
            styleMap[family + styleKey] = requested;
        }
        finally
        {
            // Disposes only the source stream. The decoded copy added by AddStream stays in
            // streams.
            if (stream != null)
            {
                ((System.IDisposable)stream).Dispose();
            }
        }
        lastName = font.Font().GetName();
        lastFamily = family;
        lastStyle = parsedStyle;
        return family;
    }
    /// <summary>
    /// Bit flags combined with OR. The mask 15 used above covers the first four non-zero values.
    /// </summary>
    [System.Flags]
    internal enum FontStyleFlags : int
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8,
        DoubleStrikeout = 16,
    }
}

/// <summary>
/// An immutable color value. Create interns instances through a shared pool, while Snapshot and
/// Clone return the same instance.
/// </summary>
internal sealed class ThemeColor : IBlendResult
{
    protected readonly System.Drawing.Color color;
    private ThemeColor(System.Drawing.Color value)
    {
        color = value;
    }
    /// <summary>
    /// One pool is shared by every ThemeColor built through Create.
    /// </summary>
    private static ObjectPool pool = new ObjectPool();
    public static ThemeColor Create(ColorValue4 context, string text)
    {
        ThemeColor created = new ThemeColor(ColorHelper.Parse(context, text));
        // The result is whatever pool.Intern returns, cast back, so it may be an earlier instance
        // rather than created.
        return (ThemeColor)pool.Intern(created);
    }
    public override System.Drawing.Color ResolveColor(ColorValue4 context)
    {
        // The context is ignored and the stored color is always returned.
        return color;
    }
    public override string ToString()
    {
        return ColorHelper.ToHtml(color);
    }
    public ThemeColor Snapshot()
    {
        return this;
    }
    public override object Clone()
    {
        return this;
    }
    public override int GetHashCode()
    {
        // The hash depends on the color alone.
        return color.GetHashCode();
    }
    internal class ColorResolver : FactoryBase2
    {
        /// <summary>
        /// A value that is already a ThemeColor passes through unchanged. Otherwise the value is
        /// resolved against the element's color value, or the scope host's when element is null,
        /// and the context may end up null. A non-empty result is wrapped; an empty one falls to
        /// ResolveDefault.
        /// </summary>
        public override IBlendResult ResolveInherited(IBlendResult value, ChainedScope scope, ElementBase4 element)
        {
            if ((object)value is ThemeColor)
            {
                return value;
            }
            ElementBase4 target = element == null ? scope.GetHost() : element;
            ColorValue4 context = target == null ? null : target.GetColorValue();
            System.Drawing.Color resolved = value.ResolveColor(context);
            if (!resolved.IsEmpty)
            {
                // This wraps the color directly with the private constructor, so the result does
                // not go through the pool.
                return new ThemeColor(resolved);
            }
            return ResolveDefault(value, scope, element);
        }
    }
}
