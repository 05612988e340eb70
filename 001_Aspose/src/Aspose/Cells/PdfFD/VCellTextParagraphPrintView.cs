/*
 * Builds and draws vertical text for print view. AddLinesInParagraph keeps creating
 * VLineInParagraphPrintView lines, one per loop pass, until the cell's shared run list is empty,
 * using a height that excludes the indentation. Draw walks the lines' segments, centers each run
 * within its column and places it down the column from the line offsets, baseline and run gap.
 * HandleVerticalText turns qualifying single characters sideways through a rotated canvas.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.PdfFD {
    internal class VCellTextParagraphPrintView : VCellTextParagraph {
        internal VCellTextParagraphPrintView(CellInfo cellInfo, float WidthPixel, float HeightPixel, float fontScale,
            double[] scale)
            : base(cellInfo, WidthPixel, HeightPixel, fontScale, scale) {
        }

        /// <param name="scale">scale[0]=scalex,scale[1]=scaley</param>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        protected override void AddLinesInParagraph(double[] scale) {
            // Converts the indent from points to pixels; with gDpi at 96, a 9 pt indent is 12 px.
            float indent = cellInfo.IndentValue * gDpi / 72f;
            float cellHeight = CellHeight - indent;
            // Horizontally distributed text is indented at both ends, so the indent is subtracted
            // twice.
            if (IsHDistuributed(cellInfo.CellStyle)) {
                cellHeight -= indent;
            }
            // The loop ends only once the Init calls have consumed every run in
            // cellInfo.DataFormatRuns.
            while (cellInfo.DataFormatRuns.Count > 0) {
                VLineInParagraphPrintView paragraph = new VLineInParagraphPrintView(Lines.Count == 0, newLineByCR,
                    CellWidth, cellHeight, cellInfo,
                    mFontScale, scale);
                // The visitor is assigned before Init so that line measurement can use it.
                paragraph.Visitor = Visitor;
                paragraph.Init();
                Lines.Add(paragraph);
            }
        }

        protected override float GetFontSize(double size, float fontScale) {
            return CellTextParagraph.CalculatePrintViewFontSize(size, fontScale);
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal override void Draw(GarmenixCanvas canvas) {
            // extraGap is declared outside both loops, so once an asterisk run sets it, it also
            // shifts every later segment and line.
            float extraGap = 0f;
            for (int j = 0; j < Lines.Count; j++) {
                LineInParagraph tmpLine = (LineInParagraph)Lines[j];
                // Starting at 1 for justify-distributed text leaves one gap before the first run,
                // matching the count of Count + 1 gaps used in SetLinesAlignment.
                int particalSpaceCount = IsJustifyDistributed() ? 1 : 0;

                for (int i = 0; i < tmpLine.DFRList.Count; i++) {
                    SegInLine tmpSeg = (SegInLine)tmpLine.DFRList[i];
                    if (tmpSeg == null) {
                        //特殊的情况,整行都为"\r"的时候,返回null
                        continue;
                    }
                    if (tmpSeg.dfr.type == DataFormatRunType.Asterisk) {
                        // Fix for CellsHelper.CellWidth = 0.5; CellsHelper.CellHeight = 10; 
                        // and in Excel exist "*"
                        extraGap = (CellHeight / gDpi) * 72 - ContentHeightPt;
                        if (extraGap < 0) {
                            extraGap = 0.0f;
                        }
                        if (ContentHeightPt < (CellHeight / gDpi) * 72) {
                            ContentHeightPt = (CellHeight / gDpi) * 72;
                        }
                    }

                    Color textColor = System.Drawing.Color.FromArgb(tmpSeg.dfr.Font.Color.ToArgb());
                    FontStyle fs = tmpSeg.dfr.Font.GetFontStyle();
                    // Carriage returns are replaced with spaces in the run itself, not just in the
                    // drawn copy.
                    tmpSeg.dfr.Text = tmpSeg.dfr.Text.Replace('\r', ' ');
                    string text = tmpSeg.dfr.Text;
                    if (text.Length == 0) {
                        continue;
                    }

                    // The font size is floored at 0.1 so that tiny zoom values still yield a
                    // usable font.
                    float fontSize = Math.Max(0.1f, GetFontSize(tmpSeg.dfr.Font.DoubleSize, mFontScale));
                    if (tmpSeg.dfr.Font.IsSubscript || tmpSeg.dfr.Font.IsSuperscript) {
                        fontSize *= CellTextParagraph.gSuperOrSubScriptFontScale;
                    }

                    GlyphsFont font = GlyphsFont.FetchFont(tmpSeg.dfr.Font.Name, fontSize, fs);
                    // X centers the run within its column, so a 6 pt run in a 10 pt column is
                    // shifted by 2; Y adds the segment offset, asterisk gap and accumulated run
                    // gaps, then subtracts the baseline.
                    GarmenixGlyphs glyphs = new GarmenixGlyphs(font, textColor,
                        new PointF(tmpLine.XOffset + (tmpLine.LineWidthPt - tmpSeg.width) / 2f,
                            tmpLine.YOffset + tmpSeg.yOffset + extraGap + particalSpaceCount * tmpLine.WordSpan -
                            tmpSeg.baseline), text, tmpSeg.dfr.Font.IsSuperscript, tmpSeg.dfr.Font.IsSubscript);
                    GarmenixCanvas verticalTextCanvas = HandleVerticalText(tmpLine, tmpSeg, glyphs);
                    glyphs.FontUnderlineType = tmpSeg.dfr.Font.Underline;
                    // Runs of type UnderLine are not added to the canvas but still advance the gap
                    // counter.
                    if (tmpSeg.dfr.type != DataFormatRunType.UnderLine) {
                        if (verticalTextCanvas != null) {
                            canvas.Add(verticalTextCanvas);
                            verticalTextCanvas = null;
                        }
                        else {
                            canvas.Add(glyphs);
                        }
                    }

                    // Null and empty segments exit earlier through continue, so they do not
                    // advance the counter.
                    particalSpaceCount++;
                }
            }
        }

        /// <summary>
        /// Returns a rotated canvas only for text at angle 255 that is one character which
        /// RenderingUtil marks for rotation; otherwise it returns null and Draw adds the glyphs
        /// directly.
        /// </summary>
        private GarmenixCanvas HandleVerticalText(LineInParagraph lip, SegInLine sil, GarmenixGlyphs garmenixGlyphs) {
            GarmenixCanvas result = null;
            string text = garmenixGlyphs.Text;
            if (cellInfo.CellStyle.RotationAngle == 255 && text.Length == 1 &&
                RenderingUtil.IsCharNeedRotateInVertical(
                    text[0])) //if angle==255,that is vertical text just rotate latin character
            {
                float originX = garmenixGlyphs.Origin.X;
                float originY = garmenixGlyphs.Origin.Y + sil.baseline - sil.height / 2 - sil.width / 2;
                // Rotation swaps the glyph's extents, so the origin is recentered; for a height of
                // 12 and a width of 6, X moves left by 3.
                originX -= (sil.height - sil.width) / 2;

                result = new GarmenixCanvas();
                result.RenderTransform = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, originX, originY);
                // Matrix.RotateAt prepends by default, so the 90-degree turn applies in the
                // canvas's local space before the translation.
                result.RenderTransform.RotateAt(90, new PointF(0, 0));
                // The glyph origin becomes local to the rotated canvas, with only the baseline
                // offset kept.
                garmenixGlyphs.Origin = new PointF(0, -sil.baseline);
                result.Add(garmenixGlyphs);
            }

            return result;
        }
    }
}
