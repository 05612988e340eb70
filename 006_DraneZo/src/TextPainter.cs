/*
 * Turns TextBlock2 operations into text output on an EntryWriter: it picks a font mode and, when
 * needed, a substitute font, splits small-caps runs, and writes position, colors, render mode and
 * encoded glyphs. ShowText is the entry point and calls WriteSegment once per run; WriteSegment
 * calls BeginText, which opens a text block only once until EndText closes it. Between calls the
 * painter remembers the last text matrix, its offsets and the token to emit after the next string,
 * so SetTextMatrix can write a relative move instead of a full matrix. An open block stays open
 * until EndText is called.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

internal sealed class TextPainter
{
    private readonly GenerationContext context;
    private readonly EntryWriter writer;
    /// <summary>
    /// True between BeginText and EndText, so repeated BeginText calls open no second block.
    /// </summary>
    private bool textStarted;
    private float lastX;
    private float lastY;
    /// <summary>
    /// The last matrix written or moved to; SetTextMatrix compares against it to choose between a
    /// full matrix and a relative move.
    /// </summary>
    private TransformMatrix4 lastMatrix;
    /// <summary>
    /// Token written after the next string; SetTextMatrix may swap it, and every text write resets
    /// it to a default.
    /// </summary>
    private string nextOperator;
    internal TextPainter(GenerationContext document, EntryWriter page)
    {
        context = document;
        writer = page;
    }
    internal void ShowText(TextBlock2 oper)
    {
        bool isOpenTypeFont;
        // Tabs become spaces before any encoding check, so the font test and all segments see the
        // expanded text.
        string text = ExpandTabs(oper.GetText());
        ByteOrder2 curFont;
        // A per-font mode from the settings, keyed by font name, otherwise the default mode.
        if (context.GetSettings().GetFontModes().ContainsKey(oper.GetFont().GetFontName()))
        {
            curFont = context.GetSettings().GetFontModes()[oper.GetFont().GetFontName()];
        }
        else
        {
            curFont = context.GetSettings().GetDefaultFontMode();
        }
        isOpenTypeFont = true;
        // With flag 1 the unicode path is used only for non-ASCII text, and ExceptSubset is added
        // when neither flag 4 nor flag 2 is set; without flag 1 the unicode path is always used.
        if (CollectionHelpers.HasFlag((int)curFont, 1))
        {
            isOpenTypeFont = !UtilityHelpers.IsAscii(text);
            if (isOpenTypeFont && (!CollectionHelpers.HasFlag((int)curFont, 4)) && !CollectionHelpers.HasFlag((int)curFont, 2))
                curFont |= ByteOrder2.ExceptSubset;
        }
        CaseRunTokenizer enumerator;
        TextFont fontDataDispenser = oper.GetFont();
        // If any character is missing from the font's char map, a font from SelectFont is used for
        // output, while sizes, widths and caps still come from the original font.
        if (!CanEncodeText(fontDataDispenser, text))
        { fontDataDispenser = SelectFont(fontDataDispenser, text); }
        FontBase2 curPdfFont = context.GetCodeGen().GetOrCreateFont(fontDataDispenser, isOpenTypeFont, curFont);
        // Other caps modes split the text into case runs; lowercase runs are uppercased and drawn
        // at the small-caps scale.
        if (oper.GetFont().GetCaps() == CapsMode.Normal)
        {
            WriteSegment(text, curPdfFont, oper.GetLocation(), 1, isOpenTypeFont, oper);
        }
        else
        {
            enumerator = new CaseRunTokenizer(text);
            System.Drawing.PointF pt = oper.GetLocation();
            while (enumerator.MoveNext())
            {
                if (!enumerator.Current.IsLowerCase())
                {
                    WriteSegment(enumerator.Current.GetText(), curPdfFont, pt, 1, isOpenTypeFont, oper);
                }
                else
                {
                    WriteSegment(enumerator.Current.GetText().ToUpperInvariant(), curPdfFont, pt, oper.GetFont().GetSmallCapsScale(), isOpenTypeFont, oper);
                }
                // The pen advances by the width of the run as given, measured with the original
                // font: runs "A" and "bc" draw "BC" at the start X plus the width of "A".
                pt.X += oper.GetFont().GetTextWidth(enumerator.Current.GetText());
            }
        }
    }
    private void WriteSegment(string mText, FontBase2 curPdfFont, PointF segmentStart, float sizeMult, bool addNewUnicode, TextBlock2 oper)
    {
        // Font, miter limit and matrix are written before render mode and colors, for every
        // segment.
        BeginText();
        context.GetSession().SetFont(curPdfFont, oper.GetFont().GetSize(), writer);
        context.GetSession().SetMiterLimit(oper.GetTolerance(), writer);
        SetTextMatrix(curPdfFont, segmentStart, sizeMult);
        // Render mode 0 with the fill color when the outline is transparent and there is no
        // synthetic bold; otherwise 2 when a fill color exists, else 1, followed by the stroke
        // setup below.
        if (oper.GetOutline() == ColorValue9.Transparent && !curPdfFont.NeedsSyntheticBold())
        {
            SetRenderMode(0);
            context.GetSession().SetColor(oper.GetTransform(), false, writer);
        }
        else
        {
            if (oper.GetTransform() != ColorValue9.Transparent)
            {
                SetRenderMode(2);
                context.GetSession().SetColor(oper.GetTransform(), false, writer);
            }
            else
            {
                SetRenderMode(1);
            }
            if (curPdfFont.NeedsSyntheticBold() && oper.GetOutline().IsEmpty())
            {
                // Synthetic bold without an outline writes a decoded token with size / 30, e.g.
                // size 12 gives 0.4, and strokes in the fill color or, if that is transparent, the
                // outline color.
                float mOpsSize = oper.GetFont().GetSize() / 30;
                writer.WriteStringLine(StringDecoder2.GetString(1580245748), PdfWriter2.FloatToString(mOpsSize));
                ColorValue9 curColor = oper.GetTransform() != ColorValue9.Transparent ? oper.GetTransform() : oper.GetOutline();
                context.GetSession().SetColor(curColor, true, writer);
            }
            else if (!oper.GetOutline().IsEmpty() && curPdfFont.NeedsSyntheticBold())
            {
                // With an outline, the written width comes from GetLeading and the stroke color
                // from the outline.
                writer.WriteStringLine(StringDecoder2.GetString(1580245748), PdfWriter2.FloatToString(oper.GetLeading()));
                context.GetSession().SetColor(oper.GetOutline(), true, writer);
            }
            else if (!oper.GetOutline().IsEmpty())
            {
                writer.WriteStringLine(StringDecoder2.GetString(1580245748), PdfWriter2.FloatToString(oper.GetLeading()));
                context.GetSession().SetColor(oper.GetOutline(), true, writer);
            }
        }
        // addNewUnicode carries isOpenTypeFont; that path casts the font to SubsetFontObject, the
        // other path to FilteredTextWriter.
        if (addNewUnicode)
        {
            bool textIsNewlyAdded;
            // With glyph positioning, per-character offsets are built from the unexpanded text and
            // then expanded for tabs, so they line up with the tab-expanded mText.
            if (context.GetSettings().UseGlyphPositioning())
                textIsNewlyAdded = WriteEncodedText(mText, ExpandTabOffsets(oper.GetText(), GetCharOffsets(oper, curPdfFont.NeedsSyntheticBold()), oper, curPdfFont.NeedsSyntheticBold()), (SubsetFontObject)(object)curPdfFont);
            else
                textIsNewlyAdded = WriteEncodedText(mText, (SubsetFontObject)(object)curPdfFont);
            bool renderMode = !(oper.GetTolerance() == 0);
            // When no new text was added and tolerance is 0, lastX moves on by the block width.
            if (!textIsNewlyAdded && !renderMode)
            {
                lastX += oper.GetSize().Width;
                return;
            }
        }
        else
        {
            WritePlainText(mText, (FilteredTextWriter)(object)curPdfFont);
        }
    }
    private static int[] GetCharOffsets(TextBlock2 oper, bool fontIsOpenType)
    {
        // Returns null when there is no resource and the flag is false, and ExpandTabOffsets then
        // passes that null through.
        if (oper.GetResource() == null && !fontIsOpenType)
            return null;
        ChannelData.ChannelIndex pdfChars = oper.GetResource() == null ? null : new ChannelData.ChannelIndex(oper.GetResource(), oper.GetText().Length, null);
        int pdfCharsLenth = oper.GetResource() == null ? 0 : pdfChars.GetCount();
        var convertedDifference = new int[Math.Max(pdfCharsLenth, oper.GetText().Length)];
        for (int i = 0; i < pdfCharsLenth; i++)
        {
            float currentValue = pdfChars.GetFirstValue(i);
            // A value of -1 means none: with the flag set it is replaced by the character's width,
            // otherwise it is stored as int.MinValue.
            currentValue = currentValue.Equals(-1f) & fontIsOpenType ? oper.GetFont().GetCharWidth(oper.GetText()[i]) : currentValue;
            // Widths become font units: value 6, 1000 units per em and size 12 give 6 * 1000 / 12
            // = 500, or 510 with the flag set because of the 1.02 factor.
            convertedDifference[i] = currentValue.Equals(-1f) ? int.MinValue : (int)((fontIsOpenType ? 1.02f : 1f) * currentValue * oper.GetFont().GetFont().GetUnitsPerEm() / oper.GetFont().GetSize());
        }
        if (!fontIsOpenType)
            return convertedDifference;
        // With the flag set, positions past the resource's count are filled from character widths.
        for (int i = pdfCharsLenth; i < oper.GetText().Length; i++)
        {
            convertedDifference[i] = (int)(1.02f * oper.GetFont().GetCharWidth(oper.GetText()[i]) * oper.GetFont().GetFont().GetUnitsPerEm() / oper.GetFont().GetSize());
        }
        return convertedDifference;
    }
    private int[] ExpandTabOffsets(string original, int[] offsets, TextBlock2 oper, bool fontIsOpenType)
    {
        if (offsets == null || original.IndexOf('\t') == -1)
            return offsets;
        int tabSize = context.GetSettings().GetTabSize();
        int spaceOffset = (int)((fontIsOpenType ? 1.02f : 1f) * oper.GetFont().GetCharWidth(' ') * oper.GetFont().GetFont().GetUnitsPerEm() / oper.GetFont().GetSize());
        int tabCount = 0;
        foreach (char ch in original)
            if (ch == '\t')
                tabCount++;
        // Each tab takes tabSize slots instead of one: "a\tb" with tabSize 4 turns 3 offsets into
        // 6, the a offset, four space offsets, then the b offset, matching ExpandTabs.
        var result = new int[offsets.Length + tabCount * (tabSize - 1)];
        int j = 0;
        for (int i = 0; i < offsets.Length; i++)
        {
            if (i < original.Length && original[i] == '\t')
            {
                for (int k = 0; k < tabSize; k++)
                    result[j++] = spaceOffset;
            }
            else
            {
                result[j++] = offsets[i];
            }
        }
        return result;
    }
    internal void BeginText()
    {
        if (textStarted)
            return;
        writer.WriteStringLine(StringDecoder2.GetString(1580250140));
        textStarted = true;
        // A new block starts with the default trailing token for the current glyph-positioning
        // setting and a fresh lastMatrix.
        nextOperator = context.GetSettings().UseGlyphPositioning() ? StringDecoder2.GetString(1580250135) : StringDecoder2.GetString(1581178911);
        lastMatrix = new TransformMatrix4();
    }
    internal void EndText()
    {
        if (!textStarted)
            return;
        writer.WriteStringLine(StringDecoder2.GetString(1580271668));
        textStarted = false;
    }
    private void SetTextMatrix(FontBase2 curPdfFont, PointF segmentStart, float sizeMult)
    {
        TransformMatrix4 curMatrix = CreateTextMatrix(curPdfFont, segmentStart);
        curMatrix.Scale(sizeMult, sizeMult, MatrixOrder.Prepend);
        // A full matrix is written unless both the new and the last matrix are exactly (1, 0, 0,
        // -1); only then is a relative move tried.
        if (!IsFlipped(curMatrix) || !IsFlipped(lastMatrix))
        {
            WriteMatrix(curMatrix);
            StorePosition(curMatrix);
            lastMatrix = curMatrix;
            return;
        }
        // Nothing is written when the new origin equals lastX and lastY, which WriteSegment may
        // have advanced.
        if (curMatrix.GetOffsetX() == lastX && curMatrix.GetOffsetY() == lastY)
        {
            return;
        }
        // Last origin (10, 20), new (10, 34) and leading 14 give dx 0 and dy 14, equal to the
        // leading, so only the trailing token changes.
        float displacementX = curMatrix.GetOffsetX() - lastMatrix.GetOffsetX();
        float displacementY = curMatrix.GetOffsetY() - lastMatrix.GetOffsetY();
        if (displacementX == 0)
        {
            // A vertical-only move passes dy to SetLineWidth when it differs from the state's
            // leading, then swaps the trailing token.
            if (displacementY != context.GetSession().GetState().GetLeading())
            {
                context.GetSession().SetLineWidth(displacementY, writer);
            }
            nextOperator = StringDecoder2.GetString(1580704890);
        }
        else if (displacementY == context.GetSession().GetState().GetLeading())
        {
            // Same leading: one token with dx and the negated dy, matching the -1 vertical scale.
            writer.WriteStringLine(StringDecoder2.GetString(1580250158), PdfWriter2.FloatToString(displacementX), PdfWriter2.FloatToString(-displacementY));
        }
        else
        {
            // Different leading: another token, and dy is stored as the new leading for later
            // comparisons.
            writer.WriteStringLine(StringDecoder2.GetString(1580250169), PdfWriter2.FloatToString(displacementX), PdfWriter2.FloatToString(-displacementY));
            context.GetSession().GetState().SetLeading(displacementY);
        }
        StorePosition(curMatrix);
        lastMatrix = curMatrix;
    }
    private void WriteMatrix(TransformMatrix4 curMatrix)
    {
        writer.WriteTransformed(curMatrix, StringDecoder2.GetString(1580250312));
    }
    private static bool IsFlipped(TransformMatrix4 mat)
    {
        // Any scale, rotation or shear, including a small-caps scale, makes this false and forces
        // a full matrix.
        return mat.GetM11() == 1 && mat.GetM12() == 0 && mat.GetM21() == 0 && mat.GetM22() == -1;
    }
    private static TransformMatrix4 CreateTextMatrix(FontBase2 curPdfFont, PointF segmentStart)
    {
        float fontHorizLineScaling = 1;
        float shear = 0;
        float skewAngle = 0;
        FontBase2 mPdfFont = curPdfFont;
        // The matrix is built as 1, 0, skew, -1 with the segment start as offset; the skew is
        // non-zero only for synthetic italic.
        if (mPdfFont.NeedsSyntheticItalic())
        {
            skewAngle = 0.34906584f;
        }
        var tdm = new TransformMatrix4(fontHorizLineScaling, shear, skewAngle, -1, segmentStart.X, segmentStart.Y);
        return tdm;
    }
    private void StorePosition(TransformMatrix4 tdm)
    {
        lastX = tdm.GetOffsetX();
        lastY = tdm.GetOffsetY();
    }
    private void SetRenderMode(int textStyle)
    {
        // The style value goes to the session's SetLineJoin together with the writer.
        context.GetSession().SetLineJoin(textStyle, writer);
    }
    private bool WriteEncodedText(string text, SubsetFontObject pdfFont)
    {
        writer.WriteString(StringDecoder2.GetString(1580704169));
        // For fonts whose name contains one decoded marker, four character replacements run before
        // encoding.
        if (pdfFont.GetFontName().IndexOf(StringDecoder2.GetString(1580250307)) != -1)
        {
            text = text.Replace(StringDecoder2.GetString(1580484433), StringDecoder2.GetString(1580484456));
            text = text.Replace(StringDecoder2.GetString(1580484477), StringDecoder2.GetString(1580484468));
            text = text.Replace(StringDecoder2.GetString(1580484361), StringDecoder2.GetString(1580484352));
            text = text.Replace(StringDecoder2.GetString(1580484373), StringDecoder2.GetString(1580484396));
        }
        // Returns whether writing the codes changed the font; WriteSegment uses it to decide
        // whether to advance lastX.
        var fontWasUpdated = pdfFont.WriteCharCodes(text, writer.GetWriter());
        writer.WriteStringLine(StringDecoder2.GetString(1580704161));
        writer.WriteStringLine(nextOperator);
        // Resetting after each write means a swap made by SetTextMatrix lasts for one string only.
        nextOperator = StringDecoder2.GetString(1581178911);
        return fontWasUpdated;
    }
    private bool WriteEncodedText(string text, int[] differences, SubsetFontObject pdfFont)
    {
        writer.WriteString(StringDecoder2.GetString(1580709942));
        if (pdfFont.GetFontName().IndexOf(StringDecoder2.GetString(1580250307)) != -1)
        {
            text = text.Replace(StringDecoder2.GetString(1580484433), StringDecoder2.GetString(1580484456));
            text = text.Replace(StringDecoder2.GetString(1580484477), StringDecoder2.GetString(1580484468));
            text = text.Replace(StringDecoder2.GetString(1580484361), StringDecoder2.GetString(1580484352));
            text = text.Replace(StringDecoder2.GetString(1580484373), StringDecoder2.GetString(1580484396));
        }
        var fontWasUpdated = pdfFont.WriteCharMapping(text, differences, writer);
        writer.WriteStringLine(StringDecoder2.GetString(1580709332));
        writer.WriteStringLine(nextOperator);
        // The positioned overload resets to the default used under glyph positioning.
        nextOperator = StringDecoder2.GetString(1580250135);
        return fontWasUpdated;
    }
    internal static bool CanEncodeText(TextFont font, string mText)
    {
        foreach (char item in mText)
            if (font.GetFont().GetCharMap().Lookup(item).Equals(font.GetFont().GetCharMap().GetMissing()))
                return false;
        return true;
    }
    public static TextFont SelectFont(TextFont font, string mText)
    {
        TextFont suitableFont = null;
        // The candidate family is created only when FindFont finds it in this style.
        if (FontConfiguration.GetInstance().FindFont(StringDecoder2.GetString(1580252206), font.GetStyle()) != null)
            suitableFont = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580252206), font.GetSize(), font.GetStyle());
        var fontNormal = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1581146754), font.GetSize(), font.GetStyle());
        var fontBold = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311), font.GetSize(), font.GetStyle());
        // For fonts with one decoded name the candidate is tried before fontNormal; other fonts
        // try fontBold, then the candidate, then fontNormal, which is returned even if it cannot
        // encode the text.
        if (font.GetFontName() == StringDecoder2.GetString(1580728209))
        {
            if (suitableFont != null && CanEncodeText(suitableFont, mText))
                return suitableFont;
            else
                return fontNormal;
        }
        else
        {
            if (CanEncodeText(fontBold, mText))
            {
                return fontBold;
            }
            if (suitableFont != null && CanEncodeText(suitableFont, mText))
            {
                return suitableFont;
            }
            return fontNormal;
        }
    }
    private void WritePlainText(string textSegment, CharacterSet2 curPdfText)
    {
        if (context.GetSettings().UseGlyphPositioning())
        {
            writer.WriteString(StringDecoder2.GetString(1580709942));
        }
        writer.WriteString(StringDecoder2.GetString(1580704169));
        // The segment is registered with the character set before it is written as a name.
        curPdfText.Include(textSegment);
        writer.WriteName(textSegment);
        writer.WriteStringLine(StringDecoder2.GetString(1580704161));
        if (context.GetSettings().UseGlyphPositioning())
        {
            writer.WriteStringLine(StringDecoder2.GetString(1580709332));
        }
        writer.WriteStringLine(nextOperator);
        // The same default trailing token that BeginText chooses.
        nextOperator = context.GetSettings().UseGlyphPositioning() ? StringDecoder2.GetString(1580250135) : StringDecoder2.GetString(1581178911);
    }
    private string ExpandTabs(string text)
    {
        if (text.IndexOf('\t') == -1)
        {
            return text;
        }
        // Builds one run of tabSize spaces and puts it in place of each tab: "a\tb" with tabSize 4
        // becomes "a    b".
        var sb = new StringBuilder();
        for (int i = 0; i < context.GetSettings().GetTabSize(); i++)
        {
            sb.Append(' ');
        }
        var spaces = sb.ToString();
        sb = new StringBuilder();
        foreach (char ch in text)
        {
            if (ch == '\t')
            {
                sb.Append(spaces);
            }
            else
            {
                sb.Append(ch);
            }
        }
        return sb.ToString();
    }
}
