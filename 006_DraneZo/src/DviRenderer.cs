/*
 * Renders DVI operations, one method per command, onto targets[0]. Positions and spacing registers
 * stay in DVI units in state and become output units through scale, which BeginDocument sets.
 * Characters on one baseline collect in pendingText and glyphs. Horizontal jumps between them are
 * absorbed into the last glyph, and the whole buffer goes out as a single AddTextRun when a
 * vertical move, rule, special, font switch or stack operation happens. Fonts come from
 * DefineFont, and the parsed data is cached per stream.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

internal sealed class DviRenderer
{
    /// <summary>
    /// Text for the next EmitSpecial. SetSpecialText sets it, and it stays in place afterwards.
    /// </summary>
    private string specialText;
    /// <summary>
    /// Only element 0 is used. The constructor replaces this one-slot array with the caller's
    /// array.
    /// </summary>
    GraphicElement3[] targets = new GraphicElement3[1];
    /// <summary>
    /// DefineFont fills this map and fontDefinitions together. An entry here is null when the
    /// definition had no font stream.
    /// </summary>
    readonly Dictionary<int, StyledFont> fonts = new Dictionary<int, StyledFont>();
    readonly Dictionary<int, FieldInfo2> fontDefinitions = new Dictionary<int, FieldInfo2>();
    /// <summary>
    /// Keyed by stream instance, so definitions that share a stream parse it only once.
    /// </summary>
    readonly Dictionary<Stream, FontData2> fontDataCache = new Dictionary<Stream, FontData2>();
    /// <summary>
    /// This buffer and glyphs grow together in AppendChar and are emptied together in ResetText.
    /// When it is nonempty, glyphs has a last entry.
    /// </summary>
    readonly StringBuilder pendingText = new StringBuilder();
    /// <summary>
    /// Scaled position of the first buffered character, used as the origin of the run.
    /// </summary>
    private PointF textOrigin;
    private List<GlyphRun> glyphs;
    private int fontNumber;
    private int numerator;
    private int denominator;
    private int magnification;
    /// <summary>
    /// Output units per DVI unit. It is zero until BeginDocument, so any earlier coordinate maps to
    /// 0.
    /// </summary>
    private double scale;
    PositionState state = new PositionState();
    readonly Stack<PositionState> savedStates = new Stack<PositionState>();

    internal DviRenderer(GraphicElement3[] targets)
    {
        this.targets = targets;
        glyphs = new List<GlyphRun>();
    }

    private GraphicElement3 GetTarget()
    {
        return targets[0];
    }

    internal void SetSpecialText(string text)
    {
        specialText = text;
    }

    internal int GetH()
    {
        return state.eytl();
    }

    internal void SetH(int h)
    {
        if (pendingText.Length == 0)
        {
            state.eytm(h);
            return;
        }
        // With text buffered, the jump is added to the last glyph's eazf instead of flushing, so
        // the run continues. The old h has to be read before the final eytm call replaces it.
        GlyphRun last = LastGlyph();
        last.eazg(last.eazf() +
               (float)((h - state.eytl()) * scale));
        // A total at or below zero moves into eazi, and eazf becomes 1e-05. For example, eazf 3.0
        // plus a move of -400 at scale 0.01 gives -1.0, so eazi gets -1.0.
        if (LastGlyph().eazf() <= 0.0f)
        {
            LastGlyph().eazi(LastGlyph().eazf());
            LastGlyph().eazg(1e-05f);
        }

        state.eytm(h);
    }

    internal int GetV()
    {
        return state.eytn();
    }

    internal void SetV(int v)
    {
        // A run has one origin, so any vertical change ends it.
        FlushPendingText();
        state.eyto(v);
    }

    internal int GetFontNumber()
    {
        return fontNumber;
    }

    internal void SetFontNumber(int number)
    {
        fontNumber = number;
    }

    internal void PutChar(int code)
    {
        AppendChar(code);
        AdvanceGlyph(code);
    }

    internal void PutRule(int height, int width)
    {
        FillRule(height, width);
        // Moves right even when FillRule drew nothing because the size was not positive.
        MoveRight(width);
    }

    internal void AppendChar(int code)
    {
        if (pendingText.Length == 0)
        {
            // The origin is taken before the character's advance moves h.
            textOrigin = new PointF((float)(state.eytl() * scale),
                (float)(state.eytn() * scale));
        }

        // The definition is looked up under fontNumber - 1. A missing key throws
        // KeyNotFoundException.
        pendingText.Append(fontDefinitions[fontNumber - 1].bhbm().MapChar((char)code));
        glyphs.Add(new GlyphRun());
    }

    internal void FillRule(int height, int width)
    {
        // Flushing first keeps buffered text drawn before the rule.
        FlushPendingText();
        if (height <= 0 || width <= 0)
        {
            return;
        }

        GraphicsPath path = new GraphicsPath();
        // v is the baseline and the rule rises from it. For example, h 10, v 100, height 20 and
        // width 50 at scale 1 give a rectangle at (10, 80) sized 50 by 20.
        RectangleF rectangle = new RectangleF(
            (float)(state.eytl() * scale),
            (float)((state.eytn() - height) * scale), (float)(width * scale),
            (float)(height * scale));
        path.AddRectangle(rectangle);
        GetTarget().DrawPath(path);
    }

    internal void NoOperation()
    {
    }

    internal void SetClipRectangle(int x, int y, int width, int height)
    {
        // Targets other than PageRenderer2 ignore the request.
        if (GetTarget() is PageRenderer2)
        {
            ((PageRenderer2)GetTarget()).AddFilledRect((float)(x * scale),
                (float)(y * scale), (float)(width * scale),
                (float)(height * scale));
        }
    }

    internal void BeginPage(int c0, int c1, int c2, int c3, int c4,
        int c5, int c6, int c7, int c8, int c9, int x, int y)
    {
        // Each page starts with an empty save stack.
        savedStates.Clear();
        GetTarget().MoveTo(
            (float)(x * scale), (float)(y * scale));
    }

    internal void EmitSpecial()
    {
        FlushPendingText();
        // Sends the text from the last SetSpecialText call, or null if there was none.
        GetTarget().UpdateLabel(specialText);
    }

    internal void SaveState()
    {
        FlushPendingText();
        // Pushes the result of state.eytx(), not state itself.
        savedStates.Push(state.eytx());
    }

    internal void RestoreState()
    {
        FlushPendingText();
        // Pop throws InvalidOperationException when nothing was saved.
        state = savedStates.Pop();
    }

    internal void MoveRight(int delta)
    {
        // Changes h directly, with no flush and no glyph adjustment, unlike SetH.
        state.eytm(state.eytl() + delta);
    }

    internal void MoveByWSpace()
    {
        MoveRight(state.eytp());
    }

    internal void SetWSpaceAndMove(int space)
    {
        // Each Set…AndMove method stores the new spacing and then moves by it. The matching MoveBy
        // method reuses the stored value.
        state.eytq(space);
        MoveByWSpace();
    }

    internal void MoveByXSpace()
    {
        MoveRight(state.eytr());
    }

    internal void SetXSpaceAndMove(int space)
    {
        state.eyts(space);
        MoveByXSpace();
    }

    internal void MoveDown(int delta)
    {
        // Flushes for the same reason as SetV.
        FlushPendingText();
        state.eyto(state.eytn() + delta);
    }

    internal void MoveByYSpace()
    {
        MoveDown(state.eytt());
    }

    internal void SetYSpaceAndMove(int space)
    {
        state.eytu(space);
        MoveByYSpace();
    }

    internal void MoveByDownSpace()
    {
        MoveDown(state.eytv());
    }

    internal void SetDownSpaceAndMove(int space)
    {
        state.eytw(space);
        MoveByDownSpace();
    }

    internal void SelectFont(int number)
    {
        // A run is emitted in one font, so pending text goes out first. fonts[number] may be null,
        // and an unknown number throws KeyNotFoundException.
        FlushPendingText();
        GetTarget().SetSlot(fonts[number]);
    }

    internal void IgnoreBytes(byte[] data)
    {
    }

    internal void DefineFont(int number, int checksum, FieldInfo2 definition)
    {
        FlushPendingText();
        // The first definition of a number wins, and later ones are ignored.
        if (fonts.ContainsKey(number))
        {
            return;
        }

        float size = (float)(definition.bhbo() * scale);
        // With no stream the font slot is null, but the definition is still kept for character
        // mapping and widths.
        if (definition.bhbm().GetStream() == null)
        {
            fonts[number] = null;
            fontDefinitions[number] = definition;
            return;
        }

        if (fontDataCache.TryGetValue(definition.bhbm().GetStream(), out FontData2 fontData))
        {
            fonts[number] = new StyledFont(size, FontStyle.Regular, fontData);
            fontDefinitions[number] = definition;
            return;
        }

        // Rewinds the stream so the whole font is copied, whatever position an earlier read left.
        definition.bhbm().GetStream().Position = 0L;
        StreamSource source = new ByteArraySource(
            StreamCopier.bepz(definition.bhbm().GetStream()));
        fontData = new FontParser().aqpy(source, definition.bhbr());
        fontDataCache.Add(definition.bhbm().GetStream(), fontData);
        fonts[number] = new StyledFont(size, FontStyle.Regular, fontData);
        fontDefinitions[number] = definition;
    }

    internal void BeginDocument(byte format, int num, int den, int mag, int commentLength, string comment)
    {
        numerator = num;
        denominator = den;
        magnification = mag;
        // For example, num = den = mag = 1000 gives 1000*1000/1000/1000 = 1.0, then times 72/72.27
        // is about 0.99626.
        scale = (double)numerator * (double)magnification /
                denominator / 1000.0;
        scale = 72.0 * scale / 72.27;
        GetTarget().__n7004888a0b82becbe74731e0();
    }

    internal void EndDocument(int lastPage, int num, int den, int mag, int maxHeight, int maxWidth,
        short maxStackDepth, short pageCount)
    {
        GetTarget().__nfea8e18d0146ec296a91d26f();
    }

    internal void IgnoreByteOperand(int opcode, byte operand)
    {
    }

    private void ResetText()
    {
        pendingText.Length = 0;
        glyphs = new List<GlyphRun>();
    }

    internal void FlushPendingText()
    {
        if (pendingText.Length == 0)
        {
            return;
        }

        // Runs from the back and reads each glyph's eazh before its own eazi changes. Afterwards
        // the first glyph's eazi is 0 and each later glyph's eazi holds the eazh of the glyph
        // before it. For A, B, C that means C gets B's value, B gets A's value, and A gets 0.
        for (int index = glyphs.Count - 2; index >= 0; index--)
        {
            glyphs[index + 1].eazi(
                glyphs[index].eazh());
            glyphs[index].eazi(0.0f);
        }

        // ResetText makes a new list rather than clearing this one, so the list handed over here
        // is left as it was.
        GetTarget().AddTextRun(pendingText.ToString(),
            textOrigin.X, textOrigin.Y, glyphs);
        ResetText();
    }

    private void AdvanceGlyph(int code)
    {
        FontFile font = fontDefinitions[fontNumber - 1].bhbm();
        CharInfo2 info = font.FindGlyph((ushort)code);
        // Advance in DVI units. It is scaled for the glyph but moves h unscaled.
        int advance = font.GetLeftClassIndex(info.bynz());
        LastGlyph().eaze((float)(advance * scale));
        // eazf starts at the glyph's own eazd value, and later SetH calls add gaps to it.
        LastGlyph().eazg(LastGlyph().eazd());
        MoveRight(advance);
        LastGlyph().eazm((float)(font.GetRightClassIndex(info.byob()) * scale));
        LastGlyph().eazo((float)(font.GetMixClassIndex(info.byod()) * scale));
    }

    private GlyphRun LastGlyph()
    {
        // Throws ArgumentOutOfRangeException when the list is empty.
        return glyphs[glyphs.Count - 1];
    }
}
