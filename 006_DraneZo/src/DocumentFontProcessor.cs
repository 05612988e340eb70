/*
 * Finds the fonts used across a document and, where a subset font has a matching TrueType file in
 * the font catalog, swaps it for a font built from that file and re-applies the page text to it.
 * __n63aa746c821dbe75f51b5f10 drives the run: CollectFonts fills three id-keyed dictionaries,
 * first through ProcessResourceFonts and then through __nc6de52f30bae8d3ac1fdac7e as each page is
 * rendered with this object as processor. Stream ids of retained subset fonts are then gathered,
 * and other subset fonts that do not share those streams get their subset state cleared.
 * ReplaceFonts then builds replacements, rewrites text and frees the touched pages. The
 * dictionaries are created only by the entry method, so __nc6de52f30bae8d3ac1fdac7e cannot run
 * before it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DraneZo;

#nullable enable

internal sealed class DocumentFontProcessor : IReleasable, IPageProcessor
{
    /// <summary>
    /// Holds one replaceable font: the font as found, the replacement built later in ReplaceFonts,
    /// the pages it was seen on and the catalog file matched by CanReplace.
    /// </summary>
    private sealed class FontEntry
    {
        public PdfFontWrapper original;

        /// <summary>
        /// Assigned in ReplaceFonts; entries whose build throws are removed before RewriteText
        /// runs.
        /// </summary>
        public PdfFontWrapper replacement;

        /// <summary>
        /// Distinct page numbers in the order first seen; the first is the page the replacement is
        /// built against.
        /// </summary>
        public List<int> pageNumbers;

        /// <summary>
        /// Null when CanReplace accepted the font only because it is not a subset; ReplaceFonts
        /// drops such entries.
        /// </summary>
        public FontFile2 fontFile;

        public FontEntry(PdfFontWrapper font, int pageNumber, FontFile2 file)
        {
            original = font;
            pageNumbers = new List<int>();
            pageNumbers.Add(pageNumber);
            fontFile = file;
        }
    }

    private Document document;

    /// <summary>
    /// Wrappers that CanReplace rejects and SpectrumChannel fonts that ShouldRetain keeps; the
    /// streams of their subset members make up usedStreamIds, which blocks changes to other fonts
    /// on the same stream.
    /// </summary>
    private Dictionary<int, IFontHost> retainedFonts;

    /// <summary>
    /// IsKnown does not look here, so RegisterWrappedFont checks it itself and only adds a page
    /// number when a known wrapper is seen again.
    /// </summary>
    private Dictionary<int, FontEntry> replaceableFonts;

    /// <summary>
    /// Non-wrapper fonts that are neither FontFile nor retained; their subset members get their
    /// subset state cleared unless they share a stream with a retained font.
    /// </summary>
    private Dictionary<int, IFontHost> otherFonts;

    public DocumentFontProcessor(Document doc)
    {
        document = doc;
    }

    /// <summary>
    /// Every failure is caught and dropped: a throw outside the per-font loop ends the run with
    /// whatever changes were already made, while a throw for one font in the second loop only skips
    /// that font.
    /// </summary>
    public void __n63aa746c821dbe75f51b5f10()
    {
        retainedFonts = new Dictionary<int, IFontHost>();
        otherFonts = new Dictionary<int, IFontHost>();
        replaceableFonts = new Dictionary<int, FontEntry>();
        try
        {
            CollectFonts();
            // Sorted map used as a set of stream ids; key and value are the same id, and
            // duplicates are skipped by the ContainsKey check.
            SortedDictionary<int, int> usedStreamIds = new SortedDictionary<int, int>();
            foreach (int item in retainedFonts.Keys)
            {
                IFontHost font = retainedFonts[item];
                if (font.IsSubset())
                {
                    // For a wrapper the stream is looked up on its wrapped target, as ReplaceFonts
                    // also does.
                    IFontHost target = (!(font is PdfFontWrapper)) ? font : (font as PdfFontWrapper).GetWrappedTarget();
                    FontKind4 kind;
                    PdfStream? stream = GetAssociatedStream(target, out kind);
                    if (stream != null)
                    {
                        int id = stream.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7();
                        if (!usedStreamIds.ContainsKey(id))
                        {
                            usedStreamIds.Add(id, id);
                        }
                    }
                }
            }

            foreach (int item2 in otherFonts.Keys)
            {
                IFontHost font = otherFonts[item2];
                // Only subset fonts are touched, and TextMeasurer7 fonts are never changed here.
                if (!font.IsSubset() || font is TextMeasurer7)
                {
                    continue;
                }

                try
                {
                    // With no retained streams the lookup is skipped and every remaining subset
                    // font is changed.
                    if (usedStreamIds.Count != 0)
                    {
                        FontKind4 kind;
                        PdfStream? stream = GetAssociatedStream(font, out kind);
                        if (stream != null)
                        {
                            int key = stream.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7();
                            // A stream shared with a retained subset font leaves this font
                            // unchanged.
                            if (usedStreamIds.ContainsKey(key))
                            {
                                continue;
                            }
                        }
                    }

                    font.SetSubset(false);
                    // Symbolic fonts that are not ResourceElement get __nd952fafec7c32e2debe872c6
                    // in addition to the cleared subset state.
                    if (font is not ResourceElement && font.IsSymbolic())
                    {
                        font.__nd952fafec7c32e2debe872c6();
                    }
                }
                catch (Exception)
                {
                }
            }

            // ReplaceFonts gets the same ids so that replaceable fonts sharing a retained stream
            // are dropped too.
            ReplaceFonts(usedStreamIds);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The link adapter is given ProcessResourceFonts as its callback; then each page is rendered
    /// with this object as processor, which reaches fonts through the content operators. A font
    /// seen in both passes is filed once, thanks to the IsKnown and replaceableFonts checks.
    /// </summary>
    private void CollectFonts()
    {
        DocumentAccess.CreateLinkAdapter(document, ProcessResourceFonts).__n1b7565e75be73b0bd08f6293();
        IPageRenderer renderer = DocumentAccess.CreateDefaultProvider();
        // Pages are indexed from 1 through Count inclusive.
        for (int i = 1; i <= document.Pages.Count; i++)
        {
            Page page = document.Pages[i];
            renderer.RenderPage(page, this);
        }
    }

    /// <summary>
    /// Resolves each entry of a font map to a font host and files it. A page number of 0 is
    /// ignored, and each key has its own try, so a failing entry skips only that key.
    /// </summary>
    private void ProcessResourceFonts(INamedValueMap fonts, int pageNumber)
    {
        if (pageNumber == 0)
        {
            return;
        }

        foreach (string item in fonts.Keys())
        {
            IFontHost? font = null;
            IStreamObject entry = fonts[item];
            INamedValueMap dictionary = entry.__na9da9eac0c02df734c1add76();
            int id = 0;
            try
            {
                // An entry with a direct reference is resolved through ResolveFontDescriptor with
                // no checks on its dictionary.
                if (entry.HasWav())
                {
                    font = PdfObjectFactory.ResolveFontDescriptor(entry.GetWav());
                    id = font.__n36ed031f86baed71a7a0b0b7();
                    if (IsKnown(id))
                    {
                        continue;
                    }
                }
                else
                {
                    // Otherwise the dictionary must carry the reference and both fixed keys, and
                    // the child under the first key must hold a name equal to a fixed value; any
                    // failed check skips the key.
                    if (dictionary.HasWav())
                    {
                        IChannelState fontObject = dictionary.GetWav();
                        id = fontObject.__n36ed031f86baed71a7a0b0b7();
                        if (IsKnown(id))
                        {
                            continue;
                        }

                        if (!dictionary.ContainsKey(StringDecoder2.GetString(1580725613)) || !dictionary.ContainsKey(StringDecoder2.GetString(1580230355)))
                        {
                            continue;
                        }

                        IStreamObject subtype = dictionary.GetChild(StringDecoder2.GetString(1580725613));
                        if (!subtype.HasYuv() || !subtype.GetYuv().GetValue().Equals(StringDecoder2.GetString(1580727635)))
                        {
                            continue;
                        }

                        // PdfFontWrapper and SpectrumChannel objects are used as they are; any
                        // other object is resolved through ResolveFontDescriptor.
                        if (fontObject is PdfFontWrapper || fontObject is SpectrumChannel)
                        {
                            font = fontObject as FontResource;
                        }
                        else
                        {
                            font = PdfObjectFactory.ResolveFontDescriptor(fontObject);
                        }
                    }
                }

                // When the entry has no usable reference, no font is found and the key is skipped.
                if (font == null)
                {
                    continue;
                }

                // Wrappers are recorded with their page; other hosts are sorted by RegisterFont,
                // which has no use for the page.
                if (font is PdfFontWrapper wrapper)
                {
                    RegisterWrappedFont(wrapper, id, pageNumber);
                }
                else
                {
                    RegisterFont(font as FontResource, id);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Called for each rendered page. A null operator list, or one for which
    /// __ndfc534d111ea00d884a9baf7 is true, is ignored. An empty-string search yields text items
    /// whose graphics-state font is filed as in ProcessResourceFonts, with page.Number as the page.
    /// </summary>
    public void __nc6de52f30bae8d3ac1fdac7e(Page page, OperatorCollection operators, Resources? resources)
    {
        if (operators == null || operators.__ndfc534d111ea00d884a9baf7())
        {
            return;
        }

        TextExtractor extractor = new TextExtractor(page, resources, operators);
        QueryState[] results = extractor.SearchText(string.Empty, false);
        foreach (QueryState result in results)
        {
            for (int i = 0; i < result.Items.Length; i++)
            {
                IFontHost font = result.Items[i].GetGraphicsState().gdtx();
                int id = font.__n36ed031f86baed71a7a0b0b7();
                if (IsKnown(id))
                {
                    continue;
                }

                if (font is PdfFontWrapper wrapper)
                {
                    RegisterWrappedFont(wrapper, id, page.Number);
                }
                else
                {
                    RegisterFont(font as FontResource, id);
                }
            }
        }
    }

    /// <summary>
    /// Picks a stream from the font's __nd86d8eada2174952ac675c12 object by comparing the container
    /// key's text with five fixed names, and reports through kind which accessor gave it. Other key
    /// text returns null with kind None. For the last three names kind is set even when the stream
    /// is null, so callers test the stream, not kind.
    /// </summary>
    public static PdfStream? GetAssociatedStream(IFontHost font, out FontKind4 kind)
    {
        kind = FontKind4.None;
        if (font == null || font.__nd86d8eada2174952ac675c12() == null)
        {
            return null;
        }

        PdfStream? result = null;
        string type = font.GetContainer().GetKey().ToString();
        if (type == StringDecoder2.GetString(1580665695) || type == StringDecoder2.GetString(1581149819))
        {
            // The first two names try __ncc3b25c77735140992b6c266 first and fall back to
            // __n8f28da54cfd538056d759c7f, so a font offering both reports Main.
            if ((result = font.__nd86d8eada2174952ac675c12().__ncc3b25c77735140992b6c266()) != null)
            {
                kind = FontKind4.Main;
            }
            else
            {
                result = font.__nd86d8eada2174952ac675c12().__n8f28da54cfd538056d759c7f();
                if (result != null)
                {
                    kind = FontKind4.Alternate;
                }
            }
        }
        else if (type == StringDecoder2.GetString(1580665631))
        {
            result = font.__nd86d8eada2174952ac675c12().__nb7a6420847bb273ba2d85ece();
            kind = FontKind4.Appearance;
        }
        else if (type == StringDecoder2.GetString(1581146151))
        {
            result = font.__nd86d8eada2174952ac675c12().__n8f28da54cfd538056d759c7f();
            kind = FontKind4.Media;
        }
        else if (type == StringDecoder2.GetString(1580229009))
        {
            result = font.__nd86d8eada2174952ac675c12().__nb7a6420847bb273ba2d85ece();
            kind = FontKind4.Appearance;
        }

        return result;
    }

    /// <summary>
    /// A repeat sighting only adds its page once; a new wrapper is decided by CanReplace. Callers
    /// check IsKnown first, so the Add into retainedFonts does not meet an id already stored.
    /// </summary>
    private void RegisterWrappedFont(PdfFontWrapper font, int id, int pageNumber)
    {
        if (replaceableFonts.ContainsKey(id))
        {
            List<int> pageNumbers = replaceableFonts[id].pageNumbers;
            if (!pageNumbers.Contains(pageNumber))
            {
                pageNumbers.Add(pageNumber);
            }

            return;
        }

        FontFile2 fontFile;
        if (CanReplace(font, out fontFile))
        {
            replaceableFonts.Add(id, new FontEntry(font, pageNumber, fontFile));
        }
        else
        {
            retainedFonts.Add(id, font);
        }
    }

    /// <summary>
    /// FontFile hosts are stored nowhere, so they are rechecked and dropped each time they are met.
    /// SpectrumChannel hosts go to retainedFonts when ShouldRetain says so; every other host goes
    /// to otherFonts.
    /// </summary>
    private void RegisterFont(FontResource font, int id)
    {
        if (!(font is FontFile))
        {
            if (!(font is SpectrumChannel))
            {
                otherFonts.Add(id, font);
            }
            else if (ShouldRetain(font as SpectrumChannel))
            {
                retainedFonts.Add(id, font);
            }
            else
            {
                otherFonts.Add(id, font);
            }
        }
    }

    /// <summary>
    /// A non-subset wrapper returns true at once with a null file, which ReplaceFonts later drops.
    /// A subset wrapper must pass each check below in order, and the first failure returns false.
    /// </summary>
    private bool CanReplace(PdfFontWrapper font, out FontFile2? fontFile)
    {
        fontFile = null;
        if (!font.IsSubset())
        {
            return true;
        }

        // A missing __nd86d8eada2174952ac675c12 object or the Symbolic flag rules the font out.
        if (font.__nd86d8eada2174952ac675c12() == null || (font.__nd86d8eada2174952ac675c12().__n2a0fe4756f2d95c2c962a1ce() & FontFlags.Symbolic) != 0)
        {
            return false;
        }

        INamedValue container = font.GetWrappedTarget().GetContainer();
        if (container == null)
        {
            return false;
        }

        // The container text must equal the same fixed name that selects the last Appearance
        // branch in GetAssociatedStream.
        if (!container.GetValue().Equals(StringDecoder2.GetString(1580229009)))
        {
            return false;
        }

        if (!font.Encoding().HasYuv())
        {
            return false;
        }

        string text = font.Encoding().GetYuv().GetValue();
        // Case-insensitive contains test: the encoding name is lowercased with the invariant
        // culture and searched ordinally for a fixed substring.
        if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(text.ToLower(CultureInfo.InvariantCulture), StringDecoder2.GetString(1580350010), CompareOptions.Ordinal) == -1)
        {
            return false;
        }

        OpenTypeFont? fontProgram = font.GetMetrics() as OpenTypeFont;
        if (fontProgram == null)
        {
            return false;
        }

        string baseName = GetBaseFontName(fontProgram, font);
        if (string.IsNullOrEmpty(baseName))
        {
            return false;
        }

        // The lookup uses the name from GetBaseFontName, with any subset tag already cut off, and
        // only a TrueType match is accepted.
        fontFile = FontCatalog.aldb().aldj(baseName);
        if (fontFile == null || fontFile.GetFormat() != emq.TrueType)
        {
            return false;
        }

        if (font.IsSubset())
        {
            // For subset fonts, eddd() on the program's table set must not be null.
            if (fontProgram.GetTables().eddd() == null)
            {
                return false;
            }
        }
        else if (font.IsEmbedded())
        {
            return false;
        }

        ChartHost owner = font.GetOwner();
        if (owner != null)
        {
            // Every key in the owner's UnitsToCode map must be a single unit that is not a control
            // character: [0x41] passes, while [0x0A] or a two-unit key such as [0x41, 0x42]
            // rejects the font.
            foreach (List<int> key in (owner.GetContext() as CodeMap2).UnitsToCode.Keys)
            {
                if (key.Count != 1 || char.IsControl((char)key[0]))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// A non-subset font is not kept and lands in otherFonts. A subset font is kept when it is
    /// symbolic, when its metrics are not an OpenTypeFont, or when eddd() on its tables is null;
    /// otherwise it also goes to otherFonts.
    /// </summary>
    private bool ShouldRetain(SpectrumChannel? font)
    {
        if (!font.IsSubset())
        {
            return false;
        }

        if (font.__nd86d8eada2174952ac675c12() != null && (font.__nd86d8eada2174952ac675c12().__n2a0fe4756f2d95c2c962a1ce() & FontFlags.Symbolic) != 0)
        {
            return true;
        }

        OpenTypeFont? fontProgram = font.GetMetrics() as OpenTypeFont;
        if (fontProgram == null)
        {
            return true;
        }

        if (fontProgram.GetTables().eddd() == null)
        {
            return true;
        }

        return false;
    }

    private bool IsKnown(int id)
    {
        if (!otherFonts.ContainsKey(id))
        {
            return retainedFonts.ContainsKey(id);
        }

        return true;
    }

    /// <summary>
    /// Takes the first non-empty of the program's Author(), the layer value and the PostScript
    /// name, returning an empty string when all are empty, then passes it through doch.
    /// </summary>
    private string GetBaseFontName(OpenTypeFont fontProgram, IFontHost font)
    {
        string text = fontProgram.Author();
        if (string.IsNullOrEmpty(text))
        {
            INamedValue layer = font.GetLayer();
            if (layer != null && !string.IsNullOrEmpty(layer.GetValue()))
            {
                text = layer.GetValue();
            }
            else
            {
                if (string.IsNullOrEmpty(font.GetPostScriptName()))
                {
                    return string.Empty;
                }

                text = font.GetPostScriptName();
            }
        }

        string name = PdfObjectFactory.doch(text);
        // A '+' at index 6 with text after it marks a six-character tag that is cut off:
        // "ABCDEF+Foo" becomes "Foo", while "AB+Foo" and "ABCDEF+" are kept whole.
        int plusIndex = name.IndexOf('+');
        if (plusIndex == 6 && name.Length > plusIndex + 1)
        {
            name = name.Remove(0, plusIndex + 1);
        }

        return name;
    }

    /// <summary>
    /// Builds a replacement for each usable entry and drops the rest. It then rewrites the text on
    /// every page those entries were seen on, finishes both fonts of each pair and frees those
    /// pages.
    /// </summary>
    private void ReplaceFonts(SortedDictionary<int, int> usedStreamIds)
    {
        SortedDictionary<int, Page> pages = new SortedDictionary<int, Page>();
        IPageLayouter layouter = DocumentAccess.CreatePatternProvider();
        // Ids to remove are gathered here and removed after the loop, since removing from a
        // Dictionary while enumerating its Keys throws.
        List<int> list = new List<int>();
        bool hasUsedStreams = usedStreamIds.Count > 0;
        foreach (int item in replaceableFonts.Keys)
        {
            int id = item;
            // Non-subset entries, which carry no catalog file, are dropped.
            if (!replaceableFonts[id].original.IsSubset())
            {
                list.Add(id);
                continue;
            }

            if (hasUsedStreams)
            {
                FontKind4 kind;
                PdfStream? stream = GetAssociatedStream(replaceableFonts[id].original.GetWrappedTarget(), out kind);
                if (stream != null)
                {
                    int key = stream.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7();
                    // A subset font whose stream a retained subset font also uses is dropped and
                    // left unchanged.
                    if (usedStreamIds.ContainsKey(key))
                    {
                        list.Add(id);
                        continue;
                    }
                }
            }

            FontEntry info = replaceableFonts[id];
            // Pages are added before the build, so a page of a failed entry is still scanned by
            // RewriteText and freed, though none of its segments change.
            CollectPages(pages, info);
            try
            {
                IDocumentNode3 fontNode = PdfObjectFactory.LoadFontFromCache(info.fontFile);
                // The replacement is built against the first page that uses the font. If creation
                // fails, the entry is queued for removal.
                info.replacement = layouter.__n635beaee965d11018b0c0eb9(fontNode, pages[info.pageNumbers[0]]);
                (info.replacement.GetWrappedTarget() as FontFile)?.ClearEncodingMap();
            }
            catch (Exception)
            {
                list.Add(id);
            }
        }

        foreach (int item2 in list)
        {
            replaceableFonts.Remove(item2);
        }

        // Runs after all removals, so only segments whose font id still has an entry are restyled.
        RewriteText(pages);
        foreach (int item3 in replaceableFonts.Keys)
        {
            PdfFontWrapper original = replaceableFonts[item3].original;
            PdfFontWrapper replacement = replaceableFonts[item3].replacement;
            // When the settings flag gbkm() is false, the Author() of both fonts is passed to
            // __ndafd8cbe2127559f8bd5cc4c, original first.
            if (!document.rawDocument.__n269fb76b3df4cc1da017bd42().GetResolvedSettings().__n2f1780dd500620843053fdec()
                .ankg()
                .gbkm())
            {
                document.rawDocument.__n269fb76b3df4cc1da017bd42().GetResolvedSettings().__n2f1780dd500620843053fdec()
                    .ankg()
                    .__ndafd8cbe2127559f8bd5cc4c(original.GetMetrics().Author());
                document.rawDocument.__n269fb76b3df4cc1da017bd42().GetResolvedSettings().__n2f1780dd500620843053fdec()
                    .ankg()
                    .__ndafd8cbe2127559f8bd5cc4c(replacement.GetMetrics().Author());
            }

            // The original always gets __nd952fafec7c32e2debe872c6; the replacement gets it only
            // when symbolic and otherwise has its subset state cleared.
            original.__nd952fafec7c32e2debe872c6();
            if (replacement.IsSymbolic())
            {
                replacement.__nd952fafec7c32e2debe872c6();
            }
            else
            {
                replacement.SetSubset(false);
            }
        }

        // Each collected page is freed once, in page order, along with its hjxx object when
        // present.
        foreach (int item4 in pages.Keys)
        {
            Page page = pages[item4];
            page.FreeMemory();
            if (page.hjxx != null)
            {
                page.hjxx.FreeMemory();
            }
        }
    }

    /// <summary>
    /// Adds each page the entry was seen on, taken from document.Pages, and skips pages already
    /// present; the map is shared by all entries.
    /// </summary>
    private void CollectPages(SortedDictionary<int, Page> pages, FontEntry entry)
    {
        foreach (int item in entry.pageNumbers)
        {
            int key = item;
            if (!pages.ContainsKey(key))
            {
                pages.Add(key, document.Pages[key]);
            }
        }
    }

    /// <summary>
    /// Re-runs the empty-string search on each collected page and restyles each item whose font id
    /// is still in replaceableFonts with that entry's replacement.
    /// </summary>
    private void RewriteText(SortedDictionary<int, Page> pages)
    {
        foreach (int key in pages.Keys)
        {
            Page page = pages[key];
            TextExtractor extractor;
            QueryState[] results;
            // A page whose extractor or search throws is skipped.
            try
            {
                extractor = new TextExtractor(page, page.Resources, page.Contents);
                results = extractor.SearchText(string.Empty, false);
            }
            catch (Exception)
            {
                continue;
            }

            try
            {
                // bxky is paired with bxkz in the finally block. A throw while restyling still
                // reaches bxkz and then leaves this method; ReplaceFonts does not catch it, so the
                // entry method's outer catch ends the run before the Author, subset and
                // page-freeing steps.
                extractor.GetEngine().bxky();
                string text = null;
                QueryState[] resultArray = results;
                foreach (QueryState result in resultArray)
                {
                    for (int j = 0; j < result.Items.Length; j++)
                    {
                        TextSegment3 segment = result.Items[j];
                        int id = segment.GetGraphicsState().gdtx().__n36ed031f86baed71a7a0b0b7();
                        if (!replaceableFonts.ContainsKey(id))
                        {
                            continue;
                        }

                        PdfFontWrapper replacement = replaceableFonts[id].replacement;
                        // The text is re-derived through blul for the replacement before
                        // ApplyStyleChange, and OnBeforeLayout follows on the same segment.
                        text = segment.blul.__n717b5559fddd27c105ec32d8(replacement).GetText();
                        segment.ApplyStyleChange(replacement, text, false);
                        segment.OnBeforeLayout();
                    }
                }
            }
            finally
            {
                extractor.GetEngine().bxkz();
            }
        }
    }
}
