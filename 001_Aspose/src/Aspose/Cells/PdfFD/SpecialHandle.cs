/*
 * Holds static correction tables that adjust rendering metrics for particular font names, font
 * sizes and row heights. Each method tests its cases in order with exact string and floating-point
 * equality and returns the result of the first match. When nothing matches, it returns the input
 * unchanged or returns -1.
 */
using System;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.PdfFD {
    using System.Drawing;

    /// <summary>
    /// special cell handle
    /// </summary>
    internal class SpecialHandle {
        //For fonts whose baseline are different from excel.
        internal static float AdjustFontBaseline(float baseline, Aspose.Cells.Font font, float fontScale,
            GarmenixDocumentVisitor vistor, CellInfo cellInfo) {
            // Only the first matching case applies. Multiplying cases scale the baseline, and
            // adding cases multiply their amount by fontScale so it grows with zoom.
            string fontName = font.Name;
            if (fontName.Equals("Lucida Sans Unicode")) {
                baseline = baseline * 2.0f / 3.0f;
            }
            else if (fontName.Equals("Arial Narrow") &&
                     (!(vistor is Aspose.Cells.Internal.Rendering.PdfRenderer) ||
                      (vistor is Aspose.Cells.Internal.Rendering.PdfRenderer && font.DoubleSize != 7))) {
                // This branch runs for every non-PDF visitor, and for the PDF renderer only when
                // the font size is not 7. Top alignment adds one scaled unit and wrapping adds
                // another, so fontScale 1.5 with both adds 3.
                if (cellInfo.CellStyle != null && cellInfo.CellStyle.VerticalAlignment ==
                    Aspose.Cells.TextAlignmentType.Top) {
                    baseline += 1.0f * fontScale;
                    if (cellInfo.CellStyle.IsTextWrapped) {
                        baseline += 1.0f * fontScale;
                    }
                }
            }
            else if (fontName.Equals("Arial") && font.DoubleSize == 5) {
                if (cellInfo.CellStyle != null && cellInfo.CellStyle.VerticalAlignment ==
                    Aspose.Cells.TextAlignmentType.Top && cellInfo.CellStyle.IsTextWrapped) {
                    baseline += 1 * fontScale;
                }
            }
            else if (fontName.Equals("IDAutomationHC39M Free Version")) {
                baseline *= 2.7f;
            }
            else if (fontName.Equals("Georgia")) {
                baseline += 1.25f * fontScale;
            }
            else if (FontConfigsHelper.GetFontCache().GetEnglishFamilyName(fontName).Equals("Yu Gothic")) {
                // Matched by the English family name from the font cache, so localized names of
                // the family also match; a baseline of 10 at fontScale 1 becomes 12.25.
                baseline = baseline * 1.125f + 1.0f * fontScale;
            }
            else if (vistor is GdiRenderer && fontName.Equals("Trebuchet MS")) {
                // This case applies only when drawing through the GDI renderer.
                baseline += 2f * fontScale;
            }

            return baseline;
        }

        internal static float AdjustLineCap(string fontName, float fontSize, float fontScale) {
            //Arial  9 points, underline appears well above the text
            if (fontSize == 6.48F && fontScale == 1f && fontName.Equals("Arial")) {
                // fontSize and fontScale must equal these float values exactly; any other
                // combination returns -1.
                return 0f;
            }

            //Arial Cyr 9 points with superscript, underline appears well above the text
            else if (fontSize == 6.96f && fontName.Equals("Arial Cyr")) {
                return 2.2f;
            }

            else if (fontSize == 10f && fontName.Equals("DFKai-SB")) {
                return 8f;
            }
            else return -1f;
        }

        internal static double AdjustRowHeight(double rowHeight, Aspose.Cells.Font defaultFont,
            double defaultScaleY) {
            // Exact double comparison maps a fixed set of row heights to replacement values.
            if (rowHeight == 14.1) {
                return 13.97;
            }
            else if (rowHeight == 12.95) {
                return 12.87;
            }
            else if (rowHeight == 18.6) {
                return 18.5;
            }
            else if (rowHeight == 20.1) {
                return 19.96;
            }
            else if (rowHeight == 15.6) {
                return 15.5;
            }
            else if (rowHeight == 17.1) {
                return 16.97;
            }
            else if (rowHeight == 21.95) {
                return 21.92;
            }
            else if (rowHeight == 15.95) {
                return 15.94;
            }
            else if (rowHeight <= 12.75 && defaultFont.Name == "Calibri" && defaultFont.Size == 11) {
                // defaultFont is dereferenced only when no listed height matched; a 12 pt row with
                // defaultScaleY 1 becomes 11.52.
                return rowHeight * 0.96 / defaultScaleY;
            }
            else return rowHeight;
        }

        internal static float AdjustFontHeight(string fontName, double fontSize) {
            // Returns a fixed height for exact name and size pairs, and -1 otherwise.
            if (fontSize == 6.5 && fontName == "Arial") {
                return 12;
            }
            else if (fontSize == 8 && fontName == "Arial") {
                return 14;
            }
            else if (fontSize == 7.5 && fontName == "Arial Narrow") {
                return 13;
            }
            else return -1;
        }
    }
}
