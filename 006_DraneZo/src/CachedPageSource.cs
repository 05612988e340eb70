/*
 * Wraps a page content object that it builds lazily from its resources, and passes most font work
 * to it: locking, flags, measuring, scaling, binding and committing. Its own main logic is in
 * TryResolve and TryEncodeWithCmap. They turn request text into character codes through a
 * generated TextRun char map stored with SetBinder, fill missing widths from the page block's
 * metrics, and build a two-character string for each code, cached in glyphCache. The resulting
 * FontProgram is added to the parent's layout, and the page updater runs, when the source is
 * tracked or modified. The last request's text, result and success flag are kept, so a repeat of
 * the same text can return early. GetImage builds a PageImage from the encoding entry, and
 * CopyPageState clones another source's font, encoding and generated TextRun into this one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DraneZo.Text;

internal sealed partial class CachedPageSource : ConfigNode, IPageSource
{
    /// <summary>
    /// glyphCache is created first because TryResolve and TryEncodeWithCmap read it and never
    /// create it. The constructor ends by calling GetContent, so the content is built from the
    /// resources right away and told that this instance owns it; if GetContent yields null here,
    /// the SetOwner call throws.
    /// </summary>
    public CachedPageSource(Host host)
        : base(host)
    {
        this.glyphCache = new Dictionary<uint, string>();
        this.Initialize();
        this.GetContent().SetOwner(this);
    }

    /// <summary>
    /// Joins the descriptor's family and style, removes any "MT,Italic" text, and returns true only
    /// when the encoding entry is a name and the name table knows either that encoding name or the
    /// stripped font name. For example, family "Foo" with style "MT,Italic" is checked as "Foo". A
    /// stream, reference or other non-name encoding always gives false.
    /// </summary>
    public bool HasPageLocation()
    {
        String fontName = string.Format("{0}{1}", GetContent().GetDescriptor().GetFamily(), GetContent().GetDescriptor().GetStyle());

        fontName = fontName.Replace("MT,Italic", string.Empty);
        fontName = fontName.Replace("MT,Italic", string.Empty);

        if (GetEncoding().IsName())
        {
            string fontType = GetEncoding().GetName().GetResolvedName();

            if (FontNameTable.Instance().ContainsEncoding(fontType) || FontNameTable.Instance().ContainsFont(fontName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns null when there is no content, such as when the resources are missing.
    /// </summary>
    public override IStoreEntries GetParentNode()
    {
        if (GetContent() != null) return GetContent().GetParentNode();

        return null;
    }

    /// <summary>
    /// Builds the content on first use and keeps it. Only the first entry of the resource list is
    /// used: a direct entry is wrapped in a new Host at offset 0 over the document store, and a
    /// reference is resolved first. If there are no resources, content stays null, so every later
    /// call tries the lookup again.
    /// </summary>
    public PageContent GetContent()
    {
        if (content == null)
        {
            if (GetResources() != null)
            {
                EntryList entries = GetResources().GetEntry(StringTable.GetString(-320443969)).GetEntries();
                if (entries[0].IsReference() == false)
                {
                    Host host = CurveFactory.CreateHost(this, ((IDocumentBound)this).GetDocument().GetStore(), 0, entries[0]);
                    content = CurveFactory.CreateContent(host);
                }
                else
                {
                    content = CurveFactory.CreateContent(entries[0].Resolve());
                }
            }
        }

        return content;
    }

    /// <summary>
    /// Replaces the cached content directly, so later GetContent calls return this loader and skip
    /// the resource lookup.
    /// </summary>
    internal void SetContent(FontLoader loader)
    {
        content = loader;
    }

    /// <summary>
    /// Builds the image on first use and caches it. A stream encoding, whether direct or behind a
    /// reference, is opened and its data turned into an image. A name encoding gives the factory's
    /// named image if the factory knows that name, or a default image if it does not. A null or
    /// other kind of encoding leaves image null, so the next call tries again.
    /// </summary>
    public PageImage GetImage()
    {
        if (image == null)
        {
            if (GetEncoding() != null)
            {
                if (GetEncoding().IsStream() || (GetEncoding().IsReference() == true && GetEncoding().Resolve().GetPdfObject().IsStream()))
                {
                    // The data is read inside the using block, before the opened stream is
                    // disposed.
                    using (var opened = GetEncoding().GetStream().Open())
                    {
                        image = (PageImage)ResourceFactory.Create(ResourceTypes.Kind.Image, opened.GetData());
                    }
                }
                else if (GetEncoding().IsName())
                {
                    string encodingName = GetEncoding().GetName().GetResolvedName();
                    if (ResourceFactory.Instance().Contains(encodingName))
                    {
                        image = (PageImage)ResourceFactory.Instance().CreateNamed(encodingName, ResourceTypes.Kind.Image);
                    }
                    else
                    {
                        image = (PageImage)ResourceFactory.Create(ResourceTypes.Kind.Image);
                    }
                }
            }
        }

        return image;
    }

    /// <summary>
    /// This member and the forwarders below it pass each call to the content. The casts to NodeBase
    /// or FontInfo throw InvalidCastException if the content is not of that type.
    /// </summary>
    public override bool IsLocked()
    {
        return GetContent().IsLocked();
    }

    public override void SetLocked(bool value)
    {
        GetContent().SetLocked(value);
    }

    internal override bool GetBoldFlag()
    {
        return ((NodeBase)GetContent()).GetBoldFlag();
    }

    internal override void SetBoldFlag(bool value)
    {
        ((NodeBase)GetContent()).SetBoldFlag(value);
    }

    internal override string GetFontName()
    {
        return ((NodeBase)GetContent()).GetFontName();
    }

    internal override void Adjust(FontInfo value)
    {
        ((NodeBase)GetContent()).Adjust(value);
    }

    internal override void SetFont(Font value)
    {
        ((NodeBase)GetContent()).SetFont(value);
    }

    public override int Bind()
    {
        return ((NodeBase)GetContent()).Bind();
    }

    protected internal override void Reset()
    {
        ((NodeBase)GetContent()).ResetState();
    }

    protected internal override void Refresh()
    {
        ((NodeBase)GetContent()).Refresh();
    }

    /// <summary>
    /// The content is invalidated before the base state, so both layers are reset by one call.
    /// </summary>
    public override void Invalidate()
    {
        GetContent().Invalidate();

        base.Invalidate();
    }

    public override bool IsSymbolic()
    {
        return ((NodeBase)GetContent()).IsSymbolic();
    }

    /// <summary>
    /// Calls TrueTypeSupport.IsSupported only once and remembers the answer. A page block that is
    /// not a TrueTypeFont is passed as null by the as-cast. A later change of page block does not
    /// change the cached answer.
    /// </summary>
    public bool IsImageCached()
    {
        if (flagCached == false)
        {
            cachedFlag = TrueTypeSupport.IsSupported(GetPageBlock() as TrueTypeFont);
            flagCached = true;
        }

        return cachedFlag;
    }

    /// <summary>
    /// Both resolve paths depend on this: TryResolve checks it for null to choose between encoding
    /// and raw text.
    /// </summary>
    public override PageBlock2 GetPageBlock()
    {
        return GetContent().GetPageBlock();
    }

    /// <summary>
    /// Every Measure overload casts the content to FontInfo and forwards all arguments and out
    /// values unchanged.
    /// </summary>
    public override double Measure(FontProgram program, double size)
    {
        return ((FontInfo)GetContent()).Measure(program, size);
    }

    public override double Measure(FontProgram program, double size, out PageRect[] rects)
    {
        return ((FontInfo)GetContent()).Measure(program, size, out rects);
    }

    public override void Measure(FontProgram program, double size, out double width, out double height, out PageRect[] rects, out bool complete, bool strict)
    {
        ((FontInfo)GetContent()).Measure(program, size, out width, out height, out rects, out complete, strict);
    }

    public override double Measure(FontProgram program, int start, int count, double size)
    {
        return ((FontInfo)GetContent()).Measure(program, start, count, size);
    }

    public override double Measure(FontProgram program, int start, int count, double size, out PageRect[] rects)
    {
        return ((FontInfo)GetContent()).Measure(program, start, count, size, out rects);
    }

    public override double Measure(string text, double size)
    {
        return ((FontInfo)GetContent()).Measure(text, size);
    }

    public override double Measure(string text, double size, out PageRect[] rects)
    {
        return ((FontInfo)GetContent()).Measure(text, size, out rects);
    }

    public override double Measure(FontProgram program, int start, int count, double size, out PageRect[] rects, bool complete)
    {
        return ((FontInfo)GetContent()).Measure(program, start, count, size, out rects, complete);
    }

    /// <summary>
    /// When the content is a FontLoader, the whole measurement is passed to it. Otherwise a default
    /// is returned: offset 0, extent equal to size, and one default entry in rects for each layout
    /// item. For example, 3 items at size 12 give offset 0, extent 12 and three rects.
    /// useDefaultWidths comes from the renderer's layout options, or is true when the renderer is
    /// not a GlyphRendererBase.
    /// </summary>
    public void Measure(PageBlock2 block, ContentLayout layout, double size, out double offset, out double extent, out PageRect[] rects, out bool useDefaultWidths, bool strict)
    {
        FontLoader loader;
        if ((loader = GetContent() as FontLoader) != null)
        {
            loader.Measure(block, layout, size, out offset, out extent, out rects, out useDefaultWidths, strict);
            return;
        }

        offset = 0;
        extent = size;

        rects = new PageRect[layout.GetItems().Count];
        GlyphRendererBase renderer = GetRenderer() as GlyphRendererBase;
        if (renderer != null)
        {
            useDefaultWidths = renderer.GetLayoutEngine().GetOptions().UseDefaultWidths();
        }
        else
        {
            useDefaultWidths = true;
        }
    }

    /// <summary>
    /// Same FontLoader delegation and default values as Measure above, without the strict flag.
    /// </summary>
    public void MeasureRun(PageBlock2 block, ContentLayout layout, double size, out double offset, out double extent, out PageRect[] rects, out bool useDefaultWidths)
    {
        FontLoader loader;
        if ((loader = GetContent() as FontLoader) != null)
        {
            loader.MeasureRun(block, layout, size, out offset, out extent, out rects, out useDefaultWidths);
            return;
        }

        offset = 0;
        extent = size;

        rects = new PageRect[layout.GetItems().Count];
        GlyphRendererBase renderer = GetRenderer() as GlyphRendererBase;
        if (renderer != null)
        {
            useDefaultWidths = renderer.GetLayoutEngine().GetOptions().UseDefaultWidths();
        }
        else
        {
            useDefaultWidths = true;
        }
    }

    /// <summary>
    /// The weight and the scale and adjust helpers below all forward the size to the content
    /// unchanged.
    /// </summary>
    public override double GetDefaultWeight()
    {
        return GetContent().GetDefaultWeight();
    }

    public override double ScaleWidth(double size)
    {
        return GetContent().ScaleWidth(size);
    }

    public override double Adjust(double size)
    {
        return GetContent().Adjust(size);
    }

    public override double ScaleHeight(double size)
    {
        return GetContent().ScaleHeight(size);
    }

    public override double ScaleOffset(double size)
    {
        return GetContent().ScaleOffset(size);
    }

    /// <summary>
    /// Picks one of four paths. Empty text gets a shared empty program. A name encoding without
    /// "type 3" fails. With a page block, the text is encoded through the cmap or through the
    /// generated TextRun. With no page block, the text is wrapped as is. The returned flag is false
    /// when any character could not be matched to a usable glyph, but a result program is still
    /// produced in that case.
    /// </summary>
    public override bool TryResolve(TextRequest request, out FontProgram result, ResolveOptions options = null)
    {
        PageContent font = default(PageContent);
        CachedPageSource source = default(CachedPageSource);
        bool resolved = default(bool), encoded = default(bool);
        result = null;
        uint code;
        int glyphCode;
        GlyphSource glyph;
        bool succeed = true;
        string tmpTxt = string.Empty;
        // The early return needs both the same text and a non-null stored result. A previous
        // failure that left result null therefore does not stop the same text from being resolved
        // again.
        if (this.lastRequestText == request.Text)
        {
            if (this.lastRequestResult != null)
            {
                result = this.lastRequestResult;
                return this.lastRequestSucceeded;
            }
        }

        try
        {
            // The empty-text program is built once from an empty string, given the current
            // renderer, and reused for every later empty request.
            if (request.Text == string.Empty)
            {
                if (this.rootPageRegion == null)
                {
                    this.rootPageRegion = CurveFactory.CreateProgram(tmpTxt, this, true);
                    this.rootPageRegion.SetRenderer(this.GetRenderer());
                }

                result = this.rootPageRegion;
                resolved = true;
                return resolved;
            }

            // The resolved name is lowercased with the invariant culture and then searched
            // ordinally. For example, a name of "Type 3" contains "type 3" and continues, while
            // any other name returns false. Encodings that are not names skip this test.
            if (GetEncoding().IsName() && CultureInfo.InvariantCulture.CompareInfo.IndexOf(GetEncoding().GetName().GetResolvedName().ToLower(CultureInfo.InvariantCulture), "type 3", CompareOptions.Ordinal) == -1)
            {
                resolved = false;
                return resolved;
            }

            if (GetPageBlock() != null)
            {
                // The cmap route is tried only when the page block is supported and can map the
                // text. If it fails, the method returns false right away unless options is
                // non-null and allows fallback to the TextRun route below.
                if (this.IsImageCached() && TrueTypeSupport.CanMap(request.Text, GetPageBlock() as TrueTypeFont))
                {
                    encoded = this.TryEncodeWithCmap(GetPageBlock() as TrueTypeFont, request, out result);
                    if (encoded)
                    {
                        resolved = encoded;
                        return resolved;
                    }

                    if (options == null ||
                        options.AllowFallback() == false)
                    {
                        resolved = encoded;
                        return resolved;
                    }
                }

                source = this;
                font = source.GetContent();
                GlyphEncoding encoding = GetPageBlock().GetEncoding();
                // The generated TextRun is created once per source, from the descriptor's family,
                // style and weight. It gets its stream from a new Host over a tags dictionary.
                // After SetBinder, the renderer is rebuilt so that it uses the new binder. Later
                // calls reuse the stored TextRun.
                if (source.GetBinder() == null)
                {
                    var generatedFontImageName = "generatedFontImageName";
                    TextRun obj = (TextRun)ResourceFactory.Create(ResourceTypes.Kind.Text, generatedFontImageName, true, font.GetDescriptor().GetFamily().GetValue(), font.GetDescriptor().GetStyle().GetValue(), font.GetDescriptor().GetWeight().GetNumber());
                    ITagSet tags = CurveFactory.CreateTags(this);
                    ((PdfDictionary)tags).Set("Type", CurveFactory.CreateName("RIM:Image"));
                    ((PdfDictionary)tags).Set("Name", CurveFactory.CreateName(generatedFontImageName));
                    ((PdfDictionary)tags).Set("FontId", (IPdfValue)font.GetDescriptor());
                    ((PdfDictionary)tags).Set("WhichImage", CurveFactory.CreateNumber(0));
                    Host host = CurveFactory.CreateHost(this, ((IDocumentBound)this).GetDocument().GetStore(), 0, (IPdfValue)tags);
                    obj.SetStream(host.GetStream());
                    source.SetBinder(obj);
                    this.GetRenderer().Rebuild();
                }

                TextRun textRun = source.GetBinder();

                // The width table is written for new codes. found records whether any width was
                // added, so SaveWidths runs only when needed.
                WidthTable widths = GetContent().GetChildNodes();
                var found = false; // indicates we found any unrecognized glyph

                var stringIndex = 0;

                // Control characters are skipped but still advance stringIndex, so request.Codes
                // stays aligned with the text. For example, with text "\tA" and Codes [5, 7], 'A'
                // uses code 7.
                foreach (char ch in request.Text)
                {
                    if (Char.IsControl(ch))
                    {
                        stringIndex++;
                        continue;
                    }

                    code = 0;
                    // When request.Codes is given, code stays 0, so every character goes through
                    // the branch below and takes its glyph from Codes.
                    if (request.Codes == null)
                    {
                        // we need to detect the code when we don't have it
                        code = textRun.GetCharMap().GetCode(ch);
                    }

                    glyphCode = 0;
                    // The glyph comes from request.Codes when the index is in range. Otherwise it
                    // comes from the encoding, but only for a TrueType page block that has a
                    // Unicode cmap table, and the not-defined glyph counts as no glyph. With no
                    // glyph, code and glyphCode both stay 0.
                    if (code == 0)
                    {
                        glyph = null;
                        // the char is absent in the image, so we need to add one
                        if (null != request.Codes && request.Codes.Length > stringIndex)
                        {
                            // if we have a known code we will use it
                            glyphCode = request.Codes[stringIndex];
                            glyph = new GlyphCode(glyphCode);
                        }
                        else if (GetPageBlock() is TrueTypeFont &&
                                 ((TrueTypeFont)GetPageBlock()).GetCmap().GetUnicodeTable() != null)
                        {
                            // try to find a glyph in the encoding table (we can't use the character's code (FF) on some fonts)
                            glyph = encoding.GetGlyph(ch);
                            if (glyph is GlyphCode)
                            {
                                if (glyph == GlyphCode.NotDefined)
                                {
                                    glyph = null;
                                }
                                else
                                {
                                    glyphCode = (ushort)(glyph as GlyphCode).GetCode();
                                }
                            }
                        }

                        // Find the char index in the font
                        if (glyph != null)
                        {
                            // For Type 1 content with a code map that is not the identity, the
                            // code is found by reverse lookup of the glyph code, falling back to
                            // the glyph code itself when the lookup gives 0. In every other case
                            // the code equals the glyph code.
                            if (GetContent().GetCodeMap() != null &&
                                GetContent().GetSubtype().GetResolvedName() == "TYPE1" &&
                                !GetContent().GetCodeMap().IsIdentity())
                            {
                                code = GetContent().GetCodeMap().FindCode(glyphCode);
                                if (code == 0) code = (uint)glyphCode;
                            }
                            else
                            {
                                code = (uint)glyphCode;
                            }

                            // add char to image
                            if (!textRun.GetCharMap().ContainsCode(code))
                            {
                                textRun.GetCharMap().AddCode(code, ch);
                            }

                            // holding up encoding, use offsets in encoding only (otherwise offset will be replaced by '.notdef')
                            if (GetContent().GetCodeMap() != null &&
                                GetContent().GetSubtype().GetResolvedName() == "TYPE1")
                            {
                                // seems it's embedded pfb font, let's take widths according to character encoding
                                GetContent().GetCodeMap().SetMapping((ushort)code, (ushort)glyphCode);
                            }

                            // Adding MetaCode metadata
                            if (GetMetadata() != null && !GetMetadata().GetGlyphSet().Contains(glyph))
                            {
                                GetMetadata().GetGlyphSet().Add(glyph);
                            }
                        }
                    }
                    else if (GetMetadata() != null &&
                        font.GetCodeMap() != null &&
                        font.GetSubtype().GetResolvedName() == "TYPE1")
                    {
                        // Adding MetaCode metadata
                        var gid = new GlyphCode(font.GetCodeMap().GetMapped((ushort)code));
                        if (!GetMetadata().GetGlyphSet().Contains(gid))
                        {
                            GetMetadata().GetGlyphSet().Add(gid);
                        }
                    }

                    // If the code has not been converted yet
                    if (!glyphCache.ContainsKey(code))
                    {
                        // The width is the advance scaled to 1000 units per em. For example, an
                        // advance of 1024 with 2048 units per em gives 500. When no glyph code can
                        // be found, the code itself is measured and the request is marked as
                        // failed. When the glyph is missing, width 0 is stored and the request is
                        // also marked as failed.
                        if (!widths.Contains((int)code))
                        {
                            // we need to compute width of the char.
                            // note, that (as far as I see) width depends on font (AsposeTextFonts) exclusively (not on PDF dictionary)
                            // so, it's not exactly valid to compute it with AsposeTextFonts rather that use PDF widths table
                            // but this is our only way of getting width. nearest alternative is to estimate width by the image
                            // (suppose, clip width of char pic in image area)
                            // but is such behaviour valid for PDF, where there's no source image (built on-line like in this case)?
                            if (font.GetCodeMap() != null &&
                                font.GetSubtype().GetResolvedName() == "TYPE1")
                            {
                                glyphCode = font.GetCodeMap().GetMapped((ushort)code);
                            }

                            if (glyphCode == 0)
                            {
                                glyphCode = (int)code;
                                succeed = false;
                            }

                            double num = 0;
                            try
                            {
                                // if glyph is absent in font it causes IndexOutOfRange
                                num = GetPageBlock().GetMetrics().GetAdvance(new GlyphCode(glyphCode)) / GetPageBlock().GetMetrics().GetUnitsPerEm() * 1000d;
                            }
                            // or if glyph code is invalid: ArgumentOutOfRange
                            catch (System.IndexOutOfRangeException) { succeed = false; }
                            catch (System.ArgumentOutOfRangeException) { succeed = false; }


                            widths.Set((int)code, num);


                            found = true;
                        }
                        else if (DataEntryReader.AreClose(widths.Get((int)code), 0d, 0.1))
                        {
                            // codes in PDF and in Aspose are different
                            // if glyph has zero width means glyph is empty
                            // we need to mark code as unrecognized
                            succeed = false;
                        }

                        // changing code to character
                        string hex = CacheRegistry.ToHex((int)code, 4);

                        string text = string.Empty;
                        text += CacheRegistry.HexToChar(hex[0], hex[1]);
                        text += CacheRegistry.HexToChar(hex[2], hex[3]);

                        tmpTxt += text;
                        this.glyphCache[code] = text;
                    }
                    else
                    {
                        // take the text already built for this code
                        tmpTxt += this.glyphCache[code];
                    }

                    stringIndex++;
                }

                // Width changes are saved only when at least one width was added, which needs the
                // content to be a FontLoader.
                if (found)
                {
                    // update font in document mamory
                    ((FontLoader)GetContent()).SaveWidths();
                }

                // Create a new text replacement object
                result = CurveFactory.CreateProgram(tmpTxt, this, true);
                // The new program shares this source's renderer, like every program the method
                // creates.
                result.SetRenderer(this.GetRenderer());

                // Only a tracked or modified source updates its parent. The parent gets a layout
                // on first need, the result is added to it, and the page updater is run for this
                // source.
                if (this.IsTracking() || this.IsModified())
                {
                    if (source.GetParentNode().GetLayout() == null)
                    {
                        source.GetParentNode().SetLayout(new LayoutInfo((FontLoader)source.GetContent()));
                    }

                    source.GetParentNode().GetLayout().Add(result);

                    PageUpdater.For(GetDocumentContext()).Update(source);
                }

                resolved = succeed;
                return resolved;
            }

            // Without a page block, the raw text is wrapped with the flag set to false, and the
            // result is true because succeed was never cleared.
            result = CurveFactory.CreateProgram(request.Text, this, false);
            result.SetRenderer(this.GetRenderer());
            this.lastRequestText = request.Text;
            resolved = succeed;
        }
        finally
        {
            // The finally block runs on every exit, including the early returns and exceptions, so
            // the stored request always matches the last attempt.
            this.lastRequestText = request.Text;
            this.lastRequestResult = result;
            this.lastRequestSucceeded = succeed;
        }

        return resolved;
    }

    // substitute text using cmap of certain True Type font
    private bool TryEncodeWithCmap(TrueTypeFont ttf, TextRequest request, out FontProgram result)
    {
        result = null;
        if (!TrueTypeSupport.CanEncode(ttf, request.Text))
        {
            return false;
        }

        uint code;
        CachedPageSource source = this;
        int glyphCode;

        var font = source.GetContent();
        GetPageBlock().GetEncoding();

        string tmpTxt = string.Empty;
        bool found = false;
        TextRun textRun;
        if (source.GetBinder() == null)
        {
            var generatedFontImageName = "generatedFontImageName";
            textRun = (TextRun)ResourceFactory.Create(ResourceTypes.Kind.Text, generatedFontImageName, true, font.GetDescriptor().GetFamily().GetValue(), font.GetDescriptor().GetStyle().GetValue(), font.GetDescriptor().GetWeight().GetNumber());
            ITagSet tags = CurveFactory.CreateTags(this);
            ((PdfDictionary)tags).Set("Type", CurveFactory.CreateName("RIM:Image"));
            ((PdfDictionary)tags).Set("Name", CurveFactory.CreateName(generatedFontImageName));
            ((PdfDictionary)tags).Set("FontId", (IPdfValue)font.GetDescriptor());
            ((PdfDictionary)tags).Set("WhichImage", CurveFactory.CreateNumber(0));
            Host host = CurveFactory.CreateHost(this, ((IDocumentBound)this).GetDocument().GetStore(), 0, (IPdfValue)tags);
            textRun.SetStream(host.GetStream());
            source.SetBinder(textRun);
            GetRenderer().Rebuild();
        }

        textRun = source.GetBinder();
        WidthTable widths = GetContent().GetChildNodes();

        bool ret = true;
        // A null glyph from the encoder leaves code and glyphCode at 0, and code 0 then goes
        // through the cache and width steps like any other code.
        foreach (GlyphSource glyph in CmapEncoderFactory.Instance().Get(ttf).Encode(request.Text))
        {
            code = 0;
            glyphCode = 0;
            if (glyph != null)
            {
                // try to find a glyph in the encoding table (we can't use the character's code (FF) on some fonts)
                if (glyph is GlyphCode) glyphCode = (ushort)(glyph as GlyphCode).GetCode();

                // Find the char index in the font
                if (GetContent().GetCodeMap() != null
                    && GetContent().GetSubtype().GetResolvedName() == "TYPE1"
                    && !GetContent().GetCodeMap().IsIdentity())
                {
                    code = GetContent().GetCodeMap().FindCode(glyphCode);
                    if (code == 0) code = (uint)glyphCode;
                }
                else
                {
                    code = (uint)glyphCode;
                }

                // add char to image
                if (!textRun.GetCharMap().ContainsCode(code))
                {
                    // The character is needed only when the code is new to the char map, so the
                    // encoding is asked only then.
                    char ch = GetPageBlock().GetEncoding().GetChar(glyph);
                    textRun.GetCharMap().AddCode(code, ch);
                }

                // holding up encoding, use offsets in encoding only (otherwise offset will be replaced by '.notdef')
                if (GetContent().GetCodeMap() != null
                    && GetContent().GetSubtype().GetResolvedName() == "TYPE1")
                {
                    // seems it's embedded pfb font, let's take widths according to character encoding
                    GetContent().GetCodeMap().SetMapping((ushort)code, (ushort)glyphCode);
                }

                // Adding MetaCode metadata
                if (GetMetadata() != null && !GetMetadata().GetGlyphSet().Contains(glyph))
                {
                    GetMetadata().GetGlyphSet().Add(glyph);
                }
            }

            // If the code has not been converted yet
            if (!glyphCache.ContainsKey(code))
            {
                // The width is the glyph metrics width over units per em, times 1000. A missing
                // glyph gives no metrics, so nothing is written and found is unchanged, and unlike
                // TryResolve the result is not marked as failed. Exceptions other than
                // IndexOutOfRangeException are not caught.
                if (!widths.Contains((int)code))
                {
                    // we need to compute width of the char.
                    // note, that (as far as I see) width depends on font (AsposeTextFonts) exclusively (not on PDF dictionary)
                    // so, it's not exactly valid to compute it with AsposeTextFonts rather that use PDF widths table
                    // but this is our only way of getting width. nearest alternative is to estimate width by the image
                    // (suppose, clip width of char pic in image area)
                    // but is such behaviour valid for PDF, where there's no source image (built on-line like in this case)?
                    if (font.GetCodeMap() != null
                        && font.GetSubtype().GetResolvedName() == "TYPE1")
                    {
                        glyphCode = font.GetCodeMap().GetMapped((ushort)code);
                    }

                    if (glyphCode == 0) glyphCode = (int)code;

                    GlyphMetrics metrics = null;
                    try
                    {
                        metrics = GetPageBlock().GetGlyphMetrics(new GlyphCode(glyphCode));
                    }
                    // glyph is absent in font
                    catch (System.IndexOutOfRangeException) { }

                    if (metrics != null)
                    {
                        widths.Set((int)code, metrics.GetWidth() / metrics.GetUnitsPerEm() * 1000d);
                        found = true;
                    }
                }
                else if (widths.Get((int)code) == 0)
                {
                    // codes in PDF and in Aspose are different
                    // if glyph has zero width means glyph is empty
                    // we need to mark code as unrecognized
                    ret = false;
                }

                // changing code to character
                string hex = CacheRegistry.ToHex((int)code, 4);

                string text = string.Empty;
                text += CacheRegistry.HexToChar(hex[0], hex[1]);
                text += CacheRegistry.HexToChar(hex[2], hex[3]);

                tmpTxt += text;
                glyphCache[code] = text;
            }
            else
            {
                // take the text already built for this code
                tmpTxt += glyphCache[code];
            }
        }

        if (found)
        {
            // update font in document mamory
            ((FontLoader)GetContent()).SaveWidths();
        }

        // Create a new text replacement object
        result = CurveFactory.CreateProgram(tmpTxt, this, true);
        result.SetRenderer(GetRenderer());

        if (IsTracking() || IsModified())
        {
            if (source.GetParentNode().GetLayout() == null)
            {
                source.GetParentNode().SetLayout(new LayoutInfo((FontLoader)source.GetContent()));
            }

            source.GetParentNode().GetLayout().Add(result);

            PageUpdater.For(GetDocumentContext()).Update(source);
        }

        // The result program is built and, if tracked, added to the layout even when ret is false.
        return ret;
    }

    /// <summary>
    /// Returns null when the program has no value. Otherwise the glyphs are drawn first, and then
    /// the raw or decoded text is read from the program.
    /// </summary>
    public override string DecodeText(FontProgram program, bool raw)
    {
        if (program.GetValue() == null)
        {
            return null;
        }

        (this.GetRenderer() as GlyphRendererBase).DrawGlyphs(program, raw);
        if (raw)
        {
            return program.GetRawText();
        }

        return program.GetText();
    }

    /// <summary>
    /// Both contents must be FontLoader instances. The font data is copied into this content, and
    /// the Identifier entry is replaced with the other source's encoding. A generated TextRun is
    /// cloned only when this source has none; its name is prefixed with the target style, so style
    /// "Bold" gives "BoldgeneratedFontImageName".
    /// </summary>
    public void CopyPageState(CachedPageSource other)
    {
        FontLoader sourceFont = (FontLoader)other.GetContent();
        CachedPageSource target = this;
        FontLoader targetFont = (FontLoader)target.GetContent();

        other.GetPdfObject().GetDictionary();
        PdfDictionary dictionary = target.GetPdfObject().GetDictionary();

        targetFont.CopyFrom(sourceFont);

        if (other.GetEncoding() != null)
        {
            if (dictionary.ContainsKey("Identifier"))
            {
                dictionary.Remove("Identifier");
            }

            dictionary.Set("Identifier", other.GetEncoding());
        }

        // Copy the image of converted font object
        if (other.GetBinder() != null)
        {
            if (target.GetBinder() == null)
            {
                var generatedFontImageName = targetFont.GetDescriptor().GetStyle().GetValue() + "generatedFontImageName";
                TextRun obj = (TextRun)ResourceFactory.Create(ResourceTypes.Kind.Text, generatedFontImageName, true, targetFont.GetDescriptor().GetFamily().GetValue(), targetFont.GetDescriptor().GetStyle().GetValue(), targetFont.GetDescriptor().GetWeight().GetNumber());
                ITagSet tags = CurveFactory.CreateTags(this);
                ((PdfDictionary)tags).Set("Type", CurveFactory.CreateName("RIM:Image"));
                ((PdfDictionary)tags).Set("Name", CurveFactory.CreateName(generatedFontImageName));
                ((PdfDictionary)tags).Set("FontId", (IPdfValue)targetFont.GetDescriptor());
                ((PdfDictionary)tags).Set("WhichImage", CurveFactory.CreateNumber(0));
                Host host = CurveFactory.CreateHost(this, ((IDocumentBound)this).GetDocument().GetStore(), 0, (IPdfValue)tags);
                obj.SetStream(host.GetStream());
                target.SetBinder(obj);
                ResourceFactory.Instance().Copy(other.GetBinder(), target.GetBinder());
            }

            // The code map is rebuilt from the target char map whenever the other source has a
            // binder. Each code's character is looked up in the target encoding, and only glyphs
            // that are GlyphCode values are mapped. The new map replaces the target's code map.
            CodeMap codeMap = new CodeMap((FontLoader)GetContent());
            char ch;
            int code;
            int glyphCode;
            foreach (uint i in ((CodeTable)target.GetBinder().GetCharMap()).GetCodes())
            {
                code = (int)i;
                ch = (char)target.GetBinder().GetCharMap().GetChar((uint)code);
                GlyphSource glyph = targetFont.GetPageBlock().GetEncoding().GetGlyph(ch);

                if (glyph is GlyphCode)
                {
                    glyphCode = (glyph as GlyphCode).GetCode();
                    codeMap.SetMapping((ushort)code, (ushort)glyphCode);
                }
            }

            targetFont.SetCodeMap(codeMap);
        }
    }

    /// <summary>
    /// Bind, Flush and Commit forward to the content cast to FontLoader, which throws
    /// InvalidCastException if it is not one.
    /// </summary>
    internal override void Bind(Host host)
    {
        ((FontLoader)GetContent()).Bind(host);
    }

    internal override void Flush()
    {
        ((FontLoader)GetContent()).Flush();
    }

    internal override void Commit()
    {
        ((FontLoader)GetContent()).Commit();
    }

    /// <summary>
    /// If there is no content, the call is ignored and the parent is not stored anywhere.
    /// </summary>
    protected internal override void SetParentNode(IStoreEntries entries)
    {
        if (GetContent() != null)
        {
            ((NodeBase)GetContent()).SetParentNode(entries);
        }
    }

    /// <summary>
    /// A null tree returns before anything changes, so the page is not set either. The content is
    /// attached first. A tracked source then invalidates only its base state, not the content
    /// again, before storing the page and updating its state.
    /// </summary>
    internal override void AttachTo(PageTree tree, IPageRef page)
    {
        if (tree == null)
        {
            return;
        }
        (GetContent() as NodeBase).AttachTo(tree, page);
        if (this.IsTracking())
        {
            base.Invalidate();
        }
        this.SetPage(page);
        this.UpdateState();
    }
}
