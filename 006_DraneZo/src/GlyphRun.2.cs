/*
 * Shows a string of character codes through a font and draws the glyph each code selects. A
 * GlyphRun with no text is the setup instance: CanRender reads the current point, the font matrix
 * and the font's kind. For kinds 1 and 42 with an entry under the descendant key, it measures and
 * draws the whole string at once; otherwise it hands a new GlyphRun holding the string to the
 * context. That text-bearing run shows one code per CanRender call and applies the previous
 * glyph's advance first. It returns true once every code is consumed. ShowCode, ShowCodeAs and
 * ShowCodeInScope dispatch on the font kind, and composite kind-0 fonts keep their decoding state
 * in entries of the font node between calls. The fields cfia (the current glyph record) and cfib
 * (the LayoutInfo gathering path glyphs for kind 0) are shared by every method here.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// One instance does setup, and one instance per string walks its characters. The two roles are
/// told apart only by whether text is null.
/// </summary>
[Serializable]
internal class GlyphRun : FontConverter
{
    /// <summary>
    /// Holds the codes still to be shown. Each char is taken as one int code. It is null in the
    /// setup instance, and that sends CanRender down its setup branch.
    /// </summary>
    protected string text;
    /// <summary>
    /// Index of the character most recently shown. It starts at -1, so the first CanRender call on
    /// a run applies no advance before showing character 0.
    /// </summary>
    protected int CharIndex;
    /// <summary>
    /// Horizontal scale taken from element 0 of the font matrix at setup. It multiplies the start
    /// point's X when the final point is computed after the last character.
    /// </summary>
    protected double OffsetX;
    /// <summary>
    /// Vertical counterpart of OffsetX, taken from element 3 of the font matrix and applied to the
    /// start point's Y.
    /// </summary>
    protected double OffsetY;
    /// <summary>
    /// Font kind captured at setup. It stays -1 on instances built without it, so the kind-0
    /// painting path at the end of a run is not taken for them.
    /// </summary>
    protected int fontKind = -1;
    /// <summary>
    /// Leaves text null, so an instance made this way acts as the setup step when CanRender is
    /// called.
    /// </summary>
    public GlyphRun()
    {
    }
    /// <summary>
    /// Builds the per-string run. The offsets are the matrix scales, and layout is non-null only
    /// for kind 0, where path glyphs are gathered in cfib and painted together at the end.
    /// </summary>
    public GlyphRun(string text, double offsetX, double offsetY, int fontKind, LayoutInfo layout)
    {
        this.text = text;
        // Set to -1 and not 0: the first CanRender call increments the index before reading text.
        CharIndex = -1;
        OffsetX = offsetX;
        OffsetY = offsetY;
        this.fontKind = fontKind;
        // Stored in cfib, which ShowCodeInScope, ShowDefaultGlyph, ShowMappedCode and
        // RegisterSubFontMatrix consult to decide whether glyphs are collected or drawn at once.
        cfib = layout;
    }
    /// <summary>
    /// Leaves every field at its default, so a deserialized instance has null text and fontKind -1,
    /// the same state as the parameterless constructor.
    /// </summary>
    public GlyphRun(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }
    /// <summary>
    /// Returns a fixed entry of StringTable2 as the name for this kind of run.
    /// </summary>
    public override string DescribeKind()
    {
        return StringTable2.ezih(936727962);
    }
    /// <summary>
    /// Returns true when the operation has finished, either because an error was reported or
    /// because the last code was shown. Returns false while a run still has codes left.
    /// </summary>
    public override bool CanRender(RenderContext2 context)
    {
        var canvas = context.__nbe1c1b86f41853dd978333d3();
        // Setup branch. It validates the context, reads placement data once, and either draws
        // everything here or creates the per-string run that later calls advance.
        if (text == null)
        {
            // When the context check made with typeof(FontResource) fails, a FallbackRule is
            // reported through FontSource2.crsz and the operation ends at once with true.
            if (!context.__n416d091659b4486e0d80e1ce(typeof(FontResource)))
            {
                FontSource2.crsz(context, new FallbackRule());
                return true;
            }
            // The current point is nullable. Without one, a MissingValueError is reported and
            // nothing is drawn.
            var position = canvas.__n0de9b82fee427f5adcfd728e();
            if (!position.HasValue)
            {
                FontSource2.crsz(context, new MissingValueError());
                return true;
            }
            // The point becomes the translation part of the text matrix built just below.
            float x = (float)position.Value.X;
            float y = (float)position.Value.Y;
            string runText = context.__n245a8a2586c4f9688290e87a().__nb2ad29ba93a5c32eaf47706f();
            // The font node's float array supplies the first four matrix entries. Example: values
            // [0.001, 0, 0, 0.001] at point (100, 200) give Elements [0.001, 0, 0, 0.001, 100,
            // 200], so scaleX and scaleY are both 0.001.
            float[] fontMatrix = canvas.__n1ff5bc0073085eae35550307().__nacc4836c4a9b4738094122df(StringTable2.ezih(936789382)).__nd9affa0e9898701749e0a7db();
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(fontMatrix[0], fontMatrix[1], fontMatrix[2], fontMatrix[3], x, y);
            float scaleX = matrix.Elements[0];
            float scaleY = matrix.Elements[3];
            // This kind value decides everything that follows: which run to create, whether a
            // layout is made, and whether the string is drawn in one pass.
            int kind = canvas.__n1ff5bc0073085eae35550307().__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099));
            // For kind 42 with the font's flag set, the font name is read before LoadFontProgram
            // runs. That name is passed to egpw afterwards, once the flag has been set to false.
            if (kind == 42 && canvas.__n1ff5bc0073085eae35550307().__naf043f75dee0ed07d0216222())
            {
                string fontName = canvas.__n1ff5bc0073085eae35550307().__n5e0b0ce9043f579504199214(StringTable2.ezih(936789050));
                LoadFontProgram(canvas.__n1ff5bc0073085eae35550307(), context);
                canvas.__n1ff5bc0073085eae35550307().__n40fa94cfd4e0f0410bad2147(false);
                canvas.__n1ff5bc0073085eae35550307().egpw(fontName);
            }
            // Kinds 0, 2 and 3 never count as having a descendant entry, even if the key is
            // present. So for them a per-character run is always created.
            bool hasDescendant = kind != 0 && kind != 2 && kind != 3 && canvas.__n1ff5bc0073085eae35550307().__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392)) != null;
            if (!hasDescendant)
            {
                // A LayoutInfo is built only for kind 0, carrying the start point and matrix, so
                // kind-0 glyphs can be gathered and painted by PaintTextRun.
                LayoutInfo layout = null;
                if (kind == 0)
                {
                    layout = new LayoutInfo(x, y, matrix);
                }
                // The new run carries scaleX and scaleY as its offsets and the captured kind.
                // Later CanRender calls on that run do the per-character work.
                context.__nd873d2c00185c8963bf715b1().__n1f58c68a9b01a6608647b039();
                context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(new GlyphRun(runText, scaleX, scaleY, kind, layout));
            }
            // The later __n40ca2cac334d79014b2c6bd1 calls come after this call. The text matrix is
            // applied to the canvas between the two.
            context.__n429c02c88929dd3df7507005();
            canvas.__n2b2a3a60b3c16209c324437e(matrix);
            // Kinds 1 and 42 with a descendant entry are measured and drawn as one string here, so
            // no per-character run is created for them.
            if (kind == 1 || kind == 42)
            {
                if (canvas.__n1ff5bc0073085eae35550307().__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392)) != null)
                {
                    var metrics = (canvas.__n1ff5bc0073085eae35550307().__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392)) as ElementWrapper).__n1ff5bc0073085eae35550307();
                    var flagValue = canvas.__n1ff5bc0073085eae35550307().__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625228));
                    bool useCodes = false;
                    // The flag entry is optional. When it is absent, codes are mapped through the
                    // encoding table instead of being used as decimal glyph names.
                    if (flagValue != null) useCodes = (flagValue as Flag).cean();
                    // MeasureText returns a two-element array: the text built from the glyphs'
                    // bxiq values, then a RectangleF whose width and height are the summed
                    // advances.
                    var measured = MeasureText(canvas.__n1ff5bc0073085eae35550307(), useCodes, runText, context.__n001d7226bf6c726a4207309e());
                    runText = measured[0].ToString();
                    var size = (System.Drawing.RectangleF)measured[1];
                    // The box uses the measured width but takes its height from metrics.bjsv(),
                    // not from the summed glyph heights.
                    System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(x, y, size.Width, metrics.bjsv());
                    canvas.ezae(bounds, context);
                    canvas.__n451303fe08b4ea0cbdfa44fe(null, runText, 0, 0, context);
                    canvas.__na0236466285c7e6e93cb2812(size.Width, size.Height);

                    // The current point is read before and after the paired
                    // __n40ca2cac334d79014b2c6bd1 call. The final point is end minus start times
                    // scale: end.X 100, start.X 50 and scaleX 0.5 give 75.
                    System.Drawing.PointF start = canvas.__n0de9b82fee427f5adcfd728e().Value;
                    context.__n40ca2cac334d79014b2c6bd1();
                    System.Drawing.PointF end = context.__nbe1c1b86f41853dd978333d3().__n0de9b82fee427f5adcfd728e().Value;
                    context.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmnv(end.X - start.X * scaleX, end.Y - start.Y * scaleY);
                    return true;
                }
            }
            // Reached after the per-string run was handed to the context, or when a kind-1/42 font
            // lacks the descendant entry. False means the operation continues through that run.
            return false;
        }
        else
        {
            // Before showing the next code, the previous glyph's advance is applied. On the first
            // call CharIndex is -1, so no advance is applied.
            if (CharIndex >= 0)
            {
                if (cfia != null)
                {
                    // Only glyphs with a positive width or height move the point. A zero-sized
                    // glyph record leaves it where it is.
                    if (cfia.bxid > 0 || cfia.bxie > 0)
                    {
                        double extra = 0;
                        // When the glyph's bxio text contains either StringTable2 entry, half the
                        // width is added again. A width of 500 then moves the point by 750.
                        if (cfia.bxio().Contains(StringTable2.ezih(936799503)) || cfia.bxio().Contains(StringTable2.ezih(936799718)))
                        {
                            extra = cfia.bxid / 2.0f;
                        }
                        canvas.__na0236466285c7e6e93cb2812(cfia.bxid + extra, cfia.bxie);
                    }
                }
            }
            // Incremented before the bounds check, so CharIndex equal to text.Length means every
            // code has been shown.
            CharIndex++;
            if (CharIndex >= text.Length)
            {
                // For kind 0 with gathered items, cfgg runs and the collected glyphs are painted.
                // cfib is then cleared, so a repeat call would not paint them twice.
                if (fontKind == 0 && cfib.cfgi() != null)
                {
                    cfib.cfgg();
                    PaintTextRun(context, fontKind);
                    cfib = null;
                }
                else
                {
                    // Same final-point computation as in setup, now using the stored OffsetX and
                    // OffsetY. With end.Y 300, start.Y 100 and OffsetY 2 the value is 100.
                    System.Drawing.PointF start = canvas.__n0de9b82fee427f5adcfd728e().Value;
                    context.__n40ca2cac334d79014b2c6bd1();
                    System.Drawing.PointF end = context.__nbe1c1b86f41853dd978333d3().__n0de9b82fee427f5adcfd728e().Value;
                    context.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmnv((float)(end.X - start.X * OffsetX), (float)(end.Y - start.Y * OffsetY));
                }
                return true;
            }
            else
            {
                // A char widens to its UTF-16 code value, so 'A' is shown as code 65.
                int code = text[CharIndex];
                ShowCode(context, code);
            }
            return false;
        }
    }

    /// <summary>
    /// グリフ情報を抽出する
    /// </summary>
    protected internal virtual Glyph GetOrCreateGlyph(ElementNode2 font, Identifier2 glyphName, bool flag)
    {
        ElementNode2 glyphs;
        // The glyph table lives in the font node under one key. It is created on first use, with
        // the caller's flag, so later lookups and StoreGlyph find it.
        glyphs = (ElementNode2)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936620247));
        if (glyphs == null)
        {
            glyphs = new ElementNode2(flag);
            font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936620247), glyphs);
        }
        Glyph glyph;
        // Looked up by name. A missing entry gets a new Glyph with the name's text and char 0,
        // stored under the same name so later calls reuse it.
        glyph = (Glyph)glyphs.__ned96528c0256a2dc46b7d0d1(glyphName);
        if (glyph == null)
        {
            glyph = new Glyph(glyphName.__nb2ad29ba93a5c32eaf47706f(), (char)0);
            glyphs.__ne4d0487cedb352d52171fcd7(glyphName, glyph);
        }
        // Every call also records the returned glyph under the font's current-glyph key, whether
        // it was found or just created.
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616391), glyph);
        return glyph;
    }

    /// <summary>
    /// グリフ情報を抽出する
    /// </summary>
    protected internal virtual Glyph GetOrCreateCidGlyph(ElementNode2 font, Identifier2 glyphName, int code, bool flag)
    {
        ElementNode2 glyphs;
        // Same lazy creation of the glyph table as in GetOrCreateGlyph. This variant looks glyphs
        // up by integer code instead of by name.
        glyphs = (ElementNode2)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936620247));
        if (glyphs == null)
        {
            glyphs = new ElementNode2(flag);
            font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936620247), glyphs);
        }
        Glyph glyph;
        glyph = (Glyph)glyphs.__ned96528c0256a2dc46b7d0d1(code);
        if (glyph == null)
        {
            // The font name comes from a first key and, when that yields null, from a second key.
            // It is carried in the new CidGlyph along with the code.
            string fontName = font.__nd53a0e6f8d656591310eb86f(StringTable2.ezih(936789050));
            if (fontName == null)
            {
                fontName = font.__n5e0b0ce9043f579504199214(StringTable2.ezih(936625194));
            }

            glyph = new CidGlyph(glyphName.__nb2ad29ba93a5c32eaf47706f(), code, fontName);
            // The new glyph is stored under an IntValue wrapping the code.
            glyphs.__ne4d0487cedb352d52171fcd7(new IntValue(code), glyph);
        }
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616391), glyph);
        return glyph;
    }

    /// <summary>
    /// Unlike the other lookups, this never creates a glyph record. A code with no entry throws
    /// InvalidOperationException with the code and font name in the message.
    /// </summary>
    protected internal virtual Glyph GetExistingGlyph(ElementNode2 font, int code, bool flag)
    {
        ElementNode2 glyphs;
        glyphs = (ElementNode2)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936620247));
        if (glyphs == null)
        {
            glyphs = new ElementNode2(flag);
            font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936620247), glyphs);
        }
        Glyph glyph;
        glyph = (Glyph)glyphs.__ned96528c0256a2dc46b7d0d1(code);
        if (glyph == null)
        {
            string fontName = font.__n5e0b0ce9043f579504199214(StringTable2.ezih(936789050));
            throw new System.InvalidOperationException(string.Format(StringTable2.ezih(937194803), code, fontName));
        }
        return glyph;
    }

    /// <summary>
    /// The glyph table must already exist. Its only caller here is DrawGlyph, which runs after
    /// GetOrCreateGlyph created the table for the same font. The glyph is stored under its bxio key
    /// and as the current glyph.
    /// </summary>
    protected internal virtual void StoreGlyph(ElementNode2 font, Glyph glyph)
    {
        (font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936620247))).__ne4d0487cedb352d52171fcd7(glyph.bxio(), glyph);
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616391), glyph);
    }
    /// <summary>
    /// Passing null as the name makes ShowCodeInScope derive the glyph name from the code and the
    /// font kind.
    /// </summary>
    protected internal virtual void ShowCode(RenderContext2 context, int code)
    {
        this.ShowCodeAs(context, code, null);
    }
    /// <summary>
    /// Resolves the canvas and its current font from the context, then shows the code in that
    /// font's scope.
    /// </summary>
    protected internal virtual void ShowCodeAs(RenderContext2 context, int code, Identifier2 glyphName)
    {
        var canvas = context.__nbe1c1b86f41853dd978333d3();
        var font = canvas.__n1ff5bc0073085eae35550307();
        this.ShowCodeInScope(context, canvas, font, code, glyphName);
    }
    /// <summary>
    /// Shows one code in one font and recurses into sub-fonts for kind 0. It first fixes a glyph
    /// record in cfia, then either draws, collects, or hands procedures to the context.
    /// </summary>
    protected internal virtual void ShowCodeInScope(RenderContext2 context, Canvas2 canvas, ElementNode2 font, int code, Identifier2 glyphName)
    {
        // These are read from the font passed in, which may be a sub-font on recursive calls. So
        // each level decodes with its own kind and encoding table.
        var kind = font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099));
        var encodingTable = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444));

        var flagValue = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625228));
        bool useCode = false;
        if (flagValue != null) useCode = (flagValue as Flag).cean();

        // An explicit name wins. Otherwise kind 0 uses a fixed name, kind 42 with the flag uses
        // the decimal code (65 becomes "65"), and other kinds except 32 map the code through the
        // encoding table.
        if (glyphName == null)
        {
            if (kind == 0)
            {
                glyphName = new Identifier2(StringTable2.ezih(936697714));
            }
            else if (kind == 42 && useCode)
            {
                glyphName = new Identifier2(code.ToString());
            }
            else if (kind != 32)
            {
                glyphName = encodingTable.__n362cb153623fbc1ff674cd3c(code);
            }
        }
        // Kind 32 must already have a glyph for the code, kind 3 gets a CidGlyph keyed by code,
        // and every other kind gets a named Glyph. The result is what DrawGlyph and the advance
        // step later update and read.
        if (kind == 32)
        {
            cfia = this.GetExistingGlyph(font, code, context.__n001d7226bf6c726a4207309e());
        }
        else if (kind == 3)
        {
            cfia = this.GetOrCreateCidGlyph(font, glyphName, code, context.__n001d7226bf6c726a4207309e());
        }
        else
        {
            cfia = this.GetOrCreateGlyph(font, glyphName, context.__n001d7226bf6c726a4207309e());
        }
        switch (kind)
        {
            case 0:
                {
                    // Composite font: the codec type picks how incoming codes select a sub-font
                    // and which code is shown in it. The state between codes is kept in font
                    // entries that LoadSubFont resets.
                    var subFontList = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936616344));
                    var subFont = (ElementNode2)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936615980));
                    var codecType = font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616335));

                    switch (codecType)
                    {
                        case 2:
                        {
                            // Codes arrive in pairs: the first selects a sub-font by index and
                            // draws nothing, and the second is shown in it and sets the flag.
                            // Example: 1 then 65 loads sub-font 1 and shows 65.
                            if (subFont == null || font.__n1942ca8c7eaf114259490b7d(StringTable2.ezih(936615985)))
                            {
                                subFont = LoadSubFont(code, font, encodingTable, subFontList, context);
                                subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);
                                return;
                            }
                            ApplyFontMatrix(subFont, canvas);
                            ShowCodeInScope(context, canvas, subFont, code, null);
                            // Setting the flag makes the next code a selector again. LoadSubFont
                            // clears it, so the pattern repeats.
                            font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), true);
                            return;
                        }
                        case 3:
                        {
                            // Escape scheme. Sub-font 0 is loaded lazily, and ordinary codes are
                            // shown in the current sub-font.
                            if (subFont == null)
                            {
                                subFont = LoadSubFont(0, font, encodingTable, subFontList, context);
                                subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);
                            }
                            // Once the escape has set the flag, this code is a sub-font index.
                            // LoadSubFont clears the flag, so only one code is taken this way.
                            if (font.__n1942ca8c7eaf114259490b7d(StringTable2.ezih(936615985)))
                            {
                                subFont = LoadSubFont(code, font, encodingTable, subFontList, context);
                                ApplyFontMatrix(subFont, canvas);
                            }
                            else if (code == font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616367)))
                            {
                                font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), true);
                            }
                            else
                            {
                                ShowCodeInScope(context, canvas, subFont, code, null);
                            }
                            return;
                        }
                        case 4:
                        {
                            // Bit 7 picks sub-font 0 or 1 and the low seven bits are shown there.
                            // Example: 0xC1 selects sub-font 1 and shows 0x41.
                            subFont = LoadSubFont((code >> 7) & 0x1, font, encodingTable, subFontList, context);
                            subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);
                            ShowCodeInScope(context, canvas, subFont, code & 0x7f, null);
                            return;
                        }
                        case 5:
                        {
                            // The first code of a pair is stored doubled and the flag is set. The
                            // second adds its bit 7 to that index. Example: 5 then 0x85 gives
                            // index 10 + 1 = 11, and code 5 is shown.
                            if (!font.__n1942ca8c7eaf114259490b7d(StringTable2.ezih(936615985)))
                            {
                                font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616427), code << 1);
                                font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), true);
                                return;
                            }
                            else
                            {
                                var subFontIndex = font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616427));
                                subFontIndex += (code >> 7) & 0x01;
                                subFont = LoadSubFont(subFontIndex, font, encodingTable, subFontList, context);
                                subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);
                                ShowCodeInScope(context, canvas, subFont, code & 0x7f, null);
                            }
                            return;
                        }
                        case 6:
                        {
                            // The decoder runs only while no sub-font entry is set. After the
                            // first decode LoadSubFont stores one, so later codes go to that
                            // sub-font directly.
                            if (font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936615980)) == null)
                            {
                                var decoderValue = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(937195249));
                                // The CodeDecoder is built once from the font's FontResource entry
                                // and the sub-font list, then cached in the font so later codes
                                // reuse it.
                                if (decoderValue == null)
                                {
                                    var decoder = new CodeDecoder(
                                        (FontResource)font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(937195143)),
                                        subFontList.__nb1a05c444dfc26ed9065c79b()
                                    );
                                    font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(937195249), decoder);
                                    decoderValue = decoder;
                                }
                                // bzja returns the code to show at index 0 and the sub-font index
                                // at index 1.
                                var decoded = (decoderValue as CodeDecoder).bzja(code);
                                var subFontIndex = (int)decoded[1];
                                var innerCode = (int)decoded[0];
                                subFont = LoadSubFont(subFontIndex, font, encodingTable, subFontList, context);
                                subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);
                                ShowCodeInScope(context, canvas, subFont, innerCode, null);
                            }
                            else
                            {
                                subFont = (ElementNode2)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936615980));
                                ShowCodeInScope(context, canvas, subFont, code, null);
                            }
                            return;
                        }
                        case 7:
                        {
                            if (subFont == null)
                            {
                                subFont = LoadSubFont(0, font, encodingTable, subFontList, context);
                                subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);
                            }
                            // After an escape, a second escape stores an offset of 256 and returns
                            // with the flag still set. The next code adds that offset: 255, 255, 3
                            // loads sub-font 259.
                            if (font.__n1942ca8c7eaf114259490b7d(StringTable2.ezih(936615985)))
                            {
                                if (code == font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616367)))
                                {
                                    font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616427), 256);
                                    return;
                                }
                                // The offset entry is 0 unless a double escape set 256.
                                // LoadSubFont then clears both offset and flag.
                                code = code + font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616427));
                                subFont = LoadSubFont(code, font, encodingTable, subFontList, context);
                                subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);
                            }
                            else
                            {
                                if (code == font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616367)))
                                {
                                    font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), true);
                                }
                                else
                                {
                                    ShowCodeInScope(context, canvas, subFont, code, null);
                                }
                            }
                            return;
                        }
                        case 8:
                        {
                            if (subFont == null)
                            {
                                subFont = LoadSubFont(0, font, encodingTable, subFontList, context);
                                subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);

                                // The two switch codes default to 15 and 14 only when the font
                                // does not already define them. They are set once, when sub-font 0
                                // is first loaded.
                                if (font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616302)) == null)
                                {
                                    font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616302), 15);
                                }

                                if (font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616312)) == null)
                                {
                                    font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616312), 14);
                                }
                            }
                            // A code equal to the first switch value selects sub-font 0 and one
                            // equal to the second selects sub-font 1. Neither is drawn, and all
                            // other codes are shown in the current sub-font.
                            if (code == font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616302)))
                            {
                                subFont = LoadSubFont(0, font, encodingTable, subFontList, context);
                                subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);
                            }
                            else if (code == font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616312)))
                            {
                                subFont = LoadSubFont(1, font, encodingTable, subFontList, context);
                                subFont.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616441), font);
                            }
                            else
                            {
                                ShowCodeInScope(context, canvas, subFont, code, null);
                            }
                            return;
                        }
                        case 9:
                        {
                            // Multi-byte scheme. Codes are gathered newest-first in a stored
                            // prefix until the char map reports a partial match, a full match, or
                            // no match for the sequence.
                            var charMap = (CharMap)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936616201)).__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616198));
                            var prefixCodes = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616208));
                            var prefixIndex = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616228));

                            var fullCode = code;
                            var codeLength = 1;
                            if (prefixCodes != null)
                            {
                                var codeList = (CodeList)prefixCodes;
                                var firstCode = codeList.__n2a5ea96a67587feb086709c5(0);
                                // A prefix whose first value is 0 leaves fullCode as the bare code
                                // but asks the map about a length of 2.
                                if (codeList.ghsa == 1 && firstCode == 0)
                                {
                                    fullCode = code;
                                    codeLength = 2;
                                }
                                else if (codeList.ghsa == 1)
                                {
                                    // BitConverter reads in machine byte order. On a little-endian
                                    // machine, prefix 0x81 and code 0x40 give 0x4081.
                                    var twoBytes = new byte[2] { (byte)codeList.__n2a5ea96a67587feb086709c5(0), (byte)code };
                                    fullCode = BitConverter.ToUInt16(twoBytes, 0);
                                    codeLength = 2;
                                }
                                else if (codeList.ghsa == 2)
                                {
                                    // Two prefix bytes are packed with a leading zero into four
                                    // bytes and matched with length 4. On a little-endian machine
                                    // p0, p1 and code land in bits 8, 16 and 24.
                                    var threeBytes = new byte[4] { 0, (byte)codeList.__n2a5ea96a67587feb086709c5(0), (byte)codeList.__n2a5ea96a67587feb086709c5(1), (byte)code };
                                    fullCode = (int)BitConverter.ToUInt32(threeBytes, 0);
                                    codeLength = 4;
                                }
                                else
                                {
                                    var fourBytes = new byte[4] { (byte)codeList.__n2a5ea96a67587feb086709c5(0), (byte)codeList.__n2a5ea96a67587feb086709c5(1), (byte)codeList.__n2a5ea96a67587feb086709c5(2), (byte)code };
                                    fullCode = (int)BitConverter.ToUInt32(fourBytes, 0);
                                    codeLength = 4;
                                }
                                var match = charMap.cpdz(fullCode, codeLength);

                                // The new code goes first and the earlier ones follow. For 0x81
                                // then 0x40 the array is {0x40, 0x81}.
                                int[] previous = codeList.__ncf804869088042813cfa4a44();
                                int[] codes = new int[previous.Length + 1];

                                Array.Copy(previous, 0, codes, 1, previous.Length);
                                codes[0] = code;

                                // An unmatched sequence keeps growing while its length stays below
                                // cpdp. Past that, a default glyph is shown and the prefix is
                                // dropped.
                                if (match.Equals(CharMap.CodeKind.NoMatch))
                                {
                                    if (codeList.ghsa + 1 < charMap.cpdp)
                                    {
                                        StoreCodePrefix(codes, context, font);
                                    }
                                    else
                                    {
                                        ShowDefaultGlyph(context, canvas, prefixIndex, font, subFont, encodingTable, subFontList);
                                    }
                                }
                                else if (match.Equals(CharMap.CodeKind.Partial))
                                {
                                    StoreCodePrefix(codes, context, font);
                                }
                                else
                                {
                                    ShowMappedCode(context, canvas, charMap, fullCode, codeLength, codes, prefixIndex, font, subFont, encodingTable, subFontList);
                                }
                            }
                            else
                            {
                                int[] single = { code };
                                var match = charMap.cpdz(fullCode, 1);
                                if (match.Equals(CharMap.CodeKind.NoMatch))
                                {
                                    // With cpdp 1 no longer sequence can exist, so an unmatched
                                    // single code draws the default glyph. Otherwise it is kept as
                                    // a prefix.
                                    if (charMap.cpdp == 1)
                                    {
                                        ShowDefaultGlyph(context, canvas, prefixIndex, font, subFont, encodingTable, subFontList);
                                    }
                                    else
                                    {
                                        StoreCodePrefix(single, context, font);
                                    }
                                }
                                else if (match.Equals(CharMap.CodeKind.Partial))
                                {
                                    // A partial match on the string's last character stores a
                                    // one-value prefix of 0 and shows the same code again through
                                    // the prefix branch, so the code is still resolved rather than
                                    // left stored.
                                    if (this.CharIndex == text.Length - 1)
                                    {
                                        single = new int[1];
                                        StoreCodePrefix(single, context, font);
                                        this.ShowCodeInScope(context, canvas, font, code, null);
                                    }
                                    else
                                    {
                                        StoreCodePrefix(single, context, font);
                                    }
                                }
                                else
                                {
                                    ShowMappedCode(context, canvas, charMap, fullCode, 1, single, prefixIndex, font, subFont, encodingTable, subFontList);
                                }
                            }
                            return;
                        }
                        default:
                        {
                            // Unknown codec types are reported on standard error with the codec
                            // value, and nothing is drawn for the code.
                            Console.Error.WriteLine(StringTable2.ezih(936616651) + font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616335)).ToString() + StringTable2.ezih(936616674));
                            break;
                        }
                    }
                    break;
                }

            case 1:
            case 42:
                ElementNode2 subFonts;
                // Kinds 1 and 42 look the name up in the font's glyph dictionary. A missing name
                // falls back to the same fixed name that kind 0 uses.
                subFonts = (ElementNode2)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425));
                var entry = subFonts.__ned96528c0256a2dc46b7d0d1((Identifier2)glyphName);
                if (entry == null)
                {
                    entry = subFonts.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936697714));
                }
                if (entry is Glyph)
                {
                    var glyph = (Glyph)entry;
                    glyph.bxim();
                    // With a layout present, path glyphs are handed to cfgf for PaintTextRun to
                    // paint later. Everything else is drawn now.
                    if (cfib != null && entry is PathGlyph)
                    {
                        this.cfib.cfgf((PathGlyph)glyph);
                    }
                    else
                    {
                        this.DrawGlyph(context, canvas, glyph, font);
                    }
                    ClearReferenceChain(font);
                }
                else if (entry is CodeList)
                {
                    // A CodeList entry is not drawn here. The values, the font and the name go to
                    // the context, and the font wrapper and entry go to the
                    // __nd873d2c00185c8963bf715b1 object.
                    context.__n3571f72049776f893f95dcc1(context.__n03daf225f4984ea4697ab51d().__n0bbf5b7f00bb1be96ef9f865());
                    context.__n3571f72049776f893f95dcc1(font);
                    context.__n3571f72049776f893f95dcc1(glyphName);
                    context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(new NodeWrapper(font));
                    context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(entry);
                }
                else if (entry is FontResource)
                {
                    // A FontResource entry is interpreted for this glyph name. The result replaces
                    // the entry in the dictionary, so later codes reuse the loaded glyph.
                    var loader = new FontLoader(
                          context.__n03daf225f4984ea4697ab51d().__n0bbf5b7f00bb1be96ef9f865()
                        , context.__n001d7226bf6c726a4207309e()
                        , font
                        , context
                    );
                    try
                    {
                        var loaded = loader.Interpret((FontResource)entry, glyphName.__nb2ad29ba93a5c32eaf47706f());
                        loaded.bxim();
                        subFonts.__ne4d0487cedb352d52171fcd7(glyphName, loaded);
                        this.DrawGlyph(context, canvas, loaded, font);
                    }
                    catch (IOException)
                    {
                        // A read failure only writes the glyph name to standard error.
                        // ClearReferenceChain still runs after it.
                        Console.Error.WriteLine(StringTable2.ezih(936616690) + glyphName + StringTable2.ezih(936634921));
                    }
                    ClearReferenceChain(font);
                }
                else
                {
                    Console.Error.WriteLine(StringTable2.ezih(936616617) + entry);
                }
                break;

            case 3:
                {
                    subFonts = (ElementNode2)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425));
                    var cached = (CidGlyph)subFonts.__ned96528c0256a2dc46b7d0d1(code);
                    // A cached CidGlyph is reused only when it carries one of its two drawable
                    // forms. It becomes cfia, so the next advance uses its metrics.
                    if (cached != null && (cached.__n3bfdf7ed1741fdbd7616c4a6() || cached.__nbdda3244900568d2455f3394() != null))
                    {
                        cached.bxim();
                        this.cfia = cached;
                        context.__n429c02c88929dd3df7507005();
                        if (cached.__n3bfdf7ed1741fdbd7616c4a6())
                        {
                            context.__nbe1c1b86f41853dd978333d3().__ncadb508746193d29aeee0e7c(cached.__n597d3c7e9ac8a2eabbd715bc(), cached.clbr(), cached.clbn(), cached.clbp());
                        }
                        else if (cached.__nbdda3244900568d2455f3394() != null)
                        {
                            context.__nbe1c1b86f41853dd978333d3().__n618f2d5690bc69c3db6d4483(cached.__nbdda3244900568d2455f3394());
                        }
                        context.__n40ca2cac334d79014b2c6bd1();
                        ClearReferenceChain(font);
                        return;
                    }

                    // Procedures under the first key are passed the font and glyph name. Without
                    // them, the second key's procedures are passed the font and the integer code.
                    var procedures = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936616637));
                    if (procedures != null)
                    {
                        context.__n3571f72049776f893f95dcc1(font);
                        context.__n3571f72049776f893f95dcc1(glyphName);
                    }
                    else
                    {
                        procedures = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936616524));
                        context.__n3571f72049776f893f95dcc1(font);
                        context.__n3571f72049776f893f95dcc1(code);
                    }
                    // The procedures go to the __nd873d2c00185c8963bf715b1 object between a
                    // BeginGroup and an EndGroup, preceded by a wrapper of the font.
                    context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(new NodeWrapper(font));
                    context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(new BeginGroup());
                    context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(procedures);
                    context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(new EndGroup());

                    // When the context check passes, the glyph record in cfia is handed to ezac
                    // and cached under the code for the cached path above.
                    if (context.__n06ca2adbc41e1b40dcba646a())
                    {
                        var cidGlyph = (CidGlyph)this.cfia;
                        cidGlyph.bxim();
                        context.__nbe1c1b86f41853dd978333d3().ezac(cidGlyph);
                        subFonts.__ne4d0487cedb352d52171fcd7(new IntValue(code), cidGlyph);
                    }
                    break;
                }
            case 32:
                {
                    subFonts = (ElementNode2)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425));
                    var image = (ImageRef)subFonts.__ned96528c0256a2dc46b7d0d1(code);
                    // A cached image with a non-null clbn is drawn directly and the method
                    // returns, skipping the codes step.
                    if (context.__n06ca2adbc41e1b40dcba646a() && image != null && image.clbn() != null)
                    {
                        image.bxim();
                        context.__nbe1c1b86f41853dd978333d3().__ncadb508746193d29aeee0e7c(image.clbj(), image.clbr(), image.clbn(), image.clbp());
                        return;
                    }
                    // Otherwise the record GetExistingGlyph placed in cfia is used. Its clbl codes
                    // go to the __nd873d2c00185c8963bf715b1 object, and the record is cached under
                    // the code.
                    image = (ImageRef)this.cfia;
                    image.bxim();
                    context.__nbe1c1b86f41853dd978333d3().ezac(image);
                    var imageCodes = image.clbl();
                    context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(imageCodes);
                    subFonts.__ne4d0487cedb352d52171fcd7(new IntValue(code), image);
                    break;
                }
            default:
                // Any other kind reports a BadSequence error after calling
                // __n1f58c68a9b01a6608647b039 on the __nd873d2c00185c8963bf715b1 object.
                context.__nd873d2c00185c8963bf715b1().__n1f58c68a9b01a6608647b039();
                FontSource2.crsz(context, new BadSequence());
                break;
        }
    }

    /// <summary>
    /// Replaces any earlier prefix under the same key. Codes are stored newest-first, and codec 9
    /// reads the count through ghsa and the values through the CodeList.
    /// </summary>
    private void StoreCodePrefix(int[] codes, RenderContext2 context, ElementNode2 font)
    {
        var codeList = new CodeList(codes, context.__n001d7226bf6c726a4207309e());
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616208), codeList);
    }

    /// <summary>
    /// Shows the fixed fallback glyph with code -1 and then removes the stored prefix.
    /// </summary>
    private void ShowDefaultGlyph(RenderContext2 context, Canvas2 canvas, FontSource2 prefixIndex, ElementNode2 font, ElementNode2 subFont, CodeList encodingTable, CodeList subFontList)
    {
        // Sub-font 0 is selected unless index 0 is already recorded. In that case the matrix is
        // only registered with the layout when it has none yet.
        if (prefixIndex == null || (prefixIndex as IntValue).__nb2ad29ba93a5c32eaf47706f() != 0)
        {
            subFont = SelectSubFont(font, 0, encodingTable, subFontList, canvas, context);
        }
        else if (cfib != null && cfib.cfge() == null)
        {
            RegisterSubFontMatrix(subFont);
        }
        ShowCodeInScope(context, canvas, subFont, -1, new Identifier2(StringTable2.ezih(936697714)));
        font.__n52de986a549fe12954e02218(new Identifier2(StringTable2.ezih(936616208)));
    }

    /// <summary>
    /// Maps a complete code sequence to a sub-font index and a glyph name or code through cpdy.
    /// </summary>
    private void ShowMappedCode(RenderContext2 context, Canvas2 canvas, CharMap charMap, int fullCode, int codeLength, int[] codes, FontSource2 prefixIndex, ElementNode2 font, ElementNode2 subFont, CodeList encodingTable, CodeList subFontList)
    {
        object[] mapped = charMap.cpdy(fullCode, codeLength);
        var subFontIndex = (int)mapped[0];
        // An index of -1 means the sequence has no mapping. A two-code sequence is split and each
        // code is retried alone.
        if (subFontIndex == -1)
        {
            // codes[1] is the older code, so it is handled first. Each half is drawn as mapped
            // when it fully matches by itself, and as the default glyph otherwise.
            if (codes.Length == 2)
            {
                if (!charMap.cpdz(codes[1], codeLength).Equals(CharMap.CodeKind.Full))
                {
                    ShowDefaultGlyph(context, canvas, prefixIndex, font, subFont, encodingTable, subFontList);
                }
                else
                {
                    ShowMappedCode(context, canvas, charMap, codes[1], codeLength, new int[] { codes[1] }, prefixIndex, font, subFont, encodingTable, subFontList);
                }
                if (!charMap.cpdz(codes[0], codeLength).Equals(CharMap.CodeKind.Full))
                {
                    ShowDefaultGlyph(context, canvas, prefixIndex, font, subFont, encodingTable, subFontList);
                }
                else
                {
                    ShowMappedCode(context, canvas, charMap, codes[0], codeLength, new int[] { codes[0] }, prefixIndex, font, subFont, encodingTable, subFontList);
                }
                return;
            }
            else
            {
                StoreCodePrefix(codes, context, font);
            }
        }
        else
        {
            // The sub-font is loaded only when the mapped index differs from the recorded one.
            // Otherwise the current sub-font is reused.
            if (prefixIndex == null || (prefixIndex as IntValue).__nb2ad29ba93a5c32eaf47706f() != subFontIndex)
            {
                subFont = SelectSubFont(font, subFontIndex, encodingTable, subFontList, canvas, context);
            }
            else if (cfib != null && cfib.cfge() == null)
            {
                RegisterSubFontMatrix(subFont);
            }
            Identifier2 mappedName = null;
            int mappedCode = -1;
            // The map gives either a glyph name, shown with code -1, or an integer code, shown
            // with a null name so the sub-font derives the name.
            if (mapped[1] is string)
            {
                mappedName = new Identifier2((string)mapped[1]);
            }
            else
            {
                mappedCode = (int)mapped[1];
            }
            ShowCodeInScope(context, canvas, subFont, mappedCode, mappedName);
            font.__n52de986a549fe12954e02218(new Identifier2(StringTable2.ezih(936616208)));
        }
    }

    /// <summary>
    /// Loads the sub-font, applies its matrix and records the index under the key that codec 9
    /// reads back as prefixIndex.
    /// </summary>
    private ElementNode2 SelectSubFont(ElementNode2 font, int index, CodeList encodingTable, CodeList subFontList, Canvas2 canvas, RenderContext2 context)
    {
        var subFont = LoadSubFont(index, font, encodingTable, subFontList, context);
        ApplyFontMatrix(subFont, canvas);
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616228), new IntValue(index));
        return subFont;
    }

    /// <summary>
    /// Acts only on sub-fonts without a descendant entry. RegisterSubFontMatrix covers the case
    /// where that entry is present, so each sub-font goes down exactly one of the two paths.
    /// </summary>
    private void ApplyFontMatrix(ElementNode2 subFont, Canvas2 canvas)
    {
        if (subFont.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392)) == null)
        {
            // Uses the first four matrix values with zero translation, so the sub-font scales or
            // rotates around the current origin.
            float[] values = subFont.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789382)).__nd9affa0e9898701749e0a7db();

            var matrix = new System.Drawing.Drawing2D.Matrix(
                values[0], values[1],
                values[2], values[3],
                0, 0
            );
            canvas.__n2b2a3a60b3c16209c324437e(matrix);
        }
    }

    /// <summary>
    /// Copies the drawn glyph's metrics into cfia, so the next CanRender call advances by this
    /// glyph's bxid and bxie.
    /// </summary>
    private void DrawGlyph(RenderContext2 context, Canvas2 canvas, Glyph glyph, ElementNode2 font)
    {
        cfia.bxie = glyph.bxie;
        cfia.bxid = glyph.bxid;
        cfia.bxif = glyph.bxif;
        cfia.bxih = glyph.bxih;
        cfia.bxir(glyph.bxiq());
        // Path glyphs are drawn with their text. Other glyphs whose path holder is non-null go to
        // the __nd873d2c00185c8963bf715b1 object between BeginGroup and EndGroup.
        if ((object)glyph is PathGlyph)
        {
            canvas.__n451303fe08b4ea0cbdfa44fe(((PathGlyph)(object)glyph).__n8be39767db986c1e0215a6d2(), glyph.bxiq(), 0, 0, context);
        }
        else if (((PathHolder)(object)glyph).__n4f109e864a3516c118f442c9() != null)
        {
            context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(new BeginGroup());
            context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(((PathHolder)(object)glyph).__n4f109e864a3516c118f442c9());
            context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(new EndGroup());
        }
        StoreGlyph(font, glyph);
    }

    /// <summary>
    /// Paints the glyphs gathered in cfib for a kind-0 run. Nothing happens when the layout is null
    /// or its list is empty.
    /// </summary>
    public void PaintTextRun(RenderContext2 context, int kind)
    {
        if (cfib != null && cfib.cfgi().Count > 0)
        {
            var canvas = context.__nbe1c1b86f41853dd978333d3();
            // The bounds come from the layout and are given to ezae before any item is drawn. They
            // also place the final point.
            var bounds = cfib.cfgh(kind);
            canvas.ezae(bounds, context);

            for (int index = 0; index < cfib.cfgi().Count; index++)
            {
                var item = cfib.cfgi()[index];
                var itemFont = item.cfgn;
                // Each item starts from a fresh identity matrix. Items without a font keep that
                // matrix, and items with a font use their own.
                System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                // The same check guards the opening and closing context calls around each item, so
                // they stay paired.
                if (IsTypeFaceFont(context))
                {
                    context.__n429c02c88929dd3df7507005();
                }
                if (itemFont == null)
                {
                    itemFont = context.__nbe1c1b86f41853dd978333d3().__n1ff5bc0073085eae35550307();
                    canvas.__n2b2a3a60b3c16209c324437e(matrix);
                }
                else
                {
                    matrix = item.cfgo;
                    canvas.__n2b2a3a60b3c16209c324437e(matrix);
                    canvas.__n0b75fc09a6723d67c4fe4253(itemFont);
                }
                canvas.__n451303fe08b4ea0cbdfa44fe(null, item.cfgm, 0, 0, context);
                if (IsTypeFaceFont(context))
                {
                    context.__n40ca2cac334d79014b2c6bd1();
                }
                // The advance is the item's width times its matrix's horizontal scale. A width of
                // 600 with scale 0.01 moves the point 6.
                context.__nbe1c1b86f41853dd978333d3().__na0236466285c7e6e93cb2812(item.cfgp * matrix.Elements[0], 0);
            }

            System.Drawing.PointF capturedTo = canvas.__n0de9b82fee427f5adcfd728e().Value;
            context.__n40ca2cac334d79014b2c6bd1();
            System.Drawing.PointF upperLeft = context.__nbe1c1b86f41853dd978333d3().__n0de9b82fee427f5adcfd728e().Value;
            // The final point is the right edge of the bounds at their top Y, not the sum of the
            // item advances.
            context.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmnv(bounds.X + bounds.Width, bounds.Y);
        }
    }

    /// <summary>
    /// Measures a whole string for the kind-1/42 path. It also overwrites cfia with each glyph
    /// looked up.
    /// </summary>
    protected internal object[] MeasureText(ElementNode2 font, bool useCodes, string runText, bool flag)
    {
        var encodingTable = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444));
        var subFonts = (ElementNode2)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425));
        var descendant = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392));
        FontMetrics metrics = (descendant as ElementWrapper).__n1ff5bc0073085eae35550307();
        float width = 0;
        float height = 0;
        StringBuilder result = new StringBuilder();

        for (int i = 0; i < runText.Length; i++)
        {
            int code = runText[i];
            var glyphName = encodingTable.__n362cb153623fbc1ff674cd3c(code);
            // A positive code used as a name takes precedence over the encoding table. Code 0
            // always goes through the table.
            if (useCodes && code > 0)
            {
                glyphName = new Identifier2(code.ToString());
            }
            // When the name contains the StringTable2 entry, line feeds and carriage returns are
            // skipped and add nothing to width or height.
            if (glyphName.__nb2ad29ba93a5c32eaf47706f().Contains(StringTable2.ezih(937195075)))
            {
                switch (code)
                {
                    case 0x0A:
                    case 0x0D:
                        continue;
                }
            }
            this.cfia = this.GetOrCreateGlyph(font, glyphName, flag);
            // A zero-width record from the glyph table gives way to the font dictionary's entry of
            // the same name.
            if (this.cfia.bxid == 0 && subFonts.__nac45ba0fb69d3651dfb7dd58(glyphName))
            {
                this.cfia = (Glyph)subFonts.__ned96528c0256a2dc46b7d0d1(glyphName);
            }
            float spacing = 0;
            float scale = 1.0f;
            // Widths are scaled only when the metrics value is above 2048. Values 4096 and 2048
            // give a scale of 2, so a glyph width of 500 adds 1000.
            if (metrics.bjsn().ecwm().dlyw() > 2048)
            {
                scale = metrics.bjsn().ecwm().dlyw() / metrics.bjsn().ecwt();
            }
            // Widths and heights both accumulate. Two glyphs of width 500 and 300 at scale 1 give
            // a width of 800.
            width += this.cfia.bxid * scale + spacing;
            height += this.cfia.bxie;
            result.Append(this.cfia.bxiq());
        }
        return ( new object[] { result.ToString(), new System.Drawing.RectangleF(0, 0, width, height) });
    }

    /// <summary>
    /// Maps an index through the encoding table to a sub-font list entry. Index 1 with table [0, 2]
    /// picks entry 2.
    /// </summary>
    private ElementNode2 LoadSubFont(int index, ElementNode2 font, CodeList encodingTable, CodeList subFontList, RenderContext2 context)
    {
        var entryIndex = encodingTable.__n2a5ea96a67587feb086709c5(index);
        var subFont = subFontList.__ne507b82aa000a0568c1a6ee2(entryIndex);
        var subFontKind = subFont.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099));
        // A resolved node that differs in crsv replaces the list entry, so later loads get the
        // resolved node directly.
        var resolved = ResolveTextTarget(subFontKind, subFont, null, context);

        if (subFont.crsv != resolved.crsv)
        {
            subFontList.__n0ebe23a14e513955bfd93c87(entryIndex, resolved);
            subFont = resolved;
        }
        // Storing the sub-font resets the offset entry to 0 and the flag to false. The codec 2, 3,
        // 5 and 7 state machines start from this reset.
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615980), subFont);
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616427), 0);
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), false);

        RegisterSubFontMatrix(subFont);
        return subFont;
    }
    /// <summary>
    /// Registers the sub-font with its zero-translation matrix through cfgb, but only with a layout
    /// present and a descendant entry on the sub-font.
    /// </summary>
    private void RegisterSubFontMatrix(ElementNode2 subFont)
    {
        if (cfib != null && subFont.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392)) != null)
        {
            float[] values = subFont.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789382)).__nd9affa0e9898701749e0a7db();
            var matrix = new System.Drawing.Drawing2D.Matrix(
                values[0], values[1],
                values[2], values[3],
                0, 0
            );
            cfib.cfgb(subFont, matrix);
        }
    }
}
