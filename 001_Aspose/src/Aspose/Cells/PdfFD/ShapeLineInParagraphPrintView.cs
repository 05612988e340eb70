/*
 * Builds one line of cell text by taking formatted runs off the front of the cell's shared
 * DataFormatRuns list, leaving the remaining runs for the lines that follow. With wrapping on,
 * FindNewLine reports a break as a count of whole runs plus a character offset into the next run;
 * those runs are appended and the break run is split. Without wrapping, runs are taken up to the
 * next newline run. Every kept run goes through AddSegInLine with a shared width accumulator, and
 * the line's point height and width are set from the results at the end.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.PdfFD {
    internal class ShapeLineInParagraphPrintView : HLineInParagraphPrintView {

        internal ShapeLineInParagraphPrintView(bool isFirstLine, bool[] newLineByCR, float cellWidthPixel,
            float cellHeightPixel, CellInfo cellInfo, float fontScale, double[] scale)
            : base(isFirstLine, newLineByCR, cellWidthPixel, cellHeightPixel, cellInfo, fontScale, scale) {
        }

        internal override void Init() {
            ArrayList lists = this.cellInfo.DataFormatRuns;
            Aspose.Cells.Font defaultFont = this.cellInfo.CellStyle.Font;
            // i and j start at -1 so the split branch is skipped unless FindNewLine sets both; i
            // is the number of whole leading runs on this line and j the split offset in the run
            // after them.
            int i = - 1;
            int j = - 1;
            float k = 0;

            // A rotation angle of 255 is treated as vertical text; here it only exempts vertical
            // text from the zero-height rule at the end of Init.
            bool bVertical = this.cellInfo.CellStyle.RotationAngle == 255;
            float _segwidth = 0f;
            bool isWrapAndShrink = false;
            if (CellTextParagraph.IsWrapText(cellInfo.CellStyle)) {
                // FindNewLine returns whether a break was found and fills i, j, the line size in
                // pixels and k.
                isWrapAndShrink = FindNewLine(defaultFont, cellWidthPixel, lists, isFirstLine, newLineByCR,
                    cellHeightPixel, cellInfo.CellStyle.RotationAngle, bVertical,
                    out i, out j, out lineSize, out k);
                if (isWrapAndShrink && j >= 0 && i >= 0) {
                    // Each pass reads and removes index 0, so after i passes the first i runs are
                    // gone; runs with empty text are dropped without adding a segment.
                    for (int a = 0; a < i; a ++) {
                        DataFormatRun tmpSub = (DataFormatRun)lists[0];
                        if (tmpSub.Text != null && tmpSub.Text.Length > 0) {
                            AddSegInLine(tmpSub, ref _segwidth);
                        }
                        lists.RemoveAt(0);
                    }

                    if (lists.Count > 0) {
                        DataFormatRun tmpSub = (DataFormatRun)lists[0];
                        if (tmpSub.Text != null && tmpSub.Text.Length > 0) {
                            DataFormatRun subEndLine = new DataFormatRun();
                            // int.MaxValue means the whole run stays on this line, with only its
                            // trailing white space trimmed.
                            if (j == int.MaxValue) {
                                tmpSub.Text = tmpSub.Text.TrimEnd();
                                AddSegInLine(tmpSub, ref _segwidth);
                                lists.RemoveAt(0);
                            }
                            else {
                                // For example, with the run "Hello world" and j = 6, the head
                                // "Hello " is trimmed to "Hello" and added, and the tail "world"
                                // stays at the front of the list for the next line.
                                subEndLine.Text = tmpSub.Text.Substring(0, j);
                                tmpSub.Text = tmpSub.Text.Substring(j);
                                tmpSub.Text = tmpSub.Text.TrimStart();
                                subEndLine.Font = tmpSub.Font;
                                subEndLine.Text = subEndLine.Text.TrimEnd();
                                if (subEndLine.Text.Length != 0) {
                                    AddSegInLine(subEndLine, ref _segwidth);
                                }
                                // If the tail is empty after trimming, the next run becomes the
                                // candidate for the punctuation check below.
                                if (tmpSub.Text.Length == 0) {
                                    lists.Remove(tmpSub);
                                    tmpSub = null;
                                    if (lists.Count > 0) {
                                        tmpSub = (DataFormatRun)lists[0];
                                    }
                                }
                                // A first character for which CheckPunctuation returns more than 1
                                // is pulled back onto this line, past the break, so the next line
                                // does not begin with it; the run is removed if this empties it.
                                if (tmpSub != null && tmpSub.Text.Length > 0 &&
                                    Aspose.Cells.Drawing.TextSizeUtil.CheckPunctuation(tmpSub.Text[0]) > 1) {
                                    subEndLine = new DataFormatRun();
                                    subEndLine.Text = tmpSub.Text.Substring(0, 1);
                                    subEndLine.Font = tmpSub.Font;
                                    tmpSub.Text = tmpSub.Text.Substring(1);
                                    AddSegInLine(subEndLine, ref _segwidth);
                                    if (tmpSub.Text.Length == 0)
                                        lists.Remove(tmpSub);
                                }
                            }
                        }
                        else {
                            lists.RemoveAt(0);
                        }
                    }
                    if (lists.Count > 0) {
                        DataFormatRun lastDataFormat = (DataFormatRun)lists[0];
                        // A newline run right after a wrap break is dropped when the line did not
                        // end by CR, so the next line does not start with it.
                        if (!newLineByCR[0] && (lastDataFormat.type == DataFormatRunType.NewLine)) {
                            lists.RemoveAt(0);
                        }
                    }
                }
                else {
                    // No break was found, so all remaining runs go on this line: empty runs are
                    // kept only for asterisk fill, missing fonts fall back to the cell font, and
                    // the list is then cleared.
                    for (int m = 0; m < lists.Count; m++) {
                        DataFormatRun tmpSub = (DataFormatRun)lists[m];
                        if ((tmpSub.Text != null && tmpSub.Text.Length > 0) || cellInfo.Asterisk) {
                            if (tmpSub.Font == null) {
                                tmpSub.Font = defaultFont;
                            }

                            AddSegInLine(tmpSub, ref _segwidth);
                        }
                    }
                    lists.RemoveRange(0, lists.Count);
                }
            }
            else {
                Aspose.Cells.Internal.Rendering.TrueType.TTFont ttfResult = null;
                Aspose.Cells.Font lastFont = null;
                int m = 0;
                for (; m < lists.Count; m++) {
                    DataFormatRun tmpSub = (DataFormatRun)lists[m];
                    if (tmpSub.type == DataFormatRunType.NewLine) {
                        break;
                    }

                    if (tmpSub.Font == null) {
                        tmpSub.Font = defaultFont;
                    }

                    // The font is fetched again only when the run's Font object differs by
                    // reference from the last one, and lineSize.Height keeps the tallest font
                    // height.
                    if (!(ttfResult != null && lastFont != null && (object)tmpSub.Font == (object)lastFont)) {
                        ttfResult = FontConfigsHelper.GetFontCache().FetchFont(tmpSub.Font.Name,
                            tmpSub.Font.GetFontStyle(), false);
                        float fHeight = GetFontHeight(ttfResult, tmpSub);
                        if (lineSize.Height < fHeight) {
                            lineSize.Height = fHeight;
                        }
                        lastFont = tmpSub.Font;
                    }

                    if ((!string.IsNullOrEmpty(tmpSub.Text)) || cellInfo.Asterisk) {
                        if (tmpSub.Text != null)
                            tmpSub.Text = tmpSub.Text.Replace("\0", "");
                        AddSegInLine(tmpSub, ref _segwidth);
                    }
                }
                // This removes the runs up to and including the newline run. For example, with 3
                // runs and a newline at index 1, m is 1 and 2 runs are removed; with no newline, m
                // is 3 and the count is capped at 3.
                lists.RemoveRange(0, m + 1 > lists.Count ? lists.Count : m + 1);
            }
            // Converts pixels to points and applies the vertical scale; a 20 px line with gDpi at
            // 96 and mScale[1] of 1 gives 15 pt.
            this.LineHeightPt = lineSize.Height * 72.0f / LineInParagraph.gDpi * (float)mScale[1];
            LineWidthPt = _segwidth;
            // An empty line produced by wrapping rather than by CR, in horizontal text, takes no
            // vertical space.
            if (DFRList.Count == 0 && !newLineByCR[0] && isWrapAndShrink && bVertical == false) {
                this.LineHeightPt = 0f;
            }
            this.isNewLineByCR = newLineByCR[0];
        }

        /// <summary>
        /// Uses the normal-view size calculation, whereas VCellTextParagraphPrintView uses the
        /// print-view one.
        /// </summary>
        protected override float GetFontSize(double size, float fontScale) {
            return CellTextParagraph.CalculateNormalViewFontSize(size, fontScale);
        }

        /// <summary>
        /// No horizontal padding is added around segments on these lines.
        /// </summary>
        protected override float GetLeftRightGap(string fontName, float fontSize, System.Drawing.FontStyle fs) {
            return 0.0f;
        }

        /// <summary>
        /// Takes the font's line spacing in points at fontScale 1.0 and converts it to pixels via
        /// gDpi / 72.
        /// </summary>
        protected override float GetFontHeight(TTFont ttf, DataFormatRun subDfr) {
            return ttf.LineSpacingPoint(GetFontSize(subDfr.Font.DoubleSize, 1.0f)) * LineInParagraph.gDpi / 72.0f;
        }
    }
}
