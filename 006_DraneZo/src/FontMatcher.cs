/*
 * Picks a text-metrics object for a set of requested font parameters and a starting code point.
 * SelectFont walks each family value in order, swaps certain names for substitutes, appends
 * generic alternatives, and asks FindFontDescriptor for the face closest in stretch, then style,
 * then weight; a face counts only when its TryProcess succeeds. If no listed family works,
 * FindFallbackFont tries a blob from fontDataReader, then code-point-based family names, then bit
 * tests on encoding tables from fontRegistry, and SelectFont finally uses the registry default.
 * Three dictionaries cache descriptor matches, fallback chains and parsed font blobs, and the code
 * here only ever adds to them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;

internal sealed partial class FontMatcher : BuilderBase, IElementFactory
{
    private readonly DocumentSession2 session;

    /// <summary>
    /// Cached descriptor per request: family name, stretch, style, weight, both flags and the
    /// local-font flag. Only non-null results are stored, so a failed lookup is repeated on every
    /// call.
    /// </summary>
    private readonly Dictionary<FontMatcher.FontMatchKey, IDocumentProcessor> descriptorCache;

    /// <summary>
    /// Fallback results from the blob path, keyed by the whole candidate name list plus stretch,
    /// style, weight and code point. This lets a later identical request skip fontDataReader
    /// entirely.
    /// </summary>
    private readonly Dictionary<FontMatcher.FontChainKey, IFontMetrics> chainCache;

    /// <summary>
    /// Parsed metrics keyed by blob content. Different chains that receive byte-identical data
    /// share one parsed instance, and the parse runs only once.
    /// </summary>
    private readonly Dictionary<FontMatcher.FontDataKey, IFontMetrics> dataCache;

    /// <summary>
    /// Rules added through Register. They are searched only when FindFontDescriptor is called with
    /// doNotSelectLocalFonts set.
    /// </summary>
    private readonly StyleRuleIndex registeredFonts;

    /// <summary>
    /// Reference parameters used in SelectFont's second attempt. When the requested style and
    /// weight could not be matched, a face found with these values may still be rendered using the
    /// requested parameters.
    /// </summary>
    private readonly OperatorBase2 defaultParameters;

    private readonly ResourceProvider3 resourceProvider;

    private readonly IBuilderFactory builderFactory;

    private readonly INamespaceRegistry fontRegistry;

    /// <summary>
    /// May be null; FindFallbackFont then skips the blob path and both caches tied to it.
    /// </summary>
    private readonly BlobReader fontDataReader;

    private readonly LayoutBuilder5 layoutBuilder;

    /// <summary>
    /// Indexes the sheet's rules against the session. descriptorCache is left untouched, so lookups
    /// cached before this call keep returning their earlier descriptor.
    /// </summary>
    public void Register(IStyleSheetHost specifiedFontData)
    {
        registeredFonts.IndexRules(specifiedFontData, session);
    }

    /// <summary>
    /// Delegates with 32 as the first code point.
    /// </summary>
    public ITextMetrics SelectFont(OperatorBase2 requiredFontParameters)
    {
        return SelectFont(requiredFontParameters, 32);
    }

    /// <summary>
    /// Returns the first face that succeeds, in this order: each family name with its alternatives,
    /// then the fallback chain, then the registry default. It throws only when the registry has no
    /// default.
    /// </summary>
    public ITextMetrics SelectFont(OperatorBase2 requiredFontParameters, int firstCodePoint)
    {
        List<string> sourceElementNames = new List<string>();
        // The foreach casts each operand to CssPrimitiveValue, so any other operand type throws
        // InvalidCastException.
        foreach (CssPrimitiveValue csspropertyValue in requiredFontParameters.Operands)
        {
            // Marks where this operand's names begin in the shared list. The inner loop tries only
            // this operand's names, while the list keeps growing so the fallback sees every name.
            // Example: operands A and B, where A gains one alternative, give [A, altA] with
            // indices 0–1 tried first, then [A, altA, B] with only index 2 tried.
            int count = sourceElementNames.Count;
            string basicFontName = ResolveFamilyName(csspropertyValue, out var isMappedFont);
            sourceElementNames.Add(basicFontName);
            sourceElementNames.AddRange(GetGenericAlternatives(basicFontName));
            for (int i = count; i < sourceElementNames.Count; i++)
            {
                // Only the name taken directly from the family value, and only when it was not
                // substituted, is searched among registered rules first. Alternatives and
                // substitutes go to fontRegistry alone.
                IDocumentProcessor fontDescriptor = FindFontDescriptor(requiredFontParameters, sourceElementNames[i], !isMappedFont && i == count);
                if (fontDescriptor != null && fontDescriptor.TryProcess(resourceProvider, builderFactory, firstCodePoint, requiredFontParameters, out var font))
                {
                    return font;
                }
                // A second try that matches against the default style and weight is allowed only
                // when each requested value either equals the default or has its matching flag
                // set. The face is still processed with the requested parameters.
                if ((requiredFontParameters.Style == defaultParameters.Style || requiredFontParameters.HasFillFlag) && (requiredFontParameters.Paint == defaultParameters.Paint || requiredFontParameters.HasStrokeFlag))
                {
                    fontDescriptor = FindFontDescriptor(defaultParameters, sourceElementNames[i]);
                    if (fontDescriptor != null && fontDescriptor.TryProcess(resourceProvider, builderFactory, firstCodePoint, requiredFontParameters, out var defaultFont))
                    {
                        return defaultFont;
                    }
                }
            }
        }
        // Receives every name gathered above, in order, so the chain key and the blob request
        // reflect the full family list.
        ITextMetrics fallbackFont = FindFallbackFont(requiredFontParameters, firstCodePoint, sourceElementNames);
        if (fallbackFont != null)
        {
            return fallbackFont;
        }
        IDocumentProcessor fontDescriptor2 = fontRegistry.GetDefault();
        if (fontDescriptor2 == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580250065));
        }
        // The result is whatever TryProcess writes to its out value, returned whether or not it
        // reports success.
        fontDescriptor2.TryProcess(resourceProvider, builderFactory, firstCodePoint, requiredFontParameters, out fallbackFont);
        return fallbackFont;
    }

    /// <summary>
    /// Tries, in order: the fontDataReader blob (cached per chain and per content), a name chosen
    /// from the code point, one fixed name, encoding-table bit tests when the code point has a
    /// block index, and finally one more fixed name. Returns null if all of these fail.
    /// </summary>
    private ITextMetrics FindFallbackFont(OperatorBase2 fontParameters, int firstCodePoint, List<string> sourceElementNames)
    {
        if (fontDataReader != null)
        {
            // The key holds the name list by reference and hashes it on each lookup, so the list
            // must not change after the key is stored.
            FontMatcher.FontChainKey key = new FontMatcher.FontChainKey(fontParameters, sourceElementNames, firstCodePoint);
            if (chainCache.ContainsKey(key))
            {
                // A cache hit still calls CreateElement, producing a fresh metrics object around
                // the cached font for the current parameters.
                return builderFactory.CreateElement(fontParameters, chainCache[key]);
            }
            // Describes the request to the layout builder using the names, the stretch as a
            // percentage, a text form of GetMediaBox and the weight as an int. The reader then
            // returns the bytes, or null.
            TextStyle7 textStyle = layoutBuilder.CreateRun(sourceElementNames, ZoomConverter.ZoomToPercent(fontParameters.Resources), ModeNames5.ToText(fontParameters.GetMediaBox()), (int)fontParameters.GetFontWeight());
            byte[] fontData = fontDataReader.ReadBlob(textStyle, firstCodePoint);
            if (fontData != null)
            {
                FontMatcher.FontDataKey key2 = new FontMatcher.FontDataKey(fontData);
                IFontMetrics value;
                if (dataCache.TryGetValue(key2, out value))
                {
                    // Identical bytes were already parsed for another chain, so this chain is
                    // pointed at the existing metrics and no parse happens.
                    chainCache[key] = value;
                    return builderFactory.CreateElement(fontParameters, value);
                }
                IDecoder decoder = builderFactory.GetDocument();
                // TryLoad is attempted only after TryParse fails. If both fail, nothing is cached,
                // so the same request reads the blob again next time before falling through to the
                // name-based steps.
                if (decoder.TryParse(fontData, out value) || decoder.TryLoad(fontData, out value))
                {
                    dataCache.Add(key2, value);
                    chainCache[key] = value;
                    return builderFactory.CreateElement(fontParameters, value);
                }
            }
        }
        // Null when no branch of GetFallbackFamilyName matches, and this step is then skipped.
        string text = GetFallbackFamilyName(firstCodePoint);
        if (text != null)
        {
            IDocumentProcessor fontDescriptor = FindFontDescriptor(fontParameters, text);
            if (fontDescriptor != null && fontDescriptor.TryProcess(resourceProvider, builderFactory, firstCodePoint, fontParameters, out var font))
            {
                return font;
            }
        }
        IDocumentProcessor fontDescriptor2 = FindFontDescriptor(fontParameters, StringDecoder2.GetString(1580727311));
        if (fontDescriptor2 != null && fontDescriptor2.TryProcess(resourceProvider, builderFactory, firstCodePoint, fontParameters, out var font2))
        {
            return font2;
        }
        // A null block index skips all encoding-table tests and goes straight to the last fixed
        // name.
        byte? blockIndex = UnicodeBlockLookup.GetUnicodeBlockIndex(firstCodePoint);
        if (blockIndex.HasValue)
        {
            // Splits the block index into a 32-bit word and a bit within it. Example: index 70
            // falls in 64–95, so num = 2 and bit = 70 − 64 = 6, which tests bit 6 of
            // GlyphCodes()[2]. Indices 96 and above all go to word 3.
            int num = 0;
            if (blockIndex.Value >= 32 && blockIndex.Value < 64)
            {
                num = 1;
            }
            if (blockIndex.Value >= 64 && blockIndex.Value < 96)
            {
                num = 2;
            }
            if (blockIndex.Value >= 96)
            {
                num = 3;
            }
            byte bit = (byte)(blockIndex.Value - 32 * num);
            ITextMetrics font3;
            // Checks the tables for the requested names first, then the tables for their mapped
            // names, then two fixed names, and finally every registry entry. The first table whose
            // bit is set and whose face processes wins.
            foreach (string name in sourceElementNames)
            {
                IFontEncodingTable encodingTable = fontRegistry.GetEntry(name);
                if (TryEncodingTable(encodingTable, fontParameters, firstCodePoint, num, bit, out font3))
                {
                    return font3;
                }
            }
            foreach (string name in sourceElementNames)
            {
                string mappedName = FontNameHelper.GetMappedFontFamilyName(name);
                // Names without a mapping are skipped here, since a lookup under an empty name
                // would add nothing.
                if (string.IsNullOrEmpty(mappedName))
                {
                    continue;
                }
                IFontEncodingTable encodingTable = fontRegistry.GetEntry(mappedName);
                if (TryEncodingTable(encodingTable, fontParameters, firstCodePoint, num, bit, out font3))
                {
                    return font3;
                }
            }
            IFontEncodingTable encodingTable2 = fontRegistry.GetEntry(StringDecoder2.GetString(1580727311));
            if (TryEncodingTable(encodingTable2, fontParameters, firstCodePoint, num, bit, out font3))
            {
                return font3;
            }
            IFontEncodingTable encodingTable3 = fontRegistry.GetEntry(StringDecoder2.GetString(1580249627));
            if (TryEncodingTable(encodingTable3, fontParameters, firstCodePoint, num, bit, out font3))
            {
                return font3;
            }
            // Last resort over the whole registry, in the order GetEntries yields its entries.
            foreach (IFontEncodingTable encodingTable4 in fontRegistry.GetEntries())
            {
                if (TryEncodingTable(encodingTable4, fontParameters, firstCodePoint, num, bit, out font3))
                {
                    return font3;
                }
            }
        }
        IDocumentProcessor fontDescriptor3 = FindFontDescriptor(fontParameters, StringDecoder2.GetString(1580728209));
        if (fontDescriptor3 != null)
        {
            fontDescriptor3.TryProcess(resourceProvider, builderFactory, firstCodePoint, fontParameters, out var font4);
            return font4;
        }
        return null;
    }

    /// <summary>
    /// Succeeds only when the table has a word at bitIndex, has at least one fallback name, the
    /// code point is not excluded, the chosen bit is set, and the named face is found and
    /// processes.
    /// </summary>
    private bool TryEncodingTable(IFontEncodingTable encodingTable, OperatorBase2 fontParameters, int firstCodePoint, int bitIndex, byte cBit, out ITextMetrics fontFromCache)
    {
        // Length < bitIndex + 1 guarantees that GlyphCodes()[bitIndex] below is in range.
        if (encodingTable == null || encodingTable.GlyphCodes() == null || encodingTable.GlyphCodes().Length < bitIndex + 1 || encodingTable.FallbackNames().Count == 0)
        {
            fontFromCache = null;
            return false;
        }
        // The face name comes from key 0, then key 1033, then the first value in the collection. A
        // null first value means there is no usable name.
        if (!encodingTable.FallbackNames().TryGetValue(0, out var value) && !encodingTable.FallbackNames().TryGetValue(1033, out value))
        {
            value = Enumerable.FirstOrDefault(encodingTable.FallbackNames().Values);
            if (value == null)
            {
                fontFromCache = null;
                return false;
            }
        }
        if (FontNameHelper.IsExcludedCodePoint(firstCodePoint))
        {
            fontFromCache = null;
            return false;
        }
        // An all-zero word cannot have the tested bit set, so it fails early without the mask.
        uint num = encodingTable.GlyphCodes()[bitIndex];
        if (num == 0)
        {
            fontFromCache = null;
            return false;
        }
        if ((num & (1 << (int)cBit)) == 0)
        {
            fontFromCache = null;
            return false;
        }
        // Passing false restricts the search to fontRegistry and ignores rules from Register.
        IDocumentProcessor fontDescriptor = FindFontDescriptor(fontParameters, value, doNotSelectLocalFonts: false);
        if (fontDescriptor == null)
        {
            fontFromCache = null;
            return false;
        }
        return fontDescriptor.TryProcess(resourceProvider, builderFactory, firstCodePoint, fontParameters, out fontFromCache);
    }

    /// <summary>
    /// Compares the lowercased name against two names, each of which yields a single extra name to
    /// try. Any other name yields none.
    /// </summary>
    private IEnumerable<string> GetGenericAlternatives(string name)
    {
        // Lowercasing with the invariant culture makes the match case-insensitive and independent
        // of the current culture.
        string lowerName = name.ToLower(CultureInfo.InvariantCulture);
        if (lowerName == StringDecoder2.GetString(1580665639))
        {
            return new string[1] { StringDecoder2.GetString(1580728209) };
        }
        if (lowerName == StringDecoder2.GetString(1580665812))
        {
            return new string[1] { StringDecoder2.GetString(1580727886) };
        }
        return Enumerable.Empty<string>();
    }

    /// <summary>
    /// Narrows candidates in three stages: stretch, style, weight. Each stage passes its survivors
    /// to the next, and the final pick is cached under the full request.
    /// </summary>
    private IDocumentProcessor FindFontDescriptor(OperatorBase2 fontParameters, string sourceElementName, bool doNotSelectLocalFonts = false)
    {
        FontMatcher.FontMatchKey key = new FontMatcher.FontMatchKey(fontParameters, sourceElementName, doNotSelectLocalFonts);
        // On a miss, TryGetValue leaves value null; the weight stage below relies on that starting
        // value.
        if (descriptorCache.TryGetValue(key, out var value))
        {
            return value;
        }
        // With the local flag set, fontRegistry is consulted only when FindRules returns null. An
        // empty, non-null result from FindRules ends the search at the next check.
        IEnumerable<IDocumentProcessor> enumerable = (doNotSelectLocalFonts ? (registeredFonts.FindRules(sourceElementName) ?? fontRegistry.FindEntries(sourceElementName)) : fontRegistry.FindEntries(sourceElementName));
        if (enumerable == null || !enumerable.Any())
        {
            return null;
        }
        List<IDocumentProcessor> list = new List<IDocumentProcessor>();
        foreach (IDocumentProcessor item in enumerable)
        {
            // Exact stretch matches win. Otherwise the nearest stretch in one direction is used,
            // then the other.
            if (item.GetContext() == fontParameters.Resources)
            {
                list.Add(item);
            }
        }
        if (list.Count == 0)
        {
            // At or below Normal, narrower faces are preferred; above it, wider ones. A failed
            // Collect leaves the list empty, so the second call starts clean.
            if (fontParameters.Resources <= Binding.Normal)
            {
                if (!CollectNarrowerStretch(fontParameters.Resources, enumerable, list) && !CollectWiderStretch(fontParameters.Resources, enumerable, list))
                {
                    return null;
                }
            }
            else if (!CollectWiderStretch(fontParameters.Resources, enumerable, list) && !CollectNarrowerStretch(fontParameters.Resources, enumerable, list))
            {
                return null;
            }
        }
        // Italic falls back to oblique and oblique falls back to italic; if neither exists, all
        // faces pass only when HasFillFlag is set. Any other style tries itself, then oblique,
        // then all faces.
        List<IDocumentProcessor> list2 = new List<IDocumentProcessor>();
        if (fontParameters.Style == ColorValue2.Italic)
        {
            if (!CollectStyleMatches(fontParameters.Style, list, list2) && !CollectStyleMatches(ColorValue2.Oblique, list, list2))
            {
                if (fontParameters.HasFillFlag)
                {
                    list2 = list;
                }
                else
                {
                    return null;
                }
            }
        }
        else if (fontParameters.Style == ColorValue2.Oblique)
        {
            if (!CollectStyleMatches(fontParameters.Style, list, list2) && !CollectStyleMatches(ColorValue2.Italic, list, list2))
            {
                if (fontParameters.HasFillFlag)
                {
                    list2 = list;
                }
                else
                {
                    return null;
                }
            }
        }
        else if (!CollectStyleMatches(fontParameters.Style, list, list2) && !CollectStyleMatches(ColorValue2.Oblique, list, list2))
        {
            list2 = list;
        }
        // An exact weight match is taken first.
        foreach (IDocumentProcessor item2 in list2)
        {
            if (item2.GetOptions() == fontParameters.Paint)
            {
                value = item2;
                break;
            }
        }
        if (value == null)
        {
            // Below Normal, the nearest lighter face is preferred; above Medium, the nearest
            // heavier one. In each case the other direction is the fallback.
            if (fontParameters.Paint < FontWeight2.Normal)
            {
                value = FindLighterWeight(fontParameters.Paint, list2) ?? FindHeavierWeight(fontParameters.Paint, list2);
            }
            else if (fontParameters.Paint > FontWeight2.Medium)
            {
                value = FindHeavierWeight(fontParameters.Paint, list2) ?? FindLighterWeight(fontParameters.Paint, list2);
            }
            else
            {
                // Normal and Medium stand in for each other before searching outward: lighter than
                // Normal first, then heavier than Medium.
                FontWeight2 weight = ((fontParameters.Paint == FontWeight2.Normal) ? FontWeight2.Medium : FontWeight2.Normal);
                foreach (IDocumentProcessor item3 in list2)
                {
                    if (item3.GetOptions() == weight)
                    {
                        value = item3;
                        break;
                    }
                }
                if (value == null)
                {
                    value = FindLighterWeight(FontWeight2.Normal, list2) ?? FindHeavierWeight(FontWeight2.Medium, list2);
                }
            }
        }
        if (value == null)
        {
            return null;
        }
        // Add cannot collide here, because the key was absent at the TryGetValue above.
        descriptorCache.Add(key, value);
        return value;
    }

    /// <summary>
    /// Appends matches to result and reports whether result is non-empty. Callers try a second
    /// style only after the first added nothing, so the count reflects the current call.
    /// </summary>
    private bool CollectStyleMatches(ColorValue2 targetFontStyle, List<IDocumentProcessor> fonts, List<IDocumentProcessor> result)
    {
        foreach (IDocumentProcessor font in fonts)
        {
            if (font.GetResult() == targetFontStyle)
            {
                result.Add(font);
            }
        }
        return result.Count != 0;
    }

    /// <summary>
    /// Only primitive values of type 23 are compared, case-insensitively, against five names; each
    /// match returns a substitute and sets isMapped. Every other value is returned as its CSSText,
    /// unchanged and not lowercased.
    /// </summary>
    private string ResolveFamilyName(CssPrimitiveValue fontFamilyName, out bool isMapped)
    {
        if (fontFamilyName.PrimitiveType == 23)
        {
            string lowerName = fontFamilyName.CSSText.ToLower(CultureInfo.InvariantCulture);
            if (lowerName == StringDecoder2.GetString(1580367477))
            {
                isMapped = true;
                return StringDecoder2.GetString(1580727311);
            }
            if (lowerName == StringDecoder2.GetString(1580462580))
            {
                isMapped = true;
                return StringDecoder2.GetString(1580728209);
            }
            if (lowerName == StringDecoder2.GetString(1580249633))
            {
                isMapped = true;
                return StringDecoder2.GetString(1580249813);
            }
            if (lowerName == StringDecoder2.GetString(1580249655))
            {
                isMapped = true;
                return StringDecoder2.GetString(1580728209);
            }
            if (lowerName == StringDecoder2.GetString(1580249797))
            {
                isMapped = true;
                return StringDecoder2.GetString(1580727886);
            }
        }
        isMapped = false;
        return fontFamilyName.CSSText;
    }

    /// <summary>
    /// Returns the face with the heaviest weight strictly below the target, or null. Example: with
    /// face weights whose int values are 100, 300 and 700 and a target of 400, it returns the 300
    /// face. Since num starts at 0, a face whose weight is 0 is never chosen.
    /// </summary>
    private IDocumentProcessor FindLighterWeight(FontWeight2 targetFontWeight, IEnumerable<IDocumentProcessor> fonts)
    {
        if (targetFontWeight == FontWeight2.Thin)
        {
            return null;
        }
        int num = 0;
        IDocumentProcessor result = null;
        foreach (IDocumentProcessor font in fonts)
        {
            if ((int)font.GetOptions() < (int)targetFontWeight && (int)font.GetOptions() > num)
            {
                result = font;
                num = (int)font.GetOptions();
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the face with the lightest weight strictly above the target, or null. With the same
    /// faces and target 400 it returns 700. Since num starts at 1000, weights of 1000 or more are
    /// never chosen.
    /// </summary>
    private IDocumentProcessor FindHeavierWeight(FontWeight2 targetFontWeight, IEnumerable<IDocumentProcessor> fonts)
    {
        if (targetFontWeight == FontWeight2.Black)
        {
            return null;
        }
        int num = 1000;
        IDocumentProcessor result = null;
        foreach (IDocumentProcessor font in fonts)
        {
            if ((int)font.GetOptions() > (int)targetFontWeight && (int)font.GetOptions() < num)
            {
                result = font;
                num = (int)font.GetOptions();
            }
        }
        return result;
    }

    /// <summary>
    /// Collects every face tied for the smallest stretch strictly wider than the target. A new
    /// closer stretch clears the earlier ties. Example: faces at two wider stretches, where the
    /// nearer one has two faces, give just those two.
    /// </summary>
    private bool CollectWiderStretch(Binding targetFontStretch, IEnumerable<IDocumentProcessor> fonts, List<IDocumentProcessor> result)
    {
        if (targetFontStretch == Binding.UltraExpanded)
        {
            return false;
        }
        // Starting at the widest value lets faces at that exact stretch be added through the
        // equality branch until a narrower wide face replaces them.
        Binding closest = Binding.UltraExpanded;
        foreach (IDocumentProcessor font in fonts)
        {
            if (font.GetContext() <= targetFontStretch)
            {
                continue;
            }
            if (font.GetContext() == closest)
            {
                result.Add(font);
                continue;
            }
            if (font.GetContext() < closest)
            {
                result.Clear();
                closest = font.GetContext();
                result.Add(font);
            }
        }
        return result.Count != 0;
    }

    /// <summary>
    /// Mirror of CollectWiderStretch: keeps all faces tied for the largest stretch strictly
    /// narrower than the target. It returns false when the target is already the narrowest value.
    /// </summary>
    private bool CollectNarrowerStretch(Binding targetFontStretch, IEnumerable<IDocumentProcessor> fonts, List<IDocumentProcessor> result)
    {
        if (targetFontStretch == Binding.UltraCondensed)
        {
            return false;
        }
        Binding closest = Binding.UltraCondensed;
        foreach (IDocumentProcessor font in fonts)
        {
            if (font.GetContext() >= targetFontStretch)
            {
                continue;
            }
            if (font.GetContext() == closest)
            {
                result.Add(font);
                continue;
            }
            if (font.GetContext() > closest)
            {
                result.Clear();
                closest = font.GetContext();
                result.Add(font);
            }
        }
        return result.Count != 0;
    }

    /// <summary>
    /// Branches are tested in order and the first match wins, so overlapping ranges go to the
    /// earliest branch. For example, 12290 matches the second branch, and 3200–3327 is taken before
    /// the 3072–3327 test. Returns null when nothing matches.
    /// </summary>
    private string GetFallbackFamilyName(int codePoint)
    {
        string result = null;
        if (codePoint == 8220 || codePoint == 8221 || codePoint == 8230 || codePoint == 8226)
        {
            result = StringDecoder2.GetString(1580727311);
        }
        else if ((codePoint >= 19968 && codePoint <= 40869) || codePoint == 12290)
        {
            result = StringDecoder2.GetString(1580379404);
        }
        else if (codePoint >= 12353 && codePoint <= 12543)
        {
            result = StringDecoder2.GetString(1580249825);
        }
        else if ((codePoint >= 19968 && codePoint <= 40869) || codePoint == 65093 || codePoint == 65094)
        {
            result = StringDecoder2.GetString(1580249841);
        }
        else if (codePoint >= 12353 && codePoint <= 13277 && codePoint != 12539)
        {
            result = StringDecoder2.GetString(1580249728);
        }
        else if ((codePoint >= 1328 && codePoint <= 1423) || (codePoint >= 4256 && codePoint <= 4351))
        {
            result = StringDecoder2.GetString(1580249748);
        }
        else if (codePoint >= 44032 && codePoint <= 55215)
        {
            result = StringDecoder2.GetString(1580249770);
        }
        else if (codePoint >= 2304 && codePoint <= 2431)
        {
            result = StringDecoder2.GetString(1580249782);
        }
        else if (codePoint >= 4608 && codePoint <= 4991)
        {
            result = StringDecoder2.GetString(1580252485);
        }
        else if (codePoint >= 2432 && codePoint <= 2559)
        {
            result = StringDecoder2.GetString(1580252505);
        }
        else if (codePoint >= 2688 && codePoint <= 2815)
        {
            result = StringDecoder2.GetString(1580252524);
        }
        else if (codePoint >= 3200 && codePoint <= 3327)
        {
            result = StringDecoder2.GetString(1580252515);
        }
        else if (codePoint >= 2560 && codePoint <= 2687)
        {
            result = StringDecoder2.GetString(1580252535);
        }
        else if (codePoint >= 3456 && codePoint <= 3583)
        {
            result = StringDecoder2.GetString(1580252427);
        }
        else if (codePoint >= 2944 && codePoint <= 3071)
        {
            result = StringDecoder2.GetString(1580252436);
        }
        else if (codePoint >= 3072 && codePoint <= 3327)
        {
            result = StringDecoder2.GetString(1580252456);
        }
        else if (codePoint >= 3584 && codePoint <= 3711)
        {
            result = StringDecoder2.GetString(1580252478);
        }
        else if (codePoint >= 1792 && codePoint <= 1871)
        {
            result = StringDecoder2.GetString(1580252621);
        }
        else if (codePoint >= 3840 && codePoint <= 4095)
        {
            result = StringDecoder2.GetString(1580252629);
        }
        else if (codePoint >= 1920 && codePoint <= 1983)
        {
            result = StringDecoder2.GetString(1580252668);
        }
        else if (codePoint >= 3712 && codePoint <= 3839)
        {
            result = StringDecoder2.GetString(1580252658);
        }
        else if (codePoint >= 2816 && codePoint <= 2943)
        {
            result = StringDecoder2.GetString(1580252546);
        }
        else if (codePoint >= 4096 && codePoint <= 4255)
        {
            result = StringDecoder2.GetString(1580252560);
        }
        else if (codePoint >= 5120 && codePoint <= 5759)
        {
            result = StringDecoder2.GetString(1580252605);
        }
        else if (codePoint >= 5024 && codePoint <= 5119)
        {
            result = StringDecoder2.GetString(1580252594);
        }
        else if (codePoint >= 5760 && codePoint <= 5887 || codePoint >= 8960 && codePoint <= 9215 || codePoint >= 9312 && codePoint <= 9471 || codePoint >= 8192 && codePoint <= 8351 || codePoint >= 8400 && codePoint <= 8447 || codePoint >= 9472 && codePoint <= 9727 || codePoint >= 9728 && codePoint <= 9983 || codePoint >= 9984 && codePoint <= 10223 || codePoint >= 10624 && codePoint <= 10751 || codePoint >= 11513 && codePoint <= 11519 || codePoint >= 11776 && codePoint <= 11844 || codePoint == 12290 || codePoint == 12291 || codePoint == 12349)
        {
            result = StringDecoder2.GetString(1580249627);
        }
        else if (codePoint >= 126980 && codePoint <= 129784)
        {
            result = StringDecoder2.GetString(1580252247);
        }
        else if (codePoint == 12289)
        {
            result = StringDecoder2.GetString(1580252258);
        }
        else if (codePoint == 9679)
        {
            result = StringDecoder2.GetString(1580252165);
        }
        else if (codePoint >= 6016 && codePoint <= 6143)
        {
            result = StringDecoder2.GetString(1580462996);
        }
        else if ((codePoint >= 12296 && codePoint < 12353) || codePoint == 12539)
        {
            result = StringDecoder2.GetString(1580252206);
        }
        else if (codePoint >= 6144 && codePoint <= 6319)
        {
            result = StringDecoder2.GetString(1580252215);
        }
        else if (codePoint >= 64831 && codePoint <= 65381)
        {
            result = StringDecoder2.GetString(1580249841);
        }
        else if (codePoint >= 1566 && codePoint <= 1791)
        {
            result = StringDecoder2.GetString(1580727311);
        }
        else if (codePoint == 65510)
        {
            result = StringDecoder2.GetString(1580252381);
        }
        return result;
    }

    private sealed partial class TableFontRequest : OperatorBase2
    {
        /// <summary>
        /// Requires the session's render state to implement IFontCatalog2, and the family and
        /// synthesis values to be CssValueList; otherwise a cast throws InvalidCastException.
        /// Example of the size scaling: 12.3456 becomes 12345, because the cast truncates.
        /// </summary>
        internal static OperatorBase2 Create(DocumentSession2 documentSession)
        {
            IFontCatalog2 catalog = (IFontCatalog2)documentSession.GetRenderState();
            // The size is multiplied before it is cast to an integer, so fractional sizes keep
            // their precision down to a thousandth.
            return new FontMatcher.TableFontRequest((CssValueList)catalog.GetKerning(ValueKind2.FontFamily), catalog.GetKerning(ValueKind2.FontStretch), catalog.GetKerning(ValueKind2.FontStyle), catalog.GetKerning(ValueKind2.FontWeight), (int)(((CssPrimitiveValue)catalog.GetKerning(ValueKind2.FontSize)).GetFloatValue(9) * 1000), (CssValueList)catalog.GetKerning(ValueKind2.FontSynthesis), catalog.GetKerning(ValueKind2.FontVariant));
        }
    }

    /// <summary>
    /// Dictionary key over raw font bytes. The hash is an MD5 digest folded to an int, while
    /// equality compares every byte, so a hash collision can never merge two different blobs.
    /// </summary>
    private sealed class FontDataKey : IEquatable<FontMatcher.FontDataKey>
    {
        private readonly byte[] fontData;

        /// <summary>
        /// Filled on first GetHashCode, so the digest is computed at most once for each key object.
        /// </summary>
        private int? hashCode;

        public FontDataKey(byte[] fontData)
        {
            this.fontData = fontData;
        }

        public override int GetHashCode()
        {
            if (!hashCode.HasValue)
            {
                using (MD5 md5 = MD5.Create())
                {
                    hashCode = HashCombiner2.GetSequenceHash<byte>(md5.ComputeHash(fontData));
                }
            }
            return hashCode.Value;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if ((object)this == obj)
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((FontMatcher.FontDataKey)obj);
        }

        /// <summary>
        /// Checks length first, then compares byte by byte, returning at the first difference.
        /// </summary>
        public bool Equals(FontMatcher.FontDataKey other)
        {
            if (other == null)
            {
                return false;
            }
            if ((object)this == other)
            {
                return true;
            }
            byte[] array = other.fontData;
            if (array.Length != fontData.Length)
            {
                return false;
            }
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != fontData[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Key for descriptorCache, built from the parameter values that FindFontDescriptor reads plus
    /// both flags. The name is compared with ==, which is case-sensitive, so names differing only
    /// in case are cached separately.
    /// </summary>
    private sealed class FontMatchKey : IEquatable<FontMatcher.FontMatchKey>
    {
        private readonly string sourceElementName;

        private readonly Binding targetFontStretch;

        private readonly ColorValue2 targetFontStyle;

        private readonly FontWeight2 targetFontWeight;

        private readonly bool hasFillFlag;

        private readonly bool hasStrokeFlag;

        private readonly bool doNotSelectLocalFonts;

        public FontMatchKey(OperatorBase2 fontParameters, string sourceElementName, bool doNotSelectLocalFonts)
        {
            this.sourceElementName = sourceElementName;
            targetFontStretch = fontParameters.Resources;
            targetFontStyle = fontParameters.Style;
            targetFontWeight = fontParameters.Paint;
            hasFillFlag = fontParameters.HasFillFlag;
            hasStrokeFlag = fontParameters.HasStrokeFlag;
            this.doNotSelectLocalFonts = doNotSelectLocalFonts;
        }

        public override int GetHashCode()
        {
            // Uses the same seven fields as Equals, so equal keys always hash alike.
            return HashCombiner2.Combine(sourceElementName.GetHashCode(), targetFontStretch.GetHashCode(), targetFontStyle.GetHashCode(), targetFontWeight.GetHashCode(), hasFillFlag.GetHashCode(), hasStrokeFlag.GetHashCode(), doNotSelectLocalFonts.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if ((object)this == obj)
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((FontMatcher.FontMatchKey)obj);
        }

        public bool Equals(FontMatcher.FontMatchKey other)
        {
            if (other == null)
            {
                return false;
            }
            if ((object)this == other)
            {
                return true;
            }
            return sourceElementName == other.sourceElementName && targetFontStretch == other.targetFontStretch && targetFontStyle == other.targetFontStyle && targetFontWeight == other.targetFontWeight && hasFillFlag == other.hasFillFlag && hasStrokeFlag == other.hasStrokeFlag && doNotSelectLocalFonts == other.doNotSelectLocalFonts;
        }
    }

    /// <summary>
    /// Key for chainCache. It omits the fill and stroke flags, so requests differing only in those
    /// flags share a fallback chain.
    /// </summary>
    private sealed class FontChainKey : IEquatable<FontMatcher.FontChainKey>
    {
        private readonly List<string> sourceElementNames;

        private readonly Binding targetFontStretch;

        private readonly ColorValue2 targetFontStyle;

        private readonly FontWeight2 targetFontWeight;

        private readonly int startCodePoint;

        public FontChainKey(OperatorBase2 fontParameters, List<string> sourceElementNames, int startCodePoint)
        {
            this.sourceElementNames = sourceElementNames;
            targetFontStretch = fontParameters.Resources;
            targetFontStyle = fontParameters.Style;
            targetFontWeight = fontParameters.Paint;
            this.startCodePoint = startCodePoint;
        }

        public override int GetHashCode()
        {
            // The name list is hashed as an ordered sequence, matching the order-sensitive
            // SequenceEqual in Equals.
            return HashCombiner2.Combine(HashCombiner2.GetSequenceHash<string>(sourceElementNames), targetFontStretch.GetHashCode(), targetFontStyle.GetHashCode(), targetFontWeight.GetHashCode(), startCodePoint.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if ((object)this == obj)
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((FontMatcher.FontChainKey)obj);
        }

        public bool Equals(FontMatcher.FontChainKey other)
        {
            if (other == null)
            {
                return false;
            }
            if ((object)this == other)
            {
                return true;
            }
            return sourceElementNames.SequenceEqual(other.sourceElementNames) && targetFontStretch == other.targetFontStretch && targetFontWeight == other.targetFontWeight && targetFontStyle == other.targetFontStyle && startCodePoint == other.startCodePoint;
        }
    }
}
