/*
 * Rewrites the text of PDF pages whose fonts are tracked for glyph use: text-showing strings are
 * re-encoded as two-byte glyph codes, and each font gets a fresh encoding map stream and updated
 * widths. FontRewriter.Update drives the path. It filters the tracked fonts, creates an empty map
 * for each one left, rewrites page operators, and then serializes the maps. Glyphs marked as used
 * during page rewriting are read back when the maps are serialized, so pages must be processed
 * before ResetFontDicts runs, and the document's usage tracking is cleared whether or not the run
 * succeeds. The other classes stand alone: a Lab-to-XYZ color converter, a two-child layout node
 * with a cached lookup, a writer factory chosen by output mode, a lowercasing encoder and a pooled
 * Reference allocator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Works on one document; every call to Update reads and then clears that document's FontUsage
/// trackers.
/// </summary>
internal sealed class FontRewriter : IUpdatable
{
    private DraneZo.Document document;

    public FontRewriter(DraneZo.Document a)
    {
        this.document = a;
    }

    /// <summary>
    /// The order matters: filter trackers, create encoding maps, rewrite pages (which fills the
    /// maps and marks glyphs), then write the maps out. Keys of every tracker dictionary here are
    /// font object numbers.
    /// </summary>
    public void Update() {
        System.Collections.Generic.Dictionary<int, GlyphUsageTracker> b;
        System.Collections.Generic.Dictionary<int, GlyphUsageTracker> c;
        try
        {
            // d and c are the same dictionary, so RemoveCombinedFonts below changes the tracked
            // set in place.
            System.Collections.Generic.Dictionary<int, GlyphUsageTracker> d = document.FontUsage.GetTrackedFonts();
            c = d;
            FontRewriter e = this;
            System.Collections.Generic.Dictionary<int, GlyphUsageTracker> g = c;
            e.RemoveCombinedFonts(g);
            // After both filters, only fonts whose own IsSubset() is true while the tracker's flag
            // is false remain; for example, a font with IsSubset() true and tracker flag false
            // survives both steps, while one with both true is removed by the first.
            System.Collections.Generic.Dictionary<int, GlyphUsageTracker> f = e.GetSubsetEmbeddedFonts(c);
            e.ProcessPages(b = f);
            // Only pages that reference at least one remaining font come back; other pages are
            // freed inside GetFontDicts.
            System.Collections.Generic.Dictionary<Page, System.Collections.Generic.Dictionary<string, GlyphUsageTracker>> dictionary = e.GetFontDicts(b);
            using (System.Collections.Generic.Dictionary<Page, System.Collections.Generic.Dictionary<string, GlyphUsageTracker>>.KeyCollection.Enumerator enumerator = dictionary.Keys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Page page = enumerator.Current;
                    // A failure on one page skips to the next page. The freeing calls are then
                    // skipped for that page, and the remaining pages are still processed.
                    try
                    {
                        ProcessPageOperators(page, dictionary[page]);
                        // Page memory is freed only after its operators are rewritten and
                        // committed.
                        page.FreeMemory();
                        if (page.ContentCache != null)
                        {
                            page.ContentCache.FreeMemory();
                        }
                        continue;
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
            }
            // Runs only after every page, so the widths and maps reflect the glyphs used across
            // all of them.
            e.ResetFontDicts(b);
        }
        catch
        {
            // Tracking is cleared before the exception propagates, so a failed run leaves no stale
            // usage data.
            document.FontUsage.Clear();
            throw;
        }
        document.FontUsage.Clear();
    }

    /// <summary>
    /// Walks the page's operators in order, tracking the current font through q/Q nesting, and
    /// replaces text-showing operators whose current font is in fontMapping (keyed by resource
    /// name).
    /// </summary>
    private void ProcessPageOperators(Page page, Dictionary<string, GlyphUsageTracker> fontMapping)
    {
        Operator oper;
        Operator fontOper;
        SelectFont fontObj = null;
        OperatorCollection operators = page.Contents;
        // Seeded with null so that a restore with no matching save pops null. That clears fontObj,
        // and the text branch then skips text, because it needs a non-null fontObj.
        Stack<Operator> gstate = new Stack<Operator>();
        gstate.Push(null);

        bool modified = false;
        fontOper = null;

        // Suppresses updates while operators are replaced one by one; they resume and are
        // committed once, after the loop.
        operators.SuppressUpdate();

        // The collection indexer is one-based, which is why RenderUnicode writes to index operId -
        // 1 of the zero-based list.
        for (int i = 1; i <= operators.Count; i++)
        {
            oper = operators[i];

            if (oper == null)
                continue;

            // Only font selection, text showing and graphics state save and restore affect the
            // rewrite; all other operators are skipped.
            if (!(oper is SelectFont ||
                  oper is TextShowOperator ||
                  oper is GSave ||
                  oper is GRestore))
            {
                continue;
            }

            if (oper is SelectFont)
            {
                fontOper = oper;
                fontObj = fontOper as SelectFont;

                // An unmapped font still becomes fontObj, but modified is false, so text drawn
                // with it is left as it is.
                if (!fontMapping.ContainsKey(fontObj.Name))
                {
                    modified = false;
                    continue;
                }
                modified = true;
            }
            else if (oper is GSave)
            {
                // Saves the current font so that the matching restore brings it back.
                gstate.Push(fontOper);
            }
            else if (oper is GRestore)
            {
                // Once the seeded entry has been popped, further unmatched restores keep the
                // current font state.
                if (gstate.Count > 0)
                {
                    fontOper = gstate.Pop();
                    fontObj = fontOper as SelectFont;
                    if (fontObj != null)
                    {
                        // If the popped entry is null, modified keeps its old value, but the null
                        // fontObj still blocks rewriting.
                        modified = fontMapping.ContainsKey(fontObj.Name);
                    }
                }
            }
            else if (modified && fontObj != null)
            {
                // The filter above guarantees that oper is a TextShowOperator here.
                RenderUnicode(operators, oper as TextShowOperator, i, fontMapping[fontObj.Name]);
            }
        }

        operators.ResumeUpdate();
        operators.Commit();
    }

    /// <summary>
    /// Builds a replacement operator at position operId with re-encoded strings. Only ShowText and
    /// SetGlyphsPositionShowText are handled; any other text operator returns without change.
    /// </summary>
    private void RenderUnicode(OperatorCollection coll, TextShowOperator op, int operId, GlyphUsageTracker fontMapper)
    {
        ITextCursor fontBuilder;
        int i;
        Operator oper = null;
        if (op is ShowText)
        {
            IChainable showText = (IChainable)op.GetOperand();
            if (showText.GetValue() == null)
                return;
            // Returns with no replacement if the operand cannot be turned into a text cursor.
            ITextCursor textContent = NodeConversion.ToFieldTarget(showText.GetValue(), coll.GetHandler());
            if (textContent == null)
                return;
            fontBuilder = NewFontEncoding(fontMapper, textContent);
            int n = operId;
            string p = fontBuilder.ReadLine();
            bool q = fontBuilder.IsAtEnd();
            IStringOps r = fontBuilder.GetState();
            // The object number and generation are null when the encoded string has no PdfValue.
            int? s = (fontBuilder.GetPdfValue() == null) ? null : new int?(fontBuilder.GetPdfValue().GetObjectNumber());
            int? v = (fontBuilder.GetPdfValue() == null) ? null : new int?(fontBuilder.GetPdfValue().Generation());
            oper = Operator.Create(n, new TextPainter2(new SignatureKey(p, q, r, s, v)));
        }
        else if (op is SetGlyphsPositionShowText)
        {
            GlyphPositionOperand showText2 = (GlyphPositionOperand)op.GetOperand();
            if (showText2.GetRuns() == null)
                return;
            // Holds the new operand array with the same length: string runs are re-encoded and all
            // other runs, such as positioning numbers, are copied as they are.
            PdfValue[] array = new PdfValue[showText2.GetRuns().Length];
            for (i = 0; i < showText2.GetRuns().Length; i++)
            {
                PdfValue x = showText2.GetRuns()[i];
                if (x.Kind == ValueKind.String)
                {
                    ITextCursor content = NodeConversion.ToFieldTarget(x.GetReference(), coll.GetHandler());
                    // One unconvertible run abandons the whole operator. Glyphs from runs encoded
                    // before it stay marked as used in the tracker.
                    if (content == null)
                        return;

                    fontBuilder = NewFontEncoding(fontMapper, content);

                    PdfValue[] array2 = array;
                    int y = i;
                    string z = fontBuilder.ReadLine();
                    bool ac = fontBuilder.IsAtEnd();
                    IStringOps @as = fontBuilder.GetState();
                    int? at;
                    if (fontBuilder.GetPdfValue() == null)
                    {
                        int? nc_ = null;
                        at = nc_;
                    }
                    else
                    {
                        at = fontBuilder.GetPdfValue().GetObjectNumber();
                    }
                    int? aw;
                    if (fontBuilder.GetPdfValue() == null)
                    {
                        int? nc_ = null;
                        aw = nc_;
                    }
                    else
                    {
                        aw = fontBuilder.GetPdfValue().Generation();
                    }
                    array2[y] = new PdfValue(new SignatureKey(z, ac, @as, at, aw));
                    continue;
                }
                array[i] = x;
            }
            oper = Operator.Create(operId, new GlyphPositionOperator(array));
        }
        else
        {
            return;
        }
        // operId is one-based, while the operator list is zero-based.
        coll.GetOperatorList()[operId - 1] = oper;
        // The replacement is linked to the collection, because Operator.Create does not receive
        // it.
        oper.Collection = coll;
    }

    /// <summary>
    /// Decodes the string through the font's text layout and turns each character into a two-byte
    /// glyph code. It records each glyph as used and adds its character to the encoding map.
    /// </summary>
    private EncodedText2 NewFontEncoding(GlyphUsageTracker mapping, ITextCursor chs)
    {
        PdfFontWrapper fontEncoding = mapping.GetFont() as PdfFontWrapper;
        // The cursor must take the font's layout before ReadToken, so that the characters come out
        // decoded by this font.
        chs.SetState(fontEncoding.GetTextLayout());
        string text = chs.ReadToken();
        StringBuilder encodedGlyphHex = new StringBuilder();
        IObjectTable encoding = fontEncoding.GetMetrics().Encoding();
        foreach (char b in text)
        {
            // Control characters produce no bytes in the output.
            if (char.IsControl(b))
            {
                continue;
            }
            // A character with no glyph found keeps num = 0 and is written as the two bytes 0x00
            // 0x00.
            uint num = 0u;
            int num2 = 0;
            GlyphInfo cid = null;
            // Lookup happens only for OpenType metrics with a cmap table; otherwise cid stays null
            // and the glyph becomes 0.
            if (fontEncoding.GetMetrics() is OpenTypeFont && ((OpenTypeFont)fontEncoding.GetMetrics()).GetTables().GetCmap() != null)
            {
                cid = encoding.Lookup(b);
                if (cid is SymbolKey)
                {
                    // Compared by reference, so only the shared empty instance counts as not
                    // found.
                    if (cid == (object)SymbolKey.GetEmpty())
                    {
                        cid = null;
                    }
                    else
                    {
                        // The ushort cast keeps the low 16 bits; for example, a raw value of
                        // 0x10041 becomes 0x0041.
                        num2 = (ushort)((SymbolKey)cid).GetRawValue();
                    }
                }
            }
            if (cid != null)
            {
                // The CID-to-GID map applies only when it exists, is not identity, and the
                // container name matches a fixed name; otherwise the code is used directly.
                if (fontEncoding.GetWrappedTarget().GetCidToGidMap() != null && fontEncoding.GetWrappedTarget().GetContainer().GetName() == StringDecoder2.GetString(1580229009) && !fontEncoding.GetWrappedTarget().GetCidToGidMap().IsIdentity())
                {
                    num = fontEncoding.GetWrappedTarget().GetCidToGidMap().GetGlyphId(num2);
                    // A map result of zero falls back to the code itself.
                    if (num == 0u)
                    {
                        num = (uint)num2;
                    }
                }
                else
                {
                    num = (uint)num2;
                }
            }

            // Records the character before marking the glyph, so that the encoding map and the
            // used-glyph set stay in step.
            ReplaceToNotDefine(mapping, num, b);
            mapping.MarkUsed(num);
            // Four hex digits give two bytes; for example, glyph 0x01A3 gives digits 0,1,A,3, and
            // so the characters 0x01 and 0xA3.
            CharQuad digits = default(CharQuad);
            PdfUtility.WriteHexDigits((int)num, 4, ref digits);
            encodedGlyphHex.Append(PdfUtility.HexPairToChar(digits[0], digits[1]));
            encodedGlyphHex.Append(PdfUtility.HexPairToChar(digits[2], digits[3]));
        }
        EncodedText2 encodedGlyphCollection = PdfObjectFactory.CreateStringObjectWithFlag(encodedGlyphHex.ToString(), (DocumentContext)fontEncoding, true) as EncodedText2;
        // The result carries the same text layout as the font, matching the state set on the input
        // cursor.
        encodedGlyphCollection.SetState(fontEncoding.GetTextLayout());
        return encodedGlyphCollection;
    }

    private EncodedText2 NewSimpleFontEncoding(PdfFontWrapper mapping, ITextCursor chs)
    {
        return null;
    }

    /// <summary>
    /// Maps the glyph back to a CID and records character c for that CID. A CID of 0 (including
    /// glyph 0) records nothing.
    /// </summary>
    private void ReplaceToNotDefine(GlyphUsageTracker f, UInt32 forNewGlyph, char c)
    {
        PdfFontWrapper text = f.GetFont() as PdfFontWrapper;
        UInt32 num = text.GetFontObject().GetCidMap().GetCidForGlyph((int)forNewGlyph);
        if (num == 0u)
        {
            return;
        }
        // Prefers the tracker's new map and falls back to the font's current owner.
        ChartHost encodingTable = f.GetEncodingMap();
        if (encodingTable == null)
        {
            encodingTable = text.GetOwner();
        }
        // Only the first character seen for a code is kept; later characters with the same code do
        // not overwrite it.
        if (!encodingTable.GetContext().ContainsCode(num))
        {
            encodingTable.GetContext().AddMapping(num, c);
        }
    }

    /// <summary>
    /// Replaces the font descriptor and then, if the tracker has a map, writes that map as a new
    /// stream object and makes it the font's owner. Widths are updated and usage is reset last.
    /// </summary>
    private void ResetFontDict(GlyphUsageTracker pi)
    {
        PdfFontWrapper font = pi.GetFont() as PdfFontWrapper;
        FontFile fontFile = font.GetWrappedTarget() as FontFile;
        fontFile.SetFontDescriptor(PdfObjectFactory.CreateCidSystemInfo((DocumentContext)fontFile, StringDecoder2.GetString(1580293240), StringDecoder2.GetString(1580293211), 0));
        ChartHost encodingMap = pi.GetEncodingMap();
        // Trackers skipped by InitializeEncodingMap have no map, so they only get the descriptor
        // change: no stream, width update or Reset.
        if (encodingMap == null)
        {
            return;
        }
        // The map is normalized before it is serialized, so the written stream holds its final
        // form.
        encodingMap.GetContext().Normalize();
        LutTextWriter writer = new LutTextWriter(font);
        // The stream dictionary gets four entries: a fixed name, the map's description as a name,
        // the font file's descriptor and the number 0.
        PdfStream dict = PdfObjectFactory.CreateStream((DocumentContext)font);
        ((INamedValueMap)dict).SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580233263)));
        ((INamedValueMap)dict).SetChild(StringDecoder2.GetString(1580223662), (IStreamObject)PdfObjectFactory.CreateName(encodingMap.GetDescription()));
        ((INamedValueMap)dict).SetChild(StringDecoder2.GetString(1580228679), (IStreamObject)fontFile.FontDescriptor());
        ((INamedValueMap)dict).SetChild(StringDecoder2.GetString(1580236282), (IStreamObject)PdfObjectFactory.CreateNumber(0));
        // Registers the stream as a new indirect object with the document's next object number and
        // generation 0.
        IChannelState stream = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)font, font.GetDocument().NextObjectNumber(), 0, (IStreamObject)dict);
        encodingMap.SetLayout(stream.GetAbma());
        // The serialized map text is turned into bytes with the default kind, and those bytes
        // become the stream content in the commit below.
        byte[] data = ObjectFactory8.Create(ObjectKind3.Default).GetBytes(writer.Serialize((RuleSetBase)encodingMap), Array.Empty<object>());
        encodingMap.SetLayout(stream.GetAbma());
        encodingMap.GetLayout().GetContentHandler().Commit(ResultFactory3.CreateByKind(ObjectKind3.Default), encodingMap.GetLayout(), new MemoryStream(data));
        font.SetOwner(encodingMap);
        // Must run before pi.Reset, because it reads the glyphs marked during page rewriting.
        UpdateGlyphWidths(pi);
        pi.Reset();
    }

    /// <summary>
    /// Gives each font that has no owner yet an empty CID encoding map. Fonts that already have an
    /// owner are left without one.
    /// </summary>
    private void InitializeEncodingMap(GlyphUsageTracker pi)
    {
        PdfFontWrapper font = pi.GetFont() as PdfFontWrapper;
        if (font.GetOwner() != null)
        {
            return;
        }
        ChartHost encodingMap = (ChartHost)(object)CMapFactory.Create(RuleSetBase.Builder2.Cid, StringDecoder2.GetString(1581150065), true, StringDecoder2.GetString(1580293240), StringDecoder2.GetString(1580293211), 0);
        // Cleared so that the map ends up holding only the mappings added by ReplaceToNotDefine
        // during the rewrite.
        encodingMap.GetContext().Clear();
        pi.SetEncodingMap(encodingMap);
        pi.Initialize();
    }

    /// <summary>
    /// Only creates encoding maps; the pages themselves are processed later, in Update.
    /// </summary>
    private void ProcessPages(Dictionary<int, GlyphUsageTracker> fontDicts)
    {
        int key;
        foreach (int item in fontDicts.Keys)
        {
            key = item;
            InitializeEncodingMap(fontDicts[key]);
        }
    }

    private void ResetFontDicts(Dictionary<int, GlyphUsageTracker> fontDicts)
    {
        int key;
        foreach (int item in fontDicts.Keys)
        {
            key = item;
            ResetFontDict(fontDicts[key]);
        }
    }

    /// <summary>
    /// Sets the width of each used glyph from the font metrics and recalculates advances only if
    /// some width changed. An exception stops the updates and skips the recalculation, while the
    /// widths already set stay in place.
    /// </summary>
    private void UpdateGlyphWidths(GlyphUsageTracker pi)
    {
        FontFile fontFile = (pi.GetFont() as PdfFontWrapper).GetWrappedTarget() as FontFile;
        try
        {
            bool changed = false;
            uint[] glyphs = pi.GetUsedGlyphs();
            for (int i = 0; i < glyphs.Length; i++)
            {
                uint glyph = glyphs[i];
                uint code = glyph;
                // With a non-identity map, the glyph is turned back into its code before
                // measuring.
                if (fontFile.GetCidToGidMap() != null && !fontFile.GetCidToGidMap().IsIdentity())
                {
                    code = (uint)fontFile.GetCidToGidMap().GetCode((int)glyph);
                }
                double width = UnitMath.Measure(fontFile.GetMetrics(), (GlyphInfo)new SymbolKey(code));
                // A zero measured width leaves the glyph's existing width unchanged.
                if (width != 0d)
                {
                    width = UnitMath.ConvertToUnits(width, fontFile.GetMetrics());
                    fontFile.GlyphTable().SetWidth((int)glyph, width);
                    if (!changed)
                    {
                        changed = true;
                    }
                }
            }
            if (changed)
            {
                fontFile.ResolveGlyphAdvances();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds, per page, a map from resource font name to tracker by matching each font's object
    /// number against the tracker keys; for example, resource F1 with object 12 is kept only if 12
    /// is tracked.
    /// </summary>
    private Dictionary<Page, Dictionary<string, GlyphUsageTracker>> GetFontDicts(Dictionary<int, GlyphUsageTracker> fontDicts)
    {
        Dictionary<Page, Dictionary<string, GlyphUsageTracker>> dictionary = new Dictionary<Page, Dictionary<string, GlyphUsageTracker>>();
        // The pages collection is indexed from 1.
        for (int i = 1; i <= document.Pages.Count; i++)
        {
            Page page = document.Pages[i];
            Dictionary<string, GlyphUsageTracker> dictionary2 = new Dictionary<string, GlyphUsageTracker>();
            if (page.Resources.Fonts != null)
            {
                DefaultValueDictionary<string, DraneZo.Text.Font> fontsDict = page.Resources.Fonts.GetFontMap();
                foreach (string font in fontsDict.Keys)
                {
                    int num = fontsDict[font].GetEngineObject().GetObjectNumber();
                    if (fontDicts.ContainsKey(num))
                    {
                        dictionary2.Add(font, fontDicts[num]);
                    }
                }
            }
            // Pages with no tracked fonts are freed at once and left out of the result.
            if (dictionary2.Count != 0)
            {
                dictionary.Add(page, dictionary2);
                continue;
            }
            page.FreeMemory();
            if (page.ContentCache != null)
            {
                page.ContentCache.FreeMemory();
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Keeps trackers whose GetIsSubset flag is false and returns them in a new dictionary, leaving
    /// the input unchanged.
    /// </summary>
    private Dictionary<int, GlyphUsageTracker> GetSubsetEmbeddedFonts(Dictionary<int, GlyphUsageTracker> fonts)
    {
        Dictionary<int, GlyphUsageTracker> dictionary = new Dictionary<int, GlyphUsageTracker>();
        int key;
        foreach (int item in fonts.Keys)
        {
            key = item;
            if (!fonts[key].GetIsSubset())
            {
                dictionary.Add(key, fonts[key]);
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Removes in place every tracker whose flag equals its font's own IsSubset(), so only
    /// mismatched pairs remain.
    /// </summary>
    private void RemoveCombinedFonts(Dictionary<int, GlyphUsageTracker> processFonts)
    {
        int num;
        // Keys are collected first, because removing while enumerating Keys would throw
        // InvalidOperationException.
        List<int> list = new List<int>();
        foreach (int item in processFonts.Keys)
        {
            num = item;
            if (processFonts[num].GetFont().IsSubset() == processFonts[num].GetIsSubset())
            {
                list.Add(num);
            }
        }

        foreach (int item2 in list)
        {
            processFonts.Remove(item2);
        }
    }
}

/// <summary>
/// Converts CIE L*a*b* values to XYZ, scaling them by the three values from GetFirstValues, and
/// validates input against L in 0..100 and the ranges from GetRange.
/// </summary>
internal sealed class LabColorConverter : ColorConverter3
{
    /// <summary>
    /// A scratch triple shared by all ConvertRange calls on this instance.
    /// </summary>
    private double[] inputBuffer = new double[3];

    public LabColorConverter(IMutableNodeList source)
        : base(source)
    {
    }

    public LabColorConverter(IMutableNodeList source, INamedValue lookup)
        : this(source)
    {
        this.lookupTable = lookup;
    }

    public override double[] Convert(double[] a, double[] b)
    {
        ApplyScaled(a, b);
        return b;
    }

    /// <summary>
    /// c counts triples, so 3c values are read from a and 3c are written to b; for example, c = 2
    /// reads a[0..5] and fills b[0..5].
    /// </summary>
    public override double[] ConvertRange(double[] a, double[] b, int c)
    {
        double[] d = inputBuffer;
        double[] e = tripleBuffer;
        int num = 0;
        int num2 = 0;
        for (int i = 0; i < c; i++)
        {
            d[0] = a[num++];
            d[1] = a[num++];
            d[2] = a[num++];
            // Convert returns the buffer it was given, so e stays tripleBuffer throughout the
            // loop.
            e = Convert(d, e);
            b[num2++] = e[0];
            b[num2++] = e[1];
            b[num2++] = e[2];
        }
        return b;
    }

    public override ColorSpaceKind GetFilter()
    {
        return ColorSpaceKind.Lab;
    }

    public override int GetBitsPerComponent()
    {
        return 3;
    }

    public override IDataSource2 GetDecodeParms()
    {
        return new LabPosition();
    }

    protected override bool IsValidInput(double[] a)
    {
        // The base check runs first; the Lab range checks apply only to input it accepts.
        if (base.IsValidInput(a))
        {
            // 检查L，a ，b 是否在规定范围中
            if (a[0] < 0.0 || a[0] > 100.0)
            {
                return false;
            }
            else if (a[1] < this.GetRange()[0] || a[1] > this.GetRange()[1])
            {
                return false;
            }
            else if (a[2] < this.GetRange()[2] || a[2] > this.GetRange()[3])
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public override double[] Transform(double[] a)
    {
        if (a != null && a.Length == 3)
        {
            double b = a[0];
            double c = a[1];
            double d = a[2];
            // fy = (L + 16) / 116, fx = fy + a/500 and fz = fy - b/200; for example, L = 100 with
            // a = b = 0 gives 1, 1, 1, and the output equals the three scaling values.
            double num = (b + 16.0) / 116.0;
            double num2 = num +  c/ 500.0;
            double e = num - d / 200.0;
            double num3 = this.GetFirstValues()[0] * LabInverse(num2);
            double num4 = this.GetFirstValues()[1] * LabInverse(num);
            double num5 = this.GetFirstValues()[2] * LabInverse(e);
            return new double[3] { num3, num4, num5 };
        }
        // Input that is null or does not have exactly three values throws.
        throw new ArgumentException(StringDecoder2.GetString(1580707277));
    }

    /// <summary>
    /// Inverse of the Lab companding: at or above 6/29 the value is cubed; below it, the linear
    /// segment 3(6/29)^2 (a - 4/29) is used, so 0.1 maps to about -0.00487.
    /// </summary>
    private double LabInverse(double a)
    {
        if (a >= 0.20689655172413793)
        {
            return a * a * a;
        }
        return 0.12841854934601665 * (a - 0.13793103448275862);
    }
}

/// <summary>
/// A node with up to two SlotBase children. Heights come from each child's extent minus
/// depthOffset, and the closing-token lookup is cached.
/// </summary>
internal sealed class TreeNode12
{
    private int index;

    private SlotBase left;

    private SlotBase right;

    private bool closingToken;

    private bool closingChecked;

    private bool flagged;

    private bool hidden;

    private int depthOffset;

    public TreeNode12(int a, SlotBase b, SlotBase c, bool d, int e)
    {
        this.right = c;
        this.left = b;
        this.index = a;
        this.hidden = d;
        this.depthOffset = e;
    }

    /// <summary>
    /// Leaves both children null, so every height and depth query returns 0.
    /// </summary>
    public TreeNode12(int a)
    {
        this.index = a;
    }

    public TreeNode12(int a, bool b, bool c)
    {
        this.index = a;
        this.flagged = b;
        this.hidden = c;
    }

    internal bool HasChildren()
    {
        TreeNode12 node = this;
        bool flag = node.left != null;
        if (!flag)
        {
            TreeNode12 node2 = this;
            flag = null != node2.right;
        }

        return flag;
    }

    internal int GetIndex()
    {
        TreeNode12 node = this;
        return node.index;
    }

    internal void SetIndex(int a)
    {
        this.index = a;
    }

    internal bool IsFlagged()
    {
        TreeNode12 node = this;
        return node.flagged;
    }

    internal bool IsHiddenNode()
    {
        TreeNode12 node = this;
        return node.hidden;
    }

    /// <summary>
    /// Walks up the parent chain and returns true at the first paragraph layout whose bounds
    /// spacing is 93, or false at the root.
    /// </summary>
    private static bool HasClosingToken(ILayoutNode2 a)
    {
        if (null == a)
        {
            return false;
        }
        ParagraphLayout3 layout = a as ParagraphLayout3;
        if ((object)layout != null && ((ComputedStyleBox)layout.GetBounds()).GetSpacing() == 93)
        {
            return true;
        }
        return HasClosingToken(a.GetParent());
    }

    internal bool HasClosingToken()
    {
        if (!this.closingChecked)
        {
            // Computed once and cached; later changes to the children's sources are not seen.
            this.closingToken = ((this.left != null && HasClosingToken(this.left.GetSource())) || (null != this.right && HasClosingToken(this.right.GetSource())));
            this.closingChecked = true;
        }
        return this.closingToken;
    }

    internal bool HasLeft()
    {
        TreeNode12 node = this;
        return null != node.left;
    }

    internal bool HasRight()
    {
        TreeNode12 node = this;
        return null != node.right;
    }

    internal int GetHeight()
    {
        return Math.Max(this.GetLeftHeight(), this.GetRightHeight());
    }

    /// <summary>
    /// A missing child is ignored rather than counted as 0; for example, a left height of 4 with no
    /// right child gives 4, while GetHeight treats the missing side as 0.
    /// </summary>
    internal int GetMinDepth()
    {
        if (this.HasLeft() && this.HasRight())
        {
            return Math.Min(this.GetLeftHeight(), this.GetRightHeight());
        }
        if (this.HasLeft())
        {
            return this.GetLeftHeight();
        }
        if (this.HasRight())
        {
            return this.GetRightHeight();
        }
        return 0;
    }

    internal int GetLeftHeight()
    {
        TreeNode12 node = this;
        SlotBase b = null;
        if (b == node.left)
        {
            return 0;
        }
        // For example, a child extent of 7 with depthOffset 2 gives a height of 5; the result can
        // be negative if the offset exceeds the extent.
        return node.left.GetExtent() - this.depthOffset;
    }

    internal int GetRightHeight()
    {
        if (this.right == null)
        {
            return 0;
        }
        return this.right.GetExtent() - this.depthOffset;
    }
}

internal sealed class TextWriterFactory
{
    /// <summary>
    /// Any mode other than Json and Xml falls back to TemplateWriter. Each writer uses b's label as
    /// its line terminator.
    /// </summary>
    public NodeWriter2 CreateWriter(OutputMode2 a, ValueHolder21 b, System.IO.TextWriter c)
    {
        NodeWriter2 text;
        switch (a)
        {
        case OutputMode2.Json:
            text = new JsonValueWriter(c);
            break;
        case OutputMode2.Xml:
            text = new XmlWriterVisitor(c);
            break;
        default:
            text = new TemplateWriter(c);
            break;
        }
        text.NewLine = b.GetLabel();
        return text;
    }
}

/// <summary>
/// Stores a name and its target element; both overrides do nothing.
/// </summary>
internal sealed class NamedResourceEntry : ModelBase
{
    public NamedResourceEntry(string a, ReportElement b)
    {
        name = a;
        target = b;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }

    public override void Reset()
    {
    }
}

internal sealed class LowercaseNameNormalizer : IEncoder
{
    public static readonly IEncoder Instance = new LowercaseNameNormalizer();

    public string Encode(string a) {
        string b = a;
        // The final ToLower lowercases every character using the current culture, so the result is
        // the whole string in lower case.
        string c = StringCasing.ToLowerFirst(b).ToLower();
        return c;
    }
}

internal sealed class DefaultNameProvider5 : CommandBase2
{
    /// <summary>
    /// Returns a fixed string decoded from the string table.
    /// </summary>
    public override string GetFormat()
    {
        return StringDecoder2.GetString(1579320704);
    }
}

internal sealed class ResourcePool
{
    private readonly ObjectPool3<Reference> pool;

    public ResourcePool()
    {
        // CreateReference supplies fresh instances when the pool has none to give.
        pool = new ObjectPool3<Reference>(new ObjectPool3<Reference>.Factory2(CreateReference), 10);
    }

    /// <summary>
    /// Builds a blank reference that Acquire fills through Reset before handing it out.
    /// </summary>
    private static Reference CreateReference()
    {
        Reference update = new Reference(ScriptValue2.Undefined, InternedText.Empty, false, null);
        return update;
    }

    public Reference Acquire(ScriptValue2 a, ScriptValue2 b, bool c, ScriptValue2 d)
    {
        ResourcePool resourcePool = this;
        Reference update = resourcePool.pool.Get();
        ScriptValue2 a2 = a;
        ScriptValue2 b2 = b;
        bool flag = c;
        ScriptValue2 d2 = d;
        // The value returned is whatever Reset returns for the pooled instance.
        return update.Reset(a2, b2, flag, d2);
    }

    public void Release(Reference a)
    {
        // Null is ignored, so only non-null references reach the pool.
        if (a != null)
        {
            ResourcePool resourcePool = this;
            resourcePool.pool.Return(a);
        }
    }
}
