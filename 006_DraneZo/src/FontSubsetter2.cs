/*
 * Finds, for each font, the characters a document actually draws and swaps in smaller embedded
 * fonts that hold only those glyphs. SetSubsetStrategy drives the whole run: store the strategy,
 * scan every page, subset each font found, register the subsets, then apply them. All steps share
 * the subsetterData dictionary, keyed by font object id, and each value records the font's
 * characters, pages and resulting subset font. The strategy must be stored before scanning,
 * because the embedding checks made during the scan read it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;

internal sealed partial class FontSubsetter2 : IFontSubsetConfigurable, IPageProcessor
{
    /// <summary>
    /// Usage record for one font: its distinct drawn characters in first-seen order, the pages that
    /// use it, and, once built, the subset font (GetSecond; the original is GetFirst).
    /// </summary>
    private sealed class FontUsage : IIntArrayProvider, IPairProvider
    {
        private IFontHost fontObject;

        /// <summary>
        /// Highest character code recorded so far, starting at 0.
        /// </summary>
        private int _id;

        /// <summary>
        /// Built from tempGlyphsList on the first GetUsedChars call and cached, so characters
        /// collected after that call are not reflected.
        /// </summary>
        private string minimalGlyphSubset;

        private IFontHost embededFontStream;

        private StringBuilder tempGlyphsList = new StringBuilder();

        /// <summary>
        /// One flag per UTF-16 value (0 to 65535), so any char indexes it directly; nonzero means
        /// the char is already in tempGlyphsList.
        /// </summary>
        private byte[] isGlyphUsed = new byte[65536];

        private List<int> usingPages = new List<int>();

        public FontUsage(IFontHost font)
        {
            fontObject = font;
        }

        internal IFontHost GetFont()
        {
            return fontObject;
        }

        internal string GetUsedChars()
        {
            if (minimalGlyphSubset == null)
            {
                BuildUsedChars();
            }

            return minimalGlyphSubset;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int[] GetPageNumbers()
        {
            return usingPages.ToArray();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public IFontHost GetSecond()
        {
            return embededFontStream;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public IFontHost GetFirst()
        {
            return fontObject;
        }

        /// <summary>
        /// Only TextRendererBase targets are read: a glyph-position operand contributes every
        /// string element, and a chainable one contributes its single value. Each is read through a
        /// cursor built with this font. Any other operator is ignored.
        /// </summary>
        public void RecordOperator(TextSegment3 textOperator, Page page)
        {
            TextRendererBase textOperatorValues = textOperator.Source.Operator.GetTarget() as TextRendererBase;

            if (textOperatorValues == null)
            {
                return;
            }

            if (textOperatorValues is GlyphPositionOperand textOperatorValuesArray)
            {
                PdfValue[] value = textOperatorValuesArray.GetValues();

                for (int i = 0; i < value.Length; i++)
                {
                    if (value[i].Kind == ValueKind.String)
                    {
                        CollectChars(NodeConversion.ToFieldTarget(value[i].GetReference(), fontObject), textOperator, page);
                    }
                }
            }
            else if (textOperatorValues is IChainable @string)
            {
                CollectChars(NodeConversion.ToFieldTarget(@string.GetValue(), fontObject), textOperator, page);
            }
        }

        /// <summary>
        /// The Contains check keeps the list free of duplicates, so each page appears once in
        /// GetPageNumbers.
        /// </summary>
        public void AddPage(int pageIndex)
        {
            if (!usingPages.Contains(pageIndex))
            {
                usingPages.Add(pageIndex);
            }
        }

        public void SetSubsetFont(IFontHost embededFontStream)
        {
            this.embededFontStream = embededFontStream;
        }

        internal bool IsOnPage(int pageIndex)
        {
            return usingPages.Contains(pageIndex);
        }

        /// <summary>
        /// Example: reading "abca" with nothing seen appends "abc", skips the second 'a', and
        /// leaves _id at 'c' (99).
        /// </summary>
        private void CollectChars(ITextCursor value, TextSegment3 textOperator, Page page)
        {
            string values = value.ReadRest();

            for (int i = 0; i < values.Length; i++)
            {
                char key = values[i];

                if (isGlyphUsed[key] == 0)
                {
                    isGlyphUsed[key] = 1;

                    tempGlyphsList.Append(key);

                    if (_id < key)
                    {
                        _id = key;
                    }
                }
            }
        }

        private void BuildUsedChars()
        {
            minimalGlyphSubset = tempGlyphsList.ToString();
        }
    }

    private Document document;

    private FontSubsetStrategy subsetturStrategy;

    /// <summary>
    /// Only fonts that passed CheckEmbeddable and ShouldSubset get an entry.
    /// </summary>
    private Dictionary<int, FontUsage> subsetterData = new Dictionary<int, FontUsage>();

    public FontSubsetter2(Document document)
    {
        this.document = document;
    }

    /// <summary>
    /// Returns right after scanning when no font qualified. A font whose subsetting is skipped
    /// keeps a null subset and is left out by RegisterSubsets.
    /// </summary>
    public void SetSubsetStrategy(FontSubsetStrategy subsetturStrategy)
    {
        this.subsetturStrategy = subsetturStrategy;

        CollectUsage();

        if (subsetterData.Count == 0)
        {
            return;
        }

        foreach (int id in subsetterData.Keys)
        {
            SubsetFont(subsetterData[id]);
        }

        RegisterSubsets();

        ApplySubsetFonts();
    }

    private void CollectUsage()
    {
        ScanPages();
    }

    /// <summary>
    /// Pages are numbered from 1 to Count. Unparsed contents are parsed first, because
    /// ProcessOperators returns early on unparsed collections. FreeMemory runs after each page is
    /// handled.
    /// </summary>
    private void ScanPages()
    {
        IPageRenderer absorber = DocumentAccess.CreateDefaultProvider();

        for (int pageIndex = 1; pageIndex <= document.Pages.Count; pageIndex++)
        {
            Page page = document.Pages.GetPage(pageIndex);

            if (page != null)
            {
                if (page.Contents.IsUnparsed())
                {
                    page.CheckContentsForInlineImages();
                    page.ReadContentsStateFromContentStream();
                }

                ProcessOperators(page, page.Contents, page.Resources);

                absorber.RenderPage(page, this);

                page.FreeMemory();
            }
        }
    }

    /// <summary>
    /// Searching for an empty pattern walks the page's text segments, and each segment's font comes
    /// from its graphics state. On the first sighting of a font id, CheckEmbeddable runs and can
    /// throw. A font rejected by ShouldSubset gets no entry and is checked again at its next
    /// sighting.
    /// </summary>
    public void ProcessOperators(Page page, OperatorCollection collection, Resources resources)
    {
        if (collection == null || collection.IsUnparsed())
        {
            return;
        }

        TextExtractor oe = new TextExtractor(page, page.Resources, collection);

        foreach (QueryState glyphs in oe.SearchText(string.Empty, false))
        {
            for (int i = 0; i < glyphs.Items.Length; i++)
            {
                TextSegment3 textOperator = glyphs.Items[i];

                IFontHost fontObject = textOperator.GetGraphicsState().GetFont();

                if (!subsetterData.ContainsKey(fontObject.GetObjectId()))
                {
                    CheckEmbeddable(fontObject);

                    if (!ShouldSubset(fontObject))
                    {
                        continue;
                    }

                    subsetterData[fontObject.GetObjectId()] = new FontUsage(fontObject);
                }

                subsetterData[fontObject.GetObjectId()].RecordOperator(textOperator, page);

                subsetterData[fontObject.GetObjectId()].AddPage(page.Number);
            }
        }

        // Second pass: drops font resource entries for tracked fonts that drew nothing on this
        // page. Example: a font used only on page 3 loses its entry in page 5's resources.
        // Untracked fonts stay.
        if (page.Resources.Fonts == null)
        {
            return;
        }

        List<string> keysToRemove = new List<string>();

        foreach (KeyValuePair<string, IStreamObject> pair in page.Resources.Fonts.GetEntries())
        {
            if (pair.Value.HasWav())
            {
                int fontId = pair.Value.GetWav().GetObjectId();

                FontUsage utilizedGlyphsList;

                if (subsetterData.TryGetValue(fontId, out utilizedGlyphsList) && !utilizedGlyphsList.IsOnPage(page.Number))
                {
                    keysToRemove.Add(pair.Key);
                }
            }
        }

        foreach (string key in keysToRemove)
        {
            page.Resources.Fonts.RemoveEntry(key);
        }
    }

    /// <summary>
    /// A font for which IsSubset is true and whose metrics are OpenTypeFont must not have a
    /// restricted style handle; other metrics pass. Any other font is checked only when the
    /// strategy is not SubsetEmbeddedFontsOnly, and it must then be embedded or this throws.
    /// </summary>
    private void CheckEmbeddable(IFontHost fontObject)
    {
        if (fontObject.IsSubset())
        {
            OpenTypeFont type1Font = fontObject.GetMetrics() as OpenTypeFont;

            if (type1Font == null)
            {
                return;
            }

            if (CellHelper.GetStyleHandle(type1Font).IsRestricted())
            {
                throw new FontEmbeddingException(StringDecoder2.GetString(1581150148));
            }

            return;
        }

        if (subsetturStrategy == FontSubsetStrategy.SubsetEmbeddedFontsOnly)
        {
            return;
        }

        if (!ProviderSelector2.Select(fontObject).IsEmbedded())
        {
            throw new FontEmbeddingException(StringDecoder2.GetString(1581146770));
        }
    }

    /// <summary>
    /// Under SubsetEmbeddedFontsOnly, only fonts for which IsSubset is true qualify; any other
    /// strategy accepts every font.
    /// </summary>
    private bool ShouldSubset(IFontHost font)
    {
        return font.IsSubset() || subsetturStrategy != FontSubsetStrategy.SubsetEmbeddedFontsOnly;
    }

    /// <summary>
    /// Skips fonts with no metrics or too few glyphs to gain from subsetting. Example: with 10 used
    /// characters, Depth 11 is skipped and Depth 12 proceeds. If AddGlyphs fails, the font is left
    /// as is. Errors while creating or embedding are wrapped in PdfException. SetSubsetFont runs
    /// only after every step succeeds.
    /// </summary>
    private void SubsetFont(FontUsage currentFontInfo)
    {
        if (currentFontInfo.GetFont().GetMetrics() == null || currentFontInfo.GetFont().GetMetrics().Depth() <= currentFontInfo.GetUsedChars().Length + 1)
        {
            return;
        }

        OpenTypeFont ttf = GlyphHelper.CreateSubsetFont(currentFontInfo.GetFont());

        if (!AddGlyphs(currentFontInfo, ttf))
        {
            return;
        }

        PdfFontWrapper embedingFontStreamDictionary;

        INamedValue fontSubset = PdfObjectFactory.CreateName(PdfObjectFactory.CreateSubsetName(ttf.Author()));

        ttf.SetAuthor(fontSubset.GetValue());

        try
        {
            // GetPageNumbers is never empty here: each entry gets AddPage right after it is
            // created.
            embedingFontStreamDictionary = DocumentAccess.CreatePatternProvider().CreateFont(ttf, document.Pages[currentFontInfo.GetPageNumbers()[0]]);
        }
        catch (Exception e)
        {
            throw new PdfException(StringDecoder2.GetString(1581150080), e);
        }

        IContentNode opentypeFontStreamDictionary = embedingFontStreamDictionary.GetWrappedTarget();

        // The subset's name is registered only while the registry is unlocked.
        if (!document.rawDocument.GetRoot().GetResolvedSettings().GetFontNames().GetRegistry().IsLocked())
        {
            document.rawDocument.GetRoot().GetResolvedSettings().GetFontNames().GetRegistry().Register(opentypeFontStreamDictionary.GetMetrics().Author());
        }

        embedingFontStreamDictionary.Prepare();

        try
        {
            DocumentAccess.CreateStreamAdapter(document.rawDocument.GetContext().GetStorage().GetStream()).Embed(embedingFontStreamDictionary, ttf);

            ((FontResource)opentypeFontStreamDictionary).UpdateUsable();

            ((FontResource)opentypeFontStreamDictionary).Reload();

            embedingFontStreamDictionary.SetName(fontSubset, true);

            ((FontFile)opentypeFontStreamDictionary).SetName(fontSubset, true);
        }
        catch (Exception e)
        {
            throw new PdfException(StringDecoder2.GetString(1581149773), e);
        }

        currentFontInfo.SetSubsetFont(embedingFontStreamDictionary);
    }

    /// <summary>
    /// All or nothing: one character with a missing or blank glyph, no outline, or a thrown lookup
    /// makes this return false, and the partly filled ttf is then dropped. Each copied glyph gets a
    /// new index, mapped to its character, with the original width.
    /// </summary>
    private bool AddGlyphs(FontUsage subsetterData, OpenTypeFont ttf)
    {
        string minimalGlyphSubset = subsetterData.GetUsedChars();

        for (int i = 0; i < minimalGlyphSubset.Length; i++)
        {
            char code = minimalGlyphSubset[i];

            ShapeContainer codepoint = null;

            ushort index;

            double emSize;

            try
            {
                GlyphInfo glyphId = GetGlyph(subsetterData.GetFont(), code);

                if (GlyphHelper.IsMissingOrBlank(glyphId))
                {
                    return false;
                }

                codepoint = subsetterData.GetFont().GetMetrics().GetGlyphTable().GetOutline(glyphId);

                if (codepoint == null)
                {
                    return false;
                }

                emSize = subsetterData.GetFont().GetMetrics().FontSet().GetWidth(glyphId);
            }
            catch (Exception)
            {
                return false;
            }

            index = ttf.AddGlyphRecord(codepoint);

            ttf.Encoding().Map(index, code);

            ttf.FontSet().SetWidth(new SymbolKey(index), emSize);
        }

        return true;
    }

    /// <summary>
    /// Only fonts that got a subset are passed on, each as its IIntArrayProvider, which gives its
    /// page numbers.
    /// </summary>
    private void RegisterSubsets()
    {
        Dictionary<int, IIntArrayProvider> subsetInfo = new Dictionary<int, IIntArrayProvider>();

        foreach (int id in subsetterData.Keys)
        {
            if (subsetterData[id].GetSecond() == null)
            {
                continue;
            }

            subsetInfo.Add(id, subsetterData[id]);
        }

        DocumentAccess.CreateContentAdapter(document).SetSubsets(subsetInfo);
    }

    /// <summary>
    /// Picks the FindGlyph overload by wrapper type and returns SymbolKey.GetEmpty() for any other
    /// font type.
    /// </summary>
    private GlyphInfo GetGlyph(IFontHost font, char code)
    {
        if (font is PdfFontWrapper trueTypeFont)
        {
            return GlyphHelper.FindGlyph(trueTypeFont, code);
        }
        else if (font is SpectrumChannel cidFont)
        {
            return GlyphHelper.FindGlyph(cidFont, code);
        }
        else if (font is TextMeasurer7)
        {
            return GlyphHelper.FindGlyph(font, code);
        }

        return SymbolKey.GetEmpty();
    }
}
