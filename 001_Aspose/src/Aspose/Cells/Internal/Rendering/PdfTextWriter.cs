/*
 * Turns runs of glyphs into PDF content-stream text operators: each WriteGlyphs call draws an
 * optional strikeout line, opens a BT text object, resolves and registers the font, sets font,
 * position, rendering mode, colour and text rise, writes the string, and closes with ET. Position,
 * operator and sequence state live in fields shared by the private helpers: an open "(" string
 * sequence is tracked by mIsInsideSequence and is closed by EndTextSequence before any
 * state-changing operator. The text-showing operator is chosen before a sequence starts and is
 * used once, when that sequence is closed. IsType1 separately checks a font name against a list of
 * base-font names.
 */
using Aspose.Cells.Rendering;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
namespace Aspose.Cells.Internal.Rendering
{
    internal class PdfTextWriter
    {
        #region Declarations

        /// <summary>
        /// Written as the c entry of the text matrix to slant glyphs when a font simulates italics.
        /// </summary>
        private const float SimulatedItalicAngle = 0.34906587f; // 20 degree
        /// <summary>
        /// Stroke width used for outlined text that is not simulated bold.
        /// </summary>
        private const float OutlineStrokeWidth = 0.5f;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private PdfContext mContext;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private PdfResources mResources;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private PdfResourcesRefs mResourcesRefs;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private PdfGraphicStateWriter mGraphicStateWriter;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private PdfStream mStream;

        /// <summary>
        /// True between BeginTextObject and the first glyph run; it forces a full text matrix and a
        /// fresh sequence.
        /// </summary>
        private bool mIsFirstGlyphs = false;
        private float mCharSpace = 0;
        private bool mIsInsideSequence = false;
        /// <summary>
        /// Start of the current text line in user space; Td/TD offsets are measured from this
        /// point.
        /// </summary>
        private PointF mLineOrigin;
        /// <summary>
        /// Point where the next run would continue without repositioning; advanced by each run's
        /// width.
        /// </summary>
        private PointF mTextOrigin;
        /// <summary>
        /// Operator used to close the current string sequence, "Tj" by default or "'" when the run
        /// starts a new line at the same x.
        /// </summary>
        private string mTextShowingOperator;

        #endregion
        private static string[] Type1Font = {
                                                "courier",                   // Courier: serif, monospaced
                                                "courier new",               // Courier: serif, monospaced
                                                "courier oblique",           //["italic"]
                                                "courier new italic",        //["italic"]
                                                "courier bold",              //["bold"]
                                                "courier new bold",          //["bold"]
                                                "courier bold oblique",      //["bold", "italic"]
                                                "courier new bold italic",   //["bold", "italic"]
                                                                            
                                                "helvetica",                 // Helvetica: sans-serif, proportional
                                                "arial",                     // Arial: sans-serif, proportional
                                                "helvetica oblique",
                                                "arial italic",
                                                "helvetica bold",
                                                "arial bold",
                                                "helvetica bold oblique",
                                                "arial bold italic",
                                                                            
                                                "times roman",               // Times: serif, proportional
                                                "times new roman",           // Times: serif, proportional
                                                "times italic",
                                                "times new roman italic",
                                                "times bold",
                                                "times new roman bold",
                                                "times bold italic",
                                                "times new roman bold italic",

                                                "symbol",                  
                                                "zapfdingbats"
        };
        /// <summary>
        /// Hyphens and commas are deleted rather than turned into spaces, and the lower-cased
        /// result must equal a list entry exactly, so "Arial" matches while the comparison is also
        /// case-insensitive.
        /// </summary>
        internal bool IsType1(string fontName)
        {
            // 除去连字符和逗号。

            String name = fontName.Replace("-", "");
            name = name.Replace(",", "");

            foreach (string item in Type1Font)
            {
                if (item.Equals(name.ToLower()))
                {
                    return true;
                }
            }

            return false;
        }
        #region Constructors / Destructor

        internal PdfTextWriter(PdfContext context, PdfResources resources, PdfResourcesRefs resourcesRefs,
                                                               PdfGraphicStateWriter graphicStateWriter, PdfStream stream)
        {
            mContext = context;
            mResources = resources;
            mResourcesRefs = resourcesRefs;
            mGraphicStateWriter = graphicStateWriter;
            mStream = stream;
        }

        private PdfTextWriter()
        {
        }

        #endregion Constructors / Destructor
        #region Funktioun :

