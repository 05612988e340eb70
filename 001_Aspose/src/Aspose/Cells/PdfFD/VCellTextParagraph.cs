/*
 * Lays out vertical text, in which each line of the paragraph is a column: content width is the
 * sum of the line widths, and content height is the tallest line. SetLinesAlignment places the
 * columns from the right edge leftward by stepping an offset down from the content width. It also
 * sets each column's vertical offset, and for justified and distributed alignment a gap between
 * runs.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.PdfFD {
    internal abstract class VCellTextParagraph : CellTextParagraph {
        internal VCellTextParagraph(CellInfo cellInfo, float WidthPixel, float HeightPixel, float fontScale, double[] scale)
            : base(cellInfo, WidthPixel, HeightPixel, fontScale, scale) {
        }

        protected override void SetLinesAlignment(CellInfo cellInfo) {
            float lineWidth = 0.0f;
            // The indent is added to the content height once before placement; the Top, Bottom and
            // Distributed cases then offset by it again.
            ContentHeightPt += cellInfo.IndentValue;
            float blankSpan = 0f;
            // CellWidth is in pixels and is converted to points here.
            float widthPt = this.CellWidth * 72f / gDpi;
            // For example, two 10 pt columns in a 40 pt cell give ContentWidthPt 20 and blankSpan
            // (40 - 20) / 1 = 20, and the width becomes 40.
            if (hAlignment == TextAlignmentType.Justify && this.ContentWidthPt < widthPt) {
                if (Lines.Count > 1) {
                    blankSpan = (widthPt - ContentWidthPt) / (Lines.Count - 1);
                }
                ContentWidthPt = widthPt;
            }

            lineWidth = ContentWidthPt;
            // With that example the first column's XOffset is 30 and the second's is 0, so the
            // first line sits rightmost.
            for (int i = 0; i < Lines.Count; i++) {
                LineInParagraph line = (LineInParagraph)Lines[i];
                lineWidth -= line.LineWidthPt;
                line.XOffset = lineWidth;
                lineWidth -= blankSpan;
                switch (vAlignment) {
                    case TextAlignmentType.Top:
                        // Offsets are negative, so -ContentHeightPt puts a column at the top of
                        // the content box, and values closer to 0 move it down.
                        line.YOffset = -ContentHeightPt + cellInfo.IndentValue;
                        break;
                    case TextAlignmentType.Bottom:
                        //for asterisk
                        if (Asterisk) {
                            line.YOffset = -ContentHeightPt;
                        }
                        else {
                            // Without asterisk fill, each column ends one indent above the
                            // reference point, so columns of different heights align at the
                            // bottom.
                            line.YOffset = -line.LineHeightPt - cellInfo.IndentValue;
                        }
                        break;
                    case TextAlignmentType.CenterAcross:
                    case TextAlignmentType.Center:
                        // For a content height of 40 and a line height of 20, the offset is -40 +
                        // 10 = -30.
                        line.YOffset = -ContentHeightPt + (ContentHeightPt - line.LineHeightPt) / 2.0f;
                        break;
                    case TextAlignmentType.Justify:
                        ContentHeightPt = CellHeight * 72f / gDpi;
                        line.YOffset = -ContentHeightPt;
                        if (line.DFRList.Count >= 2 && !line.isNewLineByCR) {
                            // The run gap spreads the leftover cell height over the gaps between
                            // runs; columns that end by CR keep their natural spacing.
                            line.WordSpan = (ContentHeightPt - line.LineHeightPt) /
                                            (line.DFRList.Count - 1);
                        }
                        // A negative gap means the column is taller than the cell, and the break
                        // skips the last-line reset below.
                        if (line.WordSpan < 0) { // LineHeight > CellHeight
                            break;
                        }
                        if (i == Lines.Count - 1) {
                            line.WordSpan = 0.0f;
                        }
                        break;
                    case TextAlignmentType.Distributed:
                        ContentHeightPt = CellHeight * 72f / gDpi;
                        line.YOffset = -ContentHeightPt + cellInfo.IndentValue;
                        if (line.DFRList.Count >= 2) {
                            int blankCount = IsJustifyDistributed()
                                ? line.DFRList.Count + 1
                                : line.DFRList.Count - 1;
                            // Justify-distributed counts a gap at both ends as well. With height
                            // 100, no indent, a line height of 40 and 3 runs, the gap is 60 / 2 =
                            // 30, or 60 / 4 = 15 with gaps at both ends.
                            line.WordSpan = (ContentHeightPt - 2 * cellInfo.IndentValue - line.LineHeightPt) / blankCount;
                        }
                        else if (line.DFRList.Count == 1) {
                            // A single run has no gaps to spread, so it is centered instead.
                            line.YOffset = -ContentHeightPt + (ContentHeightPt - line.LineHeightPt) / 2.0f;
                        }
                        break;
                    case TextAlignmentType.JustifyLow:
                    case TextAlignmentType.Fill:
                    case TextAlignmentType.General:
                    case TextAlignmentType.Left:
                    case TextAlignmentType.Right:
                    default:
                        line.YOffset = -ContentHeightPt + cellInfo.IndentValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Adds to whatever ContentHeightPt and ContentWidthPt already hold rather than resetting
        /// them.
        /// </summary>
        protected override void CalcContentSize() {
            foreach (LineInParagraph line in Lines) {
                if (ContentHeightPt < line.LineHeightPt) {
                    ContentHeightPt = line.LineHeightPt;
                }
                ContentWidthPt += line.LineWidthPt;
            }
        }
    }
}
