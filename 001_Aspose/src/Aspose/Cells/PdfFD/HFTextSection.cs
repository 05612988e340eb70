/*
 * One text run of a header/footer line, measured when built and drawn later. The width comes from
 * TrueType glyph widths at the print-view font size. The height is the height of "|" in the run's
 * font, converted from pixels to points at the current DPI and multiplied by scale[1]. The
 * baseline height is the font ascent. Render draws the glyphs with their baseline at the given
 * origin, in the run's color and underline.
 */
using System.Drawing;

using Aspose.Cells.OpenXML;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;

namespace Aspose.Cells.PdfFD
{
    internal class HFTextSection : HFSection
    {
        internal DataFormatRun Dfr;
        private GarmenixDocumentVisitor vistor;
        private float fontScale = 1.0f;
        private double[] scale = null;
        public HFTextSection(DataFormatRun dfr, GarmenixDocumentVisitor vistor, float fontScale, double[] scale)
        {
            this.vistor = vistor;
            this.fontScale = fontScale;
            this.scale = scale;
            Dfr = dfr;
            SizeF size;
            // A lone newline is measured as "I" so the line keeps a text height, then stored empty
            // with zero width, so DrawText adds nothing.
            if (Dfr.Text == "\n")
            {
                Dfr.Text = "I";
                size = GetTextSize(Dfr);
                Dfr.Text = "";
                size.Width = 0;
            }
            else
            {
                size = GetTextSize(dfr);
            }
            Height = size.Height;
            Width = size.Width;
        }

        public override void Render(GarmenixCanvas page, PointF origin)
        {
            float x = origin.X;
            float y = origin.Y;
            DrawText(page, Dfr, new PointF(x, y));
        }

        private SizeF GetTextSize(DataFormatRun dfr)
        {
            GlyphsFont glyphsFont = GetGlyphsFont(dfr);
            GarmenixGlyphs glyphs = new GarmenixGlyphs(glyphsFont, Color.Black, new PointF(0, 0), dfr.Text, 
                dfr.Font.IsSuperscript, dfr.Font.IsSubscript);
            BaselineHeight = glyphs.GlyphsFont.Ascent;
            SizeF size = new SizeF(glyphsFont.TTFont.GetTextWidthPoint(dfr.Text, glyphsFont.Size), TTFont.GetTextSizePoint(dfr.Font.Name,
                 (float)dfr.Font.DoubleSize, "|", glyphsFont.Style).Height * 72 / DPIUtil.GetDPI() * (float)scale[1]);
            return size;
        }

        private void DrawText(GarmenixCanvas page, DataFormatRun dfr, PointF origin)
        {
            GlyphsFont glyphsFont = GetGlyphsFont(dfr);
            if (dfr.Text.Length > 0)
            {
                Color fillColor = Color.FromArgb(255, dfr.Font.Color.R, dfr.Font.Color.G, dfr.Font.Color.B);
                // Carriage returns are drawn as spaces, and the run's stored text is rewritten to
                // match.
                dfr.Text = dfr.Text.Replace('\r', ' ');
                GarmenixGlyphs g = new GarmenixGlyphs(glyphsFont, fillColor, new PointF(origin.X, origin.Y), dfr.Text,
                    dfr.Font.IsSuperscript, dfr.Font.IsSubscript);
                g.FontUnderlineType = dfr.Font.Underline;
                page.Add(g);
            }
        }

        private GlyphsFont GetGlyphsFont(DataFormatRun dfr)
        {
            // The size comes from DoubleSize and fontScale, with a floor of 0.1 so small or
            // negative results still fetch a font.
            float size = (float)System.Math.Max(0.1f, CellTextParagraph.CalculatePrintViewFontSize(dfr.Font.DoubleSize,fontScale));
            FontStyle style = dfr.Font.GetFontStyle();
            GlyphsFont glyphsFont = GlyphsFont.FetchFont(dfr.Font.Name, size, style);

            return glyphsFont;
        }
    }
}