        /// <summary>
        /// Each call is a complete text object, because BeginTextObject and EndTextObject bracket
        /// the body; any strikeout is stroked before the text.
        /// </summary>
        internal void WriteGlyphs(GarmenixGlyphs glyphs)
        {
            StringBuilder temp = new StringBuilder(64);
            //绘制删除线

            if (glyphs.GlyphsFont.IsStrikeout)
            {
                // The strikeout is a stroked path drawn inside a saved graphics state so its width
                // and stroke colour do not affect what follows; width is the GDI font size divided
                // by 25.4, e.g. 12.7 gives 0.5.
                mGraphicStateWriter.SaveGraphicState(mStream);
                mGraphicStateWriter.WriteLineWidth(glyphs.GlyphsFont.GdiFont.Size / 25.4f, mStream);
                temp.Length = 0;
                PdfWriteToStream.ColorToString(glyphs.Color, temp);
                temp.Append(" RG");
                mStream.WriteWithSpace(temp.ToString());
                //移动到开始位置
                temp.Length = 0;
                PdfWriteToStream.FloatToString(glyphs.Left, temp);
                temp.Append(" ");
                // The line lies StrikeoutPosition above the baseline origin and spans the run's
                // print width from its left edge.
                PdfWriteToStream.FloatToString(glyphs.Origin.Y - glyphs.GlyphsFont.StrikeoutPosition, temp);
                temp.Append(" m");
                mStream.WriteWithSpace(temp.ToString());
                //定位结束坐标
                temp.Length = 0;
                PdfWriteToStream.FloatToString(glyphs.Left + glyphs.SizePrintView.Width, temp);
                temp.Append(" ");
                PdfWriteToStream.FloatToString(glyphs.Origin.Y - glyphs.GlyphsFont.StrikeoutPosition, temp);
                temp.Append(" l");
                mStream.WriteWithSpace(temp.ToString());
                mStream.WriteWithSpace("S");
                mGraphicStateWriter.RestoreGraphicState(mStream);
            }
            BeginTextObject();
            GlyphsFont glyphsFont = glyphs.GlyphsFont;

            // Embedding starts from the options; minimum-size output drops embedding for standard
            // fonts, internal fonts are never embedded, and PDF/A compliance forces embedding
            // last, overriding both.
            bool isIdentity = (mContext.Options.FontEncoding == PdfFontEncoding.Identity);
            bool isEmbedded = mContext.Options.IsEmbedTrueTypeFonts;
            if (mContext.Options.PdfOptimizationType == PdfOptimizationType.MinimumSize)
            {
                if (isEmbedded && PdfSimpleFont.IsStandardFont(glyphsFont.Name))
                {
                    isEmbedded = false;
                }
            }

            if (glyphsFont.TTFont.IsInternalFont)
            {
                isEmbedded = false;
            }
            if (mContext.Options.IsPdfACompliance)
                isEmbedded = true;

            // Identity encoding is kept only for embedded fonts, before the overrides on the next
            // line may force it on.
            isIdentity &= isEmbedded;

            // CFF字体、符号字体或含非WinAnsi字符的文本使用Type0复合字体。
            isIdentity = isIdentity || glyphsFont.TTFont.IsCff || glyphsFont.TTFont.IsSymbolic || !PdfSimpleFont.IsWinAnsi(glyphs.Text);

            // The fetched font is also registered in the resource references so the page's font
            // dictionary names it.
            PdfFont glyphsPdfFont = mResources.FetchFont(glyphsFont, isIdentity, isEmbedded);
            mResourcesRefs.AddFont(glyphsPdfFont);

            // Stored for WriteRenderingMode, which writes the character spacing after each
            // rendering mode.
            mCharSpace = glyphs.CharSpace;

            // Resets text rise only for normal runs; sub- and superscript runs set their own rise
            // further down.
            if (!glyphs.IsSubscript && !glyphs.IsSuperscript)
                mStream.WriteWithSpace(" 0 Ts");

            WriteFont(glyphsPdfFont, glyphsFont.Size);
            PositionText(glyphsPdfFont, glyphs);

            Color outlineColor = glyphs.OutlineColor;

            // Stroking is needed when the run has an outline colour or the font fakes bold by
            // stroking glyph edges.
            bool isFilledStroke = (!(outlineColor.IsEmpty) || glyphsPdfFont.IsSimulateBold);

            if (!isFilledStroke)
            {
                // The sequence is closed when this is the first run or when fill colour or
                // rendering mode must change, since operators cannot be written inside an open "("
                // string.
                if (mIsFirstGlyphs || mGraphicStateWriter.GraphicState.NonStrokingColor != glyphs.Color ||
                    mGraphicStateWriter.GraphicState.TextRenderingMode != PdfTextRenderingMode.Fill)
                    EndTextSequence();
                WriteRenderingMode((int)PdfTextRenderingMode.Fill);
                mGraphicStateWriter.WriteColor(glyphs.Color, false, mStream);
            }
            else
            {
                EndTextSequence();
                if (!glyphs.Color.IsEmpty)
                {
                    // With a fill colour the glyphs are filled and stroked; without one they are
                    // only stroked, giving a hollow outline.
                    WriteRenderingMode((int)PdfTextRenderingMode.FillStroke);
                    mGraphicStateWriter.WriteColor(glyphs.Color, false, mStream);
                }
                else
                    WriteRenderingMode((int)PdfTextRenderingMode.Stroke);

                if (glyphsPdfFont.IsSimulateBold)
                {
                    // Faux-bold stroke width scales with font size, e.g. 14 / 35 = 0.4; the stroke
                    // colour is the fill colour when set, otherwise the outline colour.
                    float width = (float)glyphs.GlyphsFont.Size / 35;
                    temp.Length = 0;
                    PdfWriteToStream.FloatToString(width, temp);
                    temp.Append(" w");
                    mStream.WriteWithSpace(temp.ToString());
                    Color color = !(glyphs.Color.IsEmpty) ? glyphs.Color : glyphs.OutlineColor;
                    mGraphicStateWriter.WriteColor(color, true, mStream);
                }
                else
                {
                    temp.Length = 0;
                    PdfWriteToStream.FloatToString(OutlineStrokeWidth, temp);
                    temp.Append(" w");
                    mStream.WriteWithSpace(temp.ToString());
                    mGraphicStateWriter.WriteColor(glyphs.OutlineColor, true, mStream);
                }
            }


            if (glyphs.IsSubscript)
            {
                // Subscript rise is negative 10% of the GDI font size and superscript rise
                // positive 60%, e.g. size 10 gives -1 and 6.
                float value = (float)glyphs.GlyphsFont.GdiFont.Size * 0.1f;
                temp.Length = 0;
                temp.Append("-");
                PdfWriteToStream.FloatToString(value, temp);
                temp.Append(" Ts");
                mStream.WriteWithSpace(temp.ToString());
            }
            if (glyphs.IsSuperscript)
            {
                float value = (float)glyphs.GlyphsFont.GdiFont.Size * 0.6f;
                temp.Length = 0;
                PdfWriteToStream.FloatToString(value, temp);
                temp.Append(" Ts");
                mStream.WriteWithSpace(temp.ToString());
            }

            // Composite fonts get glyph index bytes and simple fonts get the text itself, chosen
            // by the same flag that selected the font kind.
            WriteText(glyphs, glyphsPdfFont, isIdentity);

            // Advancing the text origin by the printed width lets a following run at exactly that
            // point be written without repositioning.
            mTextOrigin.X += glyphs.SizePrintView.Width;

            mIsFirstGlyphs = false;
            EndTextObject();
        }

