/*
 * Lays out one vertical line of a cell's text, where characters are stacked downward and the
 * line's height grows with each run. Init consumes runs from the front of the cell's shared
 * DataFormatRuns list, so each call builds the next line from whatever runs earlier lines left.
 * When wrapping or justification applies, FindNewLine measures stacked character heights against
 * the cell height to decide how many whole runs fit. AddSegInLine then places each accepted run
 * below the previous one. It also records the line's total height and its widest segment.
 */
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.OpenXML;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Utility;
using System;
using System.Collections;

namespace Aspose.Cells.PdfFD;

internal abstract class VLineInParagraph : LineInParagraph
{
    protected VLineInParagraph(bool isFirstLine, bool[] newLineByCR, float cellWidthPixel, float cellHeightPixel, CellInfo cellInfo, float fontScale, double[] scale)
        : base(isFirstLine, newLineByCR, cellWidthPixel, cellHeightPixel, cellInfo, fontScale, scale)
    {
    }

    [Aspose.Cells.Internal.Porting.JavaThrows(true)]
    internal override void Init()
    {
        ArrayList dataFormatRuns = cellInfo.DataFormatRuns;
        Font font = cellInfo.CellStyle.Font;
        float num = 0f;
        // Only wrapped or justified text is split by cell height; otherwise every remaining run
        // goes on this one line.
        if ((cellInfo.CellStyle.IsTextWrapped || cellInfo.CellStyle.VerticalAlignment == TextAlignmentType.Justify) || cellInfo.CellStyle.HorizontalAlignment == TextAlignmentType.Justify)
        {
            // idxSubDfr is the number of leading runs that belong to this line when a break is
            // found.
            bool flag = FindNewLine(font, cellWidthPixel, dataFormatRuns, isFirstLine, newLineByCR, cellHeightPixel, out var idxSubDfr);
            if (flag)
            {
                // Index 0 is read each time because the previous RemoveAt shifts the next run to
                // the front.
                for (int i = 0; i < idxSubDfr; i++)
                {
                    DataFormatRun dataFormatRun = (DataFormatRun)dataFormatRuns[0];
                    if (dataFormatRun.Text != null && dataFormatRun.Text.Length > 0)
                    {
                        AddSegInLine(dataFormatRun, ref num);
                    }

                    dataFormatRuns.RemoveAt(0);
                }

                // Drops an empty run left at the front after the break, so the next line does not
                // start with a zero-length segment.
                if (dataFormatRuns.Count > 0)
                {
                    DataFormatRun obj = (DataFormatRun)dataFormatRuns[0];
                    if (obj.Text == null || obj.Text.Length == 0)
                    {
                        dataFormatRuns.RemoveAt(0);
                    }
                }
            }
            else
            {
                // No break was found, so every remaining run fits. Runs without a font inherit the
                // cell font.
                for (int k = 0; k < dataFormatRuns.Count; k++)
                {
                    DataFormatRun dataFormatRun2 = (DataFormatRun)dataFormatRuns[k];
                    if (dataFormatRun2.Text != null && dataFormatRun2.Text.Length > 0 || cellInfo.Asterisk)
                    {
                        if (dataFormatRun2.Font == null)
                        {
                            dataFormatRun2.Font = font;
                        }

                        AddSegInLine(dataFormatRun2, ref num);
                    }
                }

                // Emptying the shared list leaves no runs for a further line.
                dataFormatRuns.RemoveRange(0, dataFormatRuns.Count);
            }
        }
        else
        {
            for (int j = 0; j < dataFormatRuns.Count; j++)
            {
                DataFormatRun dataFormatRun3 = (DataFormatRun)dataFormatRuns[j];
                if (dataFormatRun3.Text != null && dataFormatRun3.Text.Length > 0 || cellInfo.Asterisk)
                {
                    if (dataFormatRun3.Font == null)
                    {
                        dataFormatRun3.Font = font;
                    }

                    // NUL characters are removed before measuring. On the wrapped path FindNewLine
                    // has already done this.
                    if (dataFormatRun3.Text != null)
                        dataFormatRun3.Text = dataFormatRun3.Text.Replace("\0", "");
                    AddSegInLine(dataFormatRun3, ref num);
                }
            }

            dataFormatRuns.RemoveRange(0, dataFormatRuns.Count);
        }

        // The sum of all segment heights in points.
        LineHeightPt = num;
        isNewLineByCR = newLineByCR[0];
    }

