/*
 * Renders a text string by resolving each character to a glyph and, for path glyphs, adding the
 * outline to the canvas path and advancing a pen. Execute runs in one of two modes. When
 * pendingText is null it reads operands and the font matrix, then either draws the whole string in
 * one loop or, for font kinds 1, 3 and 42 that lack a certain entry, queues a new TextPathRenderer
 * built with the text and returns false. That queued instance then handles one character per
 * Execute call. DispatchOpcode turns a character code into currentFont and currentGlyph: composite
 * (kind 0) fonts pick a descendant font by map-type rules and recurse, kinds 1 and 42 look the
 * glyph up, and kind 3 queues a procedure. The pen, scale, index, glyph and font fields carry
 * state between Execute, DispatchOpcode and DrawGlyphPath, so they must be set before dispatching.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;

/// <summary>
/// The serialization constructor restores nothing, so a deserialized instance keeps default field
/// values, apart from fontType, which its initializer sets to -1.
/// </summary>
[Serializable]
internal sealed class TextPathRenderer : RenderCommand
{
    /// <summary>
    /// Read only by the parameterless constructor. Because it is an instance field, it is false on
    /// every new instance.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Selects the mode of Execute: null means a fresh run that pulls operands, and non-null means
    /// this instance steps through this text one character per call.
    /// </summary>
    private string pendingText;

    /// <summary>
    /// Index of the character being dispatched, or -1 when idle. It is advanced only after
    /// dispatch, so the kind 9 branch sees the current character's index.
    /// </summary>
    private int textIndex;

    /// <summary>
    /// Entry 0 of the font matrix, captured in Execute, which scales glyph advances and offsets in
    /// DrawGlyphPath.
    /// </summary>
    private float textScaleX;

    /// <summary>
    /// Entry 3 of the font matrix, the vertical counterpart of textScaleX.
    /// </summary>
    private float textScaleY;

    /// <summary>
    /// Horizontal pen position. DrawGlyphPath advances it by each glyph's scaled width.
    /// </summary>
    private float penX;

    private float penY;

    /// <summary>
    /// Glyph produced by the last DispatchOpcode. When it is null, nothing is drawn or advanced.
    /// </summary>
    private Glyph currentGlyph;

    /// <summary>
    /// Font node that supplied currentGlyph. DrawGlyphPath reads its metrics, bounds array and font
    /// matrix.
    /// </summary>
    private ElementNode2 currentFont;

    private bool active;

    /// <summary>
    /// Canvas captured for the loop run. DrawGlyphPath adds paths to it and reads the amount used
    /// in the vertical offset.
    /// </summary>
    private Canvas2 drawCanvas;

    /// <summary>
    /// Kind value of the outer font. 0 selects the composite placement in DrawGlyphPath, and -1
    /// marks the idle state.
    /// </summary>
    private int fontType = -1;

    /// <summary>
    /// Built from the font matrix in Execute, used by DrawGlyphPath to transform kind 0 metrics,
    /// and disposed at the end of the loop run. It is excluded from serialization.
    /// </summary>
    [NonSerialized]
    private Matrix textMatrix;

    public TextPathRenderer()
    {
        if (!initialized)
        {
            // Sets the two expected operand types, in the order FontResource then Target.
            InitializeOperandTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Constructs the stepping instance. textIndex starts at -1 so the first Execute call
    /// increments it to 0, and at that point no previous glyph exists to advance past. exqv is not
    /// set on this path.
    /// </summary>
    public TextPathRenderer(string text, float scaleX, float scaleY, float posX, float posY)
    {
        pendingText = text;
        textIndex = -1;
        textScaleX = scaleX;
        textScaleY = scaleY;
        penX = posX;
        penY = posY;
    }

    public TextPathRenderer(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKind()
    {
        return StringTable2.ezih(936615955);
    }

    private void InitializeOperandTypes()
    {
        exqv = new Type[2]
        {
            typeof(FontResource),
            typeof(Target)
        };
    }

    public override bool Execute(RenderContext2 rdev)
    {
        // The same canvas object is reused for the bounds, the matrix lookup and the cleanup
        // below.
        Canvas2 canvas = rdev.__nbe1c1b86f41853dd978333d3();
        // A null pendingText means a fresh run that takes its input from the operands.
        if (pendingText == null)
        {
            // Checks Target first and FontResource second, with a call between the two checks.
            // Each failed check passes a new FallbackRule to FontSource2.crsz and still returns
            // true.
            if (!rdev.__n416d091659b4486e0d80e1ce(typeof(Target)))
            {
                FontSource2.crsz(rdev, new FallbackRule());
                return true;
            }
            rdev.__n32ba6270eca6061ccb126aea();
            if (!rdev.__n416d091659b4486e0d80e1ce(typeof(FontResource)))
            {
                FontSource2.crsz(rdev, new FallbackRule());
                return true;
            }
            // Without a current point there is no start position, so the run reports
            // MissingValueError.
            PointF? pointF = canvas.__n0de9b82fee427f5adcfd728e();
            if (!pointF.HasValue)
            {
                FontSource2.crsz(rdev, new MissingValueError());
                return true;
            }
            PointF value = pointF.Value;
            float x = value.X;
            value = pointF.Value;
            float y = value.Y;
            string text = rdev.__n245a8a2586c4f9688290e87a().__nb2ad29ba93a5c32eaf47706f();
            // Keeps the starting y so that, after the loop has moved the pen, the point is reset
            // to the advanced x on the original baseline.
            float startY = y;
            float[] fontMatrix = canvas.__n1ff5bc0073085eae35550307().__nacc4836c4a9b4738094122df(StringTable2.ezih(936789382)).__nd9affa0e9898701749e0a7db();
            // penX and penY are read here before being overwritten below. In this mode they hold
            // whatever the last reset or constructor left, which is 0 after a completed run.
            Matrix matrix = new Matrix(fontMatrix[0], fontMatrix[1], fontMatrix[2], fontMatrix[3], penX, penY);
            // Example: a font matrix of [0.001, 0, 0, 0.001, 0, 0] gives textScaleX = textScaleY =
            // 0.001.
            textScaleX = fontMatrix[0];
            textScaleY = fontMatrix[3];
            int kind = canvas.__n1ff5bc0073085eae35550307().__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099));
            // For kinds 1, 3 and 42 without the entry, the work is handed to a new stepping
            // instance pushed onto the EventSink. The matrix is never stored, so it is disposed
            // here, and returning false leaves the command pending.
            if ((kind == 1 || kind == 3 || kind == 42) && canvas.__n1ff5bc0073085eae35550307().__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392)) == null)
            {
                rdev.__nd873d2c00185c8963bf715b1().__n1f58c68a9b01a6608647b039();
                ((EventSink)rdev.__nd873d2c00185c8963bf715b1()).__n3571f72049776f893f95dcc1(new TextPathRenderer(text, textScaleX, textScaleY, x, y));
                matrix.Dispose();
                return false;
            }
            // These fields must be set before the loop because DispatchOpcode and DrawGlyphPath
            // read them rather than taking parameters.
            pendingText = text;
            textIndex = 0;
            penX = x;
            penY = y;
            active = true;
            drawCanvas = canvas;
            fontType = kind;
            textMatrix = matrix;
            // Per character: dispatch it, advance the index, then draw if a glyph resulted. For
            // "AB", 'A' is dispatched with textIndex 0 and 'B' with textIndex 1.
            for (int i = 0; i < text.Length; i++)
            {
                int character = text[i];
                ProcessCode(rdev, character);
                textIndex++;
                if (currentGlyph != null)
                {
                    DrawGlyphPath(rdev);
                }
            }
            RectangleF bounds = canvas.__n1723b0b163b4e609baf0ed2d().gmof();
            // Widens the path bounds horizontally by the canvas amount on both sides. Example:
            // X=10, Width=50 and amount 3 give X=7, Width=56, with Y and Height unchanged.
            RectangleF rectangle = new RectangleF(bounds.X - (float)canvas.__nae0c96112523914f003bd739(), bounds.Y, bounds.Width + (float)(2 * canvas.__nae0c96112523914f003bd739()), bounds.Height);
            rdev.__nbe1c1b86f41853dd978333d3().ezae(rectangle, rdev);
            rdev.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmoi();
            // Moves to the advanced x on the original baseline, startY.
            rdev.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmnv(penX, startY);
            // Clears the two composite-font entries that SelectDescendant sets, so the next string
            // starts with no selected descendant and no pending flag.
            if (canvas.__n1ff5bc0073085eae35550307().__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936615980)) != null)
            {
                canvas.__n1ff5bc0073085eae35550307().__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615980), null);
            }
            if (canvas.__n1ff5bc0073085eae35550307().__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936615985)) != null)
            {
                canvas.__n1ff5bc0073085eae35550307().__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), null);
            }
            // Returns every shared field to its idle value, so a later Execute on this instance
            // takes the fresh-run branch again.
            pendingText = null;
            textIndex = -1;
            textScaleX = textScaleY = 0f;
            penX = penY = 0f;
            active = false;
            drawCanvas = null;
            fontType = -1;
            textMatrix.Dispose();
            textMatrix = null;
            return true;
        }
        // Stepping mode. Before dispatching the next character, the canvas is advanced past the
        // glyph from the previous call. Glyphs whose bxio contains either of two strings get an
        // extra half width. Example: bxid 500 becomes 750.
        if (textIndex >= 0 && currentGlyph != null)
        {
            float extra = 0f;
            if (currentGlyph.bxio().Contains(StringTable2.ezih(936799503)) || currentGlyph.bxio().Contains(StringTable2.ezih(936799718)))
            {
                extra = currentGlyph.bxid / 2f;
            }
            canvas.__na0236466285c7e6e93cb2812(currentGlyph.bxid + extra, currentGlyph.bxie);
        }
        // Trace for "AB" starting at -1. Call 1: no advance, index 0, dispatch 'A', return false.
        // Call 2: advance past 'A', index 1, dispatch 'B'. Call 3: advance past 'B', index 2 ≥ 2,
        // finish and return true.
        textIndex++;
        if (textIndex >= pendingText.Length)
        {
            // Same finishing steps as the loop run, except the point is set to penY rather than a
            // saved start y, and the fields are not reset.
            RectangleF bounds = rdev.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmof();
            RectangleF rectangle = new RectangleF(bounds.X - (float)canvas.__nae0c96112523914f003bd739(), bounds.Y, bounds.Width + (float)(2 * canvas.__nae0c96112523914f003bd739()), bounds.Height);
            rdev.__nbe1c1b86f41853dd978333d3().ezae(rectangle, rdev);
            rdev.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmoi();
            rdev.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmnv(penX, penY);
            if (canvas.__n1ff5bc0073085eae35550307().__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936615980)) != null)
            {
                canvas.__n1ff5bc0073085eae35550307().__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615980), null);
            }
            if (canvas.__n1ff5bc0073085eae35550307().__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936615985)) != null)
            {
                canvas.__n1ff5bc0073085eae35550307().__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), null);
            }
            return true;
        }
        // This path does not call DrawGlyphPath. Returning false keeps the command pending so the
        // next call handles the following character.
        int nextCharacter = pendingText[textIndex];
        ProcessCode(rdev, nextCharacter);
        return false;
    }

    /// <summary>
    /// Only PathGlyph instances are placed. For any other glyph, the pen is not moved here.
    /// </summary>
    private void DrawGlyphPath(RenderContext2 rdev)
    {
        if (!(currentGlyph is PathGlyph pathGlyph))
        {
            return;
        }
        FontMetrics metrics = ((ElementWrapper)currentFont.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392))).__n1ff5bc0073085eae35550307();
        float[] bounds = currentFont.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789033)).__nd9affa0e9898701749e0a7db();
        GraphicsPath graphicsPath = null;
        // Kind 0 places the glyph with metrics transformed by textMatrix and a vertical offset of
        // -|bounds[1]|·scaleY + 2·amount. Example: bounds[1]=-200, scaleY=0.01 and amount 1 give
        // an offset of -2+2=0.
        if (0 == fontType)
        {
            metrics = metrics.bjsr(textMatrix);
            float offsetY = (0f - Math.Abs(bounds[1])) * textScaleY + (float)(2 * drawCanvas.__nae0c96112523914f003bd739());
            graphicsPath = metrics.bjsw(pathGlyph.bxiq(), penX, penY + offsetY);
        }
        else
        {
            // Other kinds shift left by |bounds[0]|·scaleX and down by
            // Elements[3]·|bounds[1]|·scaleY + scaleY.
            float offsetX = Math.Abs(bounds[0]) * textScaleX;
            float offsetY = metrics.bjsp().Elements[3] * Math.Abs(bounds[1]) * textScaleY + textScaleY;
            graphicsPath = metrics.bjsw(pathGlyph.bxiq(), penX - offsetX, penY + offsetY);
        }
        // A null or empty path is skipped, but the pen still advances below.
        if (graphicsPath != null && graphicsPath.PointCount != 0)
        {
            drawCanvas.__n1723b0b163b4e609baf0ed2d().gmnz(graphicsPath, false);
        }
        float baseline = metrics.bjsn().ecwt();
        float[] fontMatrix = currentFont.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789382)).__nd9affa0e9898701749e0a7db();
        float matrixX = fontMatrix[0];
        float matrixY = fontMatrix[3];
        // Advance is the glyph width times both scales. Example: bxid 500, textScaleX 12 and a
        // font matrix entry of 0.001 move the pen 6 units. The current point is then placed at the
        // baseline offset from the new pen.
        penX += pathGlyph.bxid * textScaleX * matrixX;
        penY += pathGlyph.bxie * textScaleY * matrixY;
        rdev.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmnv(penX, penY + baseline * textScaleY * matrixY);
    }

    /// <summary>
    /// Stores a new container node under the same key that GetOrCreateGlyph uses for its glyph
    /// container, replacing any glyphs already cached there, and then hands gs to the canvas.
    /// </summary>
    protected internal void AttachContainer(RenderContext2 rdev, ElementNode2 gs, bool isSoft)
    {
        gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936620247), new ElementNode2(isSoft));
        rdev.__nbe1c1b86f41853dd978333d3().__n0b75fc09a6723d67c4fe4253(gs);
    }

    /// <summary>
    /// Lazily creates the glyph container and a Glyph per key, so repeated keys return the same
    /// Glyph object. The glyph is also recorded under a second key in fs.
    /// </summary>
    protected internal Glyph GetOrCreateGlyph(ElementNode2 fs, Identifier2 key, bool pedanticMode)
    {
        ElementNode2 glyphs = (ElementNode2)fs.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936620247));
        if (glyphs == null)
        {
            glyphs = new ElementNode2(pedanticMode);
            fs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936620247), glyphs);
        }
        Glyph glyph = (Glyph)glyphs.__ned96528c0256a2dc46b7d0d1(key);
        if (glyph == null)
        {
            glyph = new Glyph(key.__nb2ad29ba93a5c32eaf47706f(), '\0');
            glyphs.__ne4d0487cedb352d52171fcd7(key, glyph);
        }
        fs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616391), glyph);
        return glyph;
    }

    /// <summary>
    /// Maps index through the encoding list to a key, then fetches that descendant from fontList.
    /// It also resets the accumulated-index entry to 0 and the flag entry to false, which ends any
    /// escape or two-byte sequence in progress.
    /// </summary>
    private ElementNode2 SelectDescendant(int index, ElementNode2 f, CodeList encoding, CodeList fontList)
    {
        int key = encoding.__n2a5ea96a67587feb086709c5(index);
        ElementNode2 descendant = (ElementNode2)fontList.__ne507b82aa000a0568c1a6ee2(key);
        f.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615980), descendant);
        f.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616427), 0);
        f.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), false);
        return descendant;
    }

    /// <summary>
    /// A null key makes DispatchOpcode derive the key from the font's encoding.
    /// </summary>
    protected internal void ProcessCode(RenderContext2 rdev, int character)
    {
        ProcessCodeAt(rdev, character, null);
    }

    protected internal void ProcessCodeAt(RenderContext2 rdev, int character, Identifier2 key)
    {
        // The canvas's current font node becomes the starting gs for dispatch.
        Canvas2 canvas = rdev.__nbe1c1b86f41853dd978333d3();
        ElementNode2 font = canvas.__n1ff5bc0073085eae35550307();
        DispatchOpcode(rdev, canvas, font, character, key);
    }

    /// <summary>
    /// Walks up the parent links and removes the selected descendant from each parent whose map
    /// type is 2, 4–7 or 9. It stops at the first parent of another type (for example 3 or 8, which
    /// keep their selection) or when there is no parent.
    /// </summary>
    protected void UnlinkChain(ElementNode2 fs)
    {
        FontSource2 parentEntry = fs.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616441));
        if (parentEntry != null)
        {
            ElementNode2 parent = (ElementNode2)parentEntry;
            int mapType = parent.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616335));
            if (mapType == 2 || (mapType > 3 && mapType < 8) || mapType == 9)
            {
                parent.__n52de986a549fe12954e02218(StringTable2.ezih(936615980));
                UnlinkChain(parent);
            }
        }
    }

    protected internal void DispatchOpcode(RenderContext2 rdev, Canvas2 tjs, ElementNode2 gs, int character, Identifier2 key)
    {
        int kind = gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099));
        CodeList encoding = (CodeList)gs.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444));
        // Kind 0 uses a fixed identifier, and other kinds look the key up in the encoding by
        // character code.
        if (key == null)
        {
            key = ((kind == 0) ? new Identifier2(StringTable2.ezih(936697714)) : encoding.__n362cb153623fbc1ff674cd3c(character));
        }
        currentGlyph = GetOrCreateGlyph(gs, key, rdev.__n001d7226bf6c726a4207309e());
        switch (kind)
        {
            case 0:
                {
                    CodeList fontList = (CodeList)gs.__nacc4836c4a9b4738094122df(StringTable2.ezih(936616344));
                    currentFont = (ElementNode2)gs.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936615980));
                    // Composite fonts never draw a glyph themselves, so the placeholder just
                    // created is discarded and any glyph comes from recursion into a descendant.
                    currentGlyph = null;
                    switch (gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616335)))
                    {
                        // Bytes alternate between selecting and drawing. For bytes 1, 65, the 1
                        // selects descendant 1, and the 65 is dispatched into it and sets the flag
                        // so the next byte selects again.
                        case 2:
                            if (currentFont == null || gs.__n1942ca8c7eaf114259490b7d(StringTable2.ezih(936615985)))
                            {
                                currentFont = SelectDescendant(character, gs, encoding, fontList);
                            }
                            else
                            {
                                DispatchOpcode(rdev, tjs, currentFont, character, null);
                                gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), true);
                            }
                            break;
                        // Escape scheme that starts on descendant 0. A character equal to the
                        // escape value sets the flag, and the character after it selects the
                        // descendant (SelectDescendant clears the flag). Any other character is
                        // dispatched into the current descendant.
                        case 3:
                            if (currentFont == null)
                            {
                                currentFont = SelectDescendant(0, gs, encoding, fontList);
                            }
                            if (gs.__n1942ca8c7eaf114259490b7d(StringTable2.ezih(936615985)))
                            {
                                currentFont = SelectDescendant(character, gs, encoding, fontList);
                            }
                            else if (character == gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616367)))
                            {
                                gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), true);
                            }
                            else
                            {
                                DispatchOpcode(rdev, tjs, currentFont, character, null);
                            }
                            break;
                        case 4:
                            // The high bit chooses descendant 0 or 1, and the low 7 bits are
                            // dispatched. Example: 0xC1 selects descendant 1 and dispatches 0x41.
                            currentFont = SelectDescendant((character >> 7) & 1, gs, encoding, fontList);
                            DispatchOpcode(rdev, tjs, currentFont, character & 0x7F, null);
                            break;
                        case 5:
                            // Two-byte scheme. The first byte is stored doubled and the flag is
                            // set. The second adds its high bit, selects, and dispatches its low 7
                            // bits. Example: 3 then 0x85 gives index 7 and character 5.
                            if (!gs.__n1942ca8c7eaf114259490b7d(StringTable2.ezih(936615985)))
                            {
                                gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616427), character << 1);
                                gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), true);
                            }
                            else
                            {
                                int index = gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616427));
                                index += (character >> 7) & 1;
                                currentFont = SelectDescendant(index, gs, encoding, fontList);
                                DispatchOpcode(rdev, tjs, currentFont, character & 0x7F, null);
                            }
                            break;
                        case 6:
                            Console.Error.WriteLine(StringTable2.ezih(936616377));
                            break;
                        // Like case 3, but an escape while the flag is set stores an offset of
                        // 256. Example: escape, escape, 5 selects descendant 261. SelectDescendant
                        // then resets the offset and the flag.
                        case 7:
                            if (currentFont == null)
                            {
                                currentFont = SelectDescendant(0, gs, encoding, fontList);
                            }
                            if (gs.__n1942ca8c7eaf114259490b7d(StringTable2.ezih(936615985)))
                            {
                                if (character == gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616367)))
                                {
                                    gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616427), 256);
                                    break;
                                }
                                character += gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616427));
                                currentFont = SelectDescendant(character, gs, encoding, fontList);
                            }
                            else if (character == gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616367)))
                            {
                                gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936615985), true);
                            }
                            else
                            {
                                DispatchOpcode(rdev, tjs, currentFont, character, null);
                            }
                            break;
                        case 8:
                            // The two switch characters default to 15 and 14 when absent. The
                            // first selects descendant 0 and the second selects descendant 1, and
                            // any other character is dispatched into the current descendant.
                            if (currentFont == null)
                            {
                                currentFont = SelectDescendant(0, gs, encoding, fontList);
                                if (gs.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616302)) == null)
                                {
                                    gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616302), 15);
                                }
                                if (gs.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616312)) == null)
                                {
                                    gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616312), 14);
                                }
                            }
                            if (character == gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616302)))
                            {
                                currentFont = SelectDescendant(0, gs, encoding, fontList);
                            }
                            else if (character == gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616312)))
                            {
                                currentFont = SelectDescendant(1, gs, encoding, fontList);
                            }
                            else
                            {
                                DispatchOpcode(rdev, tjs, currentFont, character, null);
                            }
                            break;
                        case 9:
                            {
                                // Reads the character map, the pending prefix bytes stored by
                                // StorePrefix, and the index of the last selected descendant.
                                CharMap cmap = (CharMap)((ElementNode2)gs.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936616201))).__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616198));
                                FontSource2 pending = gs.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616208));
                                FontSource2 descendantIndex = gs.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616228));
                                int code = character;
                                int byteCount = 1;
                                if (pending != null)
                                {
                                    CodeList prefix = (CodeList)pending;
                                    int first = prefix.__n2a5ea96a67587feb086709c5(0);
                                    // A single zero prefix is the marker left for a trailing
                                    // partial byte. In that case the byte itself is looked up as a
                                    // two-byte code.
                                    if (prefix.ghsa == 1 && first == 0)
                                    {
                                        code = character;
                                        byteCount = 2;
                                    }
                                    else
                                    {
                                        switch (prefix.ghsa)
                                        {
                                            case 1:
                                                // Combines prefix and character in the machine byte
                                                // order. On a little-endian machine, prefix 0x81 and
                                                // character 0x40 give 0x4081.
                                                code = BitConverter.ToUInt16(new byte[2]
                                                {
                                                    (byte)prefix.__n2a5ea96a67587feb086709c5(0),
                                                    (byte)character
                                                }, 0);
                                                byteCount = 2;
                                                break;
                                            case 2:
                                                code = (int)BitConverter.ToUInt32(new byte[4]
                                                {
                                                    0,
                                                    (byte)prefix.__n2a5ea96a67587feb086709c5(0),
                                                    (byte)prefix.__n2a5ea96a67587feb086709c5(1),
                                                    (byte)character
                                                }, 0);
                                                byteCount = 4;
                                                break;
                                            default:
                                                code = (int)BitConverter.ToUInt32(new byte[4]
                                                {
                                                    (byte)prefix.__n2a5ea96a67587feb086709c5(0),
                                                    (byte)prefix.__n2a5ea96a67587feb086709c5(1),
                                                    (byte)prefix.__n2a5ea96a67587feb086709c5(2),
                                                    (byte)character
                                                }, 0);
                                                byteCount = 4;
                                                break;
                                        }
                                    }
                                    CharMap.CodeKind result = cmap.cpdz(code, byteCount);
                                    // The new byte goes first and older bytes follow, so c[0] is
                                    // the newest byte and c[1] the one before it.
                                    int[] previous = prefix.__ncf804869088042813cfa4a44();
                                    int[] codes = new int[previous.Length + 1];
                                    Array.Copy(previous, 0, codes, 1, previous.Length);
                                    codes[0] = character;
                                    if (result == CharMap.CodeKind.Unmatched)
                                    {
                                        // An unmatched code can still grow while the prefix stays
                                        // shorter than cpdp allows. Otherwise the notdef glyph is
                                        // shown.
                                        if (prefix.ghsa + 1 < cmap.cpdp)
                                        {
                                            StorePrefix(codes, rdev, gs);
                                        }
                                        else
                                        {
                                            ShowNotDef(rdev, tjs, descendantIndex, gs, currentFont, encoding, fontList);
                                        }
                                    }
                                    else if (result == CharMap.CodeKind.Partial)
                                    {
                                        StorePrefix(codes, rdev, gs);
                                    }
                                    else
                                    {
                                        ShowMappedCode(rdev, tjs, cmap, code, byteCount, codes, descendantIndex, gs, currentFont, encoding, fontList);
                                    }
                                    break;
                                }
                                int[] single = new int[] { character };
                                CharMap.CodeKind singleResult = cmap.cpdz(code, 1);
                                if (singleResult == CharMap.CodeKind.Unmatched)
                                {
                                    if (cmap.cpdp == 1)
                                    {
                                        ShowNotDef(rdev, tjs, descendantIndex, gs, currentFont, encoding, fontList);
                                    }
                                    else
                                    {
                                        StorePrefix(single, rdev, gs);
                                    }
                                }
                                else if (singleResult == CharMap.CodeKind.Partial)
                                {
                                    // A partial match on the string's last character cannot be
                                    // completed, so a zero marker is stored and the same byte is
                                    // re-dispatched through the marker branch above.
                                    if (textIndex == pendingText.Length - 1)
                                    {
                                        single = new int[1];
                                        StorePrefix(single, rdev, gs);
                                        DispatchOpcode(rdev, tjs, gs, character, null);
                                    }
                                    else
                                    {
                                        StorePrefix(single, rdev, gs);
                                    }
                                }
                                else
                                {
                                    // byteCount is still 1 here because no prefix was pending.
                                    ShowMappedCode(rdev, tjs, cmap, code, byteCount, single, descendantIndex, gs, currentFont, encoding, fontList);
                                }
                                break;
                            }
                        default:
                            Console.Error.WriteLine(StringTable2.ezih(936616651) + gs.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616335)) + StringTable2.ezih(936616674));
                            break;
                    }
                    break;
                }
            case 1:
            case 42:
                {
                    // Simple fonts draw from themselves. The glyph entry is looked up by key.
                    currentFont = gs;
                    FontSource2 entry = gs.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425)).__ned96528c0256a2dc46b7d0d1(key);
                    if (entry is Glyph fontUsage)
                    {
                        // A ready Glyph is used directly, and parent selections of the listed map
                        // types are cleared.
                        currentGlyph = fontUsage;
                        UnlinkChain(gs);
                        break;
                    }
                    if (entry is CodeList)
                    {
                        // For a CodeList entry, the font, key and a context value are pushed, and
                        // the entry is queued on the EventSink behind a NodeWrapper. currentGlyph
                        // remains the placeholder from GetOrCreateGlyph.
                        rdev.__n3571f72049776f893f95dcc1(rdev.__n03daf225f4984ea4697ab51d().__n0bbf5b7f00bb1be96ef9f865());
                        rdev.__n3571f72049776f893f95dcc1(gs);
                        rdev.__n3571f72049776f893f95dcc1(key);
                        ((EventSink)rdev.__nd873d2c00185c8963bf715b1()).__n3571f72049776f893f95dcc1(new NodeWrapper(gs));
                        ((EventSink)rdev.__nd873d2c00185c8963bf715b1()).__n3571f72049776f893f95dcc1(entry);
                        break;
                    }
                    if (entry is FontResource)
                    {
                        ElementNode2 privateData = (ElementNode2)gs.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789060));
                        FontLoader loader = new FontLoader(rdev.__n03daf225f4984ea4697ab51d().__n0bbf5b7f00bb1be96ef9f865(), rdev.__n001d7226bf6c726a4207309e(), privateData, rdev);
                        // If interpretation throws IOException, a message is written and
                        // currentGlyph keeps the placeholder glyph.
                        try
                        {
                            currentGlyph = loader.Interpret((FontResource)entry, key.__nb2ad29ba93a5c32eaf47706f());
                        }
                        catch (IOException)
                        {
                            Console.Error.WriteLine(StringTable2.ezih(936616690) + key + StringTable2.ezih(936634921));
                        }
                        UnlinkChain(gs);
                        break;
                    }
                    Console.Error.WriteLine(StringTable2.ezih(936616617) + entry);
                    break;
                }
            case 3:
                {
                    currentFont = gs;
                    // If the first procedure exists, it is used with the key. Otherwise the second
                    // is used with the raw character code. Either way the procedure is queued
                    // between BeginGroup and EndGroup.
                    CodeList procedure = (CodeList)gs.__nacc4836c4a9b4738094122df(StringTable2.ezih(936616637));
                    if (procedure != null)
                    {
                        rdev.__n3571f72049776f893f95dcc1(gs);
                        rdev.__n3571f72049776f893f95dcc1(key);
                    }
                    else
                    {
                        procedure = (CodeList)gs.__nacc4836c4a9b4738094122df(StringTable2.ezih(936616524));
                        rdev.__n3571f72049776f893f95dcc1(gs);
                        rdev.__n3571f72049776f893f95dcc1(character);
                    }
                    ((EventSink)rdev.__nd873d2c00185c8963bf715b1()).__n3571f72049776f893f95dcc1(new NodeWrapper(gs));
                    ((EventSink)rdev.__nd873d2c00185c8963bf715b1()).__n3571f72049776f893f95dcc1(new BeginGroup());
                    ((EventSink)rdev.__nd873d2c00185c8963bf715b1()).__n3571f72049776f893f95dcc1(procedure);
                    ((EventSink)rdev.__nd873d2c00185c8963bf715b1()).__n3571f72049776f893f95dcc1(new EndGroup());
                    break;
                }
            case 2:
            default:
                // Kind 2 and any unlisted kind end in BadSequence.
                rdev.__nd873d2c00185c8963bf715b1().__n1f58c68a9b01a6608647b039();
                FontSource2.crsz(rdev, new BadSequence());
                break;
        }
    }

    /// <summary>
    /// Replaces any previously pending prefix. It is not appended to.
    /// </summary>
    private void StorePrefix(int[] character, RenderContext2 rdev, ElementNode2 gs)
    {
        CodeList value = new CodeList(character, rdev.__n001d7226bf6c726a4207309e());
        gs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616208), value);
    }

    /// <summary>
    /// Switches to descendant 0 unless the recorded index is already 0, then dispatches the fixed
    /// notdef identifier with code -1 and clears the pending prefix.
    /// </summary>
    private void ShowNotDef(RenderContext2 rdev, Canvas2 tjs, FontSource2 codeObj, ElementNode2 fs, ElementNode2 font, CodeList codeToGlyph, CodeList nameToObject)
    {
        if (codeObj == null || ((IntValue)codeObj).__nb2ad29ba93a5c32eaf47706f() != 0)
        {
            font = SelectDescendantFont(fs, 0, codeToGlyph, nameToObject, tjs);
        }
        DispatchOpcode(rdev, tjs, font, -1, new Identifier2(StringTable2.ezih(936697714)));
        fs.__n52de986a549fe12954e02218(new Identifier2(StringTable2.ezih(936616208)));
    }

    private void ShowMappedCode(RenderContext2 rdev, Canvas2 tjs, CharMap cmap, int pos, int byteCount, int[] c, FontSource2 codeObj, ElementNode2 fs, ElementNode2 font, CodeList codeToGlyph, CodeList nameToObject)
    {
        // The first element is the descendant index (-1 when unmapped). The second is either a
        // glyph name string or an int code.
        object[] mapping = cmap.cpdy(pos, byteCount);
        int fontIndex = (int)mapping[0];
        if (fontIndex == -1)
        {
            // For two unmapped bytes, each byte is tried alone, older byte first. The older byte's
            // glyph is drawn immediately, and the newer one is left in currentGlyph for the caller
            // to draw. With any other count, the bytes are kept as a pending prefix.
            if (c.Length == 2)
            {
                if (cmap.cpdz(c[1], byteCount) == CharMap.CodeKind.Complete)
                {
                    ShowMappedCode(rdev, tjs, cmap, c[1], byteCount, new int[1] { c[1] }, codeObj, fs, font, codeToGlyph, nameToObject);
                    DrawGlyphPath(rdev);
                }
                else
                {
                    ShowNotDef(rdev, tjs, codeObj, fs, font, codeToGlyph, nameToObject);
                }
                if (cmap.cpdz(c[0], byteCount) == CharMap.CodeKind.Complete)
                {
                    ShowMappedCode(rdev, tjs, cmap, c[0], byteCount, new int[1] { c[0] }, codeObj, fs, font, codeToGlyph, nameToObject);
                }
                else
                {
                    ShowNotDef(rdev, tjs, codeObj, fs, font, codeToGlyph, nameToObject);
                }
            }
            else
            {
                StorePrefix(c, rdev, fs);
            }
            return;
        }
        // A switch is skipped when the recorded descendant already matches, which avoids
        // re-applying its matrix.
        if (codeObj == null || ((IntValue)codeObj).__nb2ad29ba93a5c32eaf47706f() != fontIndex)
        {
            font = SelectDescendantFont(fs, fontIndex, codeToGlyph, nameToObject, tjs);
        }
        Identifier2 key = null;
        int character = -1;
        if (mapping[1] is string)
        {
            key = new Identifier2((string)mapping[1]);
        }
        else
        {
            character = (int)mapping[1];
        }
        DispatchOpcode(rdev, tjs, font, character, key);
        // The code is consumed, so the pending prefix is removed.
        fs.__n52de986a549fe12954e02218(new Identifier2(StringTable2.ezih(936616208)));
    }

    private ElementNode2 SelectDescendantFont(ElementNode2 fs, int code, CodeList codeToGlyph, CodeList nameToObject, Canvas2 tjs)
    {
        ElementNode2 descendant = SelectDescendant(code, fs, codeToGlyph, nameToObject);
        ApplyFontMatrix(descendant, tjs);
        // Records the chosen index as an IntValue so ShowNotDef and ShowMappedCode can detect that
        // no switch is needed.
        fs.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616228), new IntValue(code));
        return descendant;
    }

    private void ApplyFontMatrix(ElementNode2 font, Canvas2 tjs)
    {
        float[] fontMatrix = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789382)).__nd9affa0e9898701749e0a7db();
        // Only the 2×2 part of the descendant's font matrix is applied. The translation is forced
        // to zero.
        Matrix tlm = new Matrix(fontMatrix[0], fontMatrix[1], fontMatrix[2], fontMatrix[3], 0f, 0f);
        tjs.__n2b2a3a60b3c16209c324437e(tlm);
    }
}