        internal void BeginTextObject()
        {
            mStream.WriteWithSpace("BT");
            mIsFirstGlyphs = true;
            // Every text object starts with the plain Tj operator.
            mTextShowingOperator = "Tj";
        }

        internal void EndTextObject()
        {
            // Any open string must be closed before ET ends the text object.
            EndTextSequence();
            mStream.WriteWithSpace("ET");
        }

        private void PositionText(PdfFont font, GarmenixGlyphs glyphs)
        {
            // A full Tm is written for the first run or when either the new or the current font
            // simulates italics, because the slant lives in the matrix and relative moves would
            // keep the old one.
            if (mIsFirstGlyphs || font.IsSimulateItalic || mGraphicStateWriter.GraphicState.TextFont.IsSimulateItalic)
            {
                EndTextSequence();
                WriteTextMatrix(font, glyphs);
                return;
            }

            // A run starting exactly where the previous one ended needs no move, so its text is
            // added to the same open sequence.
            if (glyphs.Origin == mTextOrigin)
                return;

            EndTextSequence();

            // The y offset is negated below because the text matrix sets d = -1, flipping the y
            // axis.
            float xOffset = glyphs.Origin.X - mLineOrigin.X;
            float yOffset = glyphs.Origin.Y - mLineOrigin.Y;
            StringBuilder temp = new StringBuilder(32);
            // When the drop equals the current leading and x returns to the line start, "'" moves
            // to the next line and shows text in one operator; a different x needs an explicit Td.
            if (yOffset == mGraphicStateWriter.GraphicState.TextLeading)
            {
                if (glyphs.Origin.X == mLineOrigin.X)
                    mTextShowingOperator = "'";
                else
                {
                    PdfWriteToStream.FloatToString(xOffset, temp);
                    temp.Append(" ");
                    PdfWriteToStream.FloatToString(-yOffset, temp);
                    temp.Append(" Td");
                    mStream.WriteWithSpace(temp.ToString());
                }
            }
            else
            {
                if (glyphs.Origin.X == mLineOrigin.X)
                {
                    // A new drop at the same x is stored as the leading with TL and then "'" is
                    // used; with a different x, TD moves and sets leading to -ty, here yOffset,
                    // which is mirrored in the graphics state.
                    mGraphicStateWriter.WriteTextLeading(yOffset, mStream);
                    mTextShowingOperator = "'";
                }
                else
                {
                    PdfWriteToStream.FloatToString(xOffset, temp);
                    temp.Append(" ");
                    PdfWriteToStream.FloatToString(-yOffset, temp);
                    temp.Append(" TD");
                    mStream.WriteWithSpace(temp.ToString());
                    mGraphicStateWriter.GraphicState.TextLeading = yOffset;
                }
            }

            mLineOrigin = glyphs.Origin;
            mTextOrigin = glyphs.Origin;
        }