    /// <summary>
    /// Returns true if this line must end before the runs run out, either at a NewLine run or when
    /// the stacked height would exceed cellHeight. Breaks happen only between whole runs.
    /// </summary>
    private bool FindNewLine(Font defaultFont, float cellWidth, ArrayList dataFormatRuns, bool isFirstLine, bool[] newLineByCR, float cellHeight, out int idxSubDfr)
    {
        Font font = null;
        TTFont tTFont = null;
        idxSubDfr = -1;
        float num = 0f;
        float num2 = 0f;
        int num3 = -1;
        for (int i = 0; i < dataFormatRuns.Count; i++)
        {
            DataFormatRun dataFormatRun = (DataFormatRun)dataFormatRuns[i];
            newLineByCR[0] = false;
            idxSubDfr++;
            if (dataFormatRun.Font == null)
            {
                dataFormatRun.Font = defaultFont;
            }

            // Font height is recomputed only when the run's font differs from the previous run's.
            if (tTFont == null || font == null || dataFormatRun.Font != font)
            {
                tTFont = FontConfigsHelper.GetFontCache().FetchFont(dataFormatRun.Font.Name, dataFormatRun.Font.GetFontStyle(), false);
                num = GetFontHeight(tTFont, dataFormatRun) * (float)mScale[1];
                font = dataFormatRun.Font;
            }

            // A line break run ends the line. Runs from the start of a trailing-space stretch up
            // to the break are removed, and the count is cut back to that point.
            if (dataFormatRun.type == DataFormatRunType.NewLine)
            {
                newLineByCR[0] = true;
                if (num3 > -1)
                {
                    dataFormatRuns.RemoveRange(num3, idxSubDfr - num3);
                    idxSubDfr = num3;
                }

                return true;
            }

            dataFormatRun.Text = dataFormatRun.Text.Replace("\0", "");
            Int32Char[] array = Int32CharUtil.Instance.StringToInt32CharArray(dataFormatRun.Text);
            for (int j = 0; j < array.Length; j++)
            {
                int charCode = array[j].CharCode;
                // num3 remembers the run index where the current stretch of spaces began. Any
                // other character resets it.
                if (charCode == 32)
                {
                    if (num3 == -1)
                    {
                        num3 = idxSubDfr;
                    }
                }
                else
                {
                    num3 = -1;
                }

                // Each character adds one font height. With height 12 and cellHeight 30, the third
                // character gives 36 > 30, so the current run moves to the next line. The 0.0001
                // tolerance lets an exact fit stay.
                if (num2 + num - 0.0001f > cellHeight)
                {
                    // If the first run already overflows, it is still taken so that the line is
                    // never empty.
                    if (idxSubDfr == 0)
                    {
                        idxSubDfr++;
                    }

                    return true;
                }

                num2 += num;
            }
        }

        return false;
    }

    private void AddSegInLine(DataFormatRun dfr, ref float y)
    {
        float num = 0f;
        TTFont tTFont = FontConfigsHelper.GetFontCache().FetchFont(dfr.Font.Name, dfr.Font.GetFontStyle(), false);
        float fontSize = GetFontSize(dfr.Font.DoubleSize, mFontScale);
        float baselinePt = GetBaselinePt(tTFont, fontSize, dfr);
        float fontHeight = GetFontHeight(tTFont, dfr);
        // Converts pixels to points. For example, a font height of 16 px at 96 dpi gives 12 pt,
        // before vertical scaling.
        float num2 = fontHeight * 72f / LineInParagraph.gDpi * (float)mScale[1];
        if (dfr.Font.IsSuperscript || dfr.Font.IsSubscript)
        {
            num = GetTextWidthPoint(tTFont, dfr.Text, fontSize * CellTextParagraph.gSuperOrSubScriptFontScale);
        }
        else
        {
            num = GetTextWidthPoint(tTFont, dfr.Text, fontSize);
        }

        // The segments are stacked, so the line is as wide as its widest segment.
        if (num > LineWidthPt)
        {
            LineWidthPt = num;
        }

        // y is advanced first, so each segment records its bottom edge.
        y += num2;
        DFRList.Add(new SegInLine(dfr, 0f, y, num, num2, baselinePt));
    }
}