        /// <summary>
        /// Rendering mode and character spacing are always written together, so each mode change
        /// reapplies the run's spacing.
        /// </summary>
        private void WriteRenderingMode(int mode)
        {
            EndTextSequence();
            mGraphicStateWriter.WriteTextRenderingMode(mode, mStream);
            mGraphicStateWriter.WriteTextCharSpace(mCharSpace, mStream);
        }

        private void WriteFont(PdfFont font, float size)
        {
            EndTextSequence();
            mGraphicStateWriter.WriteTextFont(font, size, mStream);
        }

        private void WriteTextMatrix(PdfFont font, GarmenixGlyphs glyphs)
        {
            float a = 1.0f;
            float b = 0;
            // The matrix is [1 0 c -1 x y]: y is flipped, c slants for simulated italics, and the
            // run origin is the translation.
            float c = font.IsSimulateItalic ? SimulatedItalicAngle : 0;
            float d = -1.0f;
            float e = glyphs.Origin.X;
            float f = glyphs.Origin.Y;
            mStream.WriteMatrixOperator(a, b, c, d, e, f, "Tm", 6);

            // A new matrix starts a new line, so both line and text origins reset to the run's
            // origin.
            mLineOrigin = glyphs.Origin;
            mTextOrigin = glyphs.Origin;
        }

        private void WriteText(GarmenixGlyphs glyphs, PdfFont font, bool isComposite)
        {
            StartTextSequence();
            if (isComposite)
                WriteUnicodeText(glyphs, (PdfType0Font)font);
            else
                WriteAsciiText(glyphs, (PdfSimpleFont)font);
        }

        private void StartTextSequence()
        {
            // Opening a sequence that is already open is a no-op, which lets consecutive runs
            // share one string.
            if (mIsInsideSequence)
                return;

            mStream.Write("(");
            mIsInsideSequence = true;
        }

        private void EndTextSequence()
        {
            if (!mIsInsideSequence)
                return;

            // The chosen operator is used for one sequence only and then reverts to "Tj".
            mStream.WriteWithSpace(") " + mTextShowingOperator);
            mTextShowingOperator = "Tj";
            mIsInsideSequence = false;
        }

        private void WriteAsciiText(GarmenixGlyphs glyphs, PdfSimpleFont font)
        {
            // The characters are recorded on the font before the text is written.
            font.ContributeChars(glyphs.Text);
            mStream.WriteText(glyphs.Text);
        }

        private void WriteUnicodeText(GarmenixGlyphs glyphs, PdfType0Font font)
        {
            // Type0 fonts take glyph index bytes from the font's conversion instead of the
            // characters themselves.
            byte[] glyphIndexes = font.StringToGlyphIndexes(glyphs.Text);
            mStream.WriteText(glyphIndexes);

        }

        #endregion
    }
}
