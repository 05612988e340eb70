/*
 * Turns a GDI+ brush or an AsposePen into PCL state through a PclGraphicStateWriter, which
 * suppresses repeats. Colors with partial alpha are first blended onto white, since only opaque
 * colors are written. Pen widths, dash offsets and dash lengths are multiplied by 20, and dash
 * lengths are further adjusted for the cap shape by AdjustDashPattern. Color, width, cap, join,
 * miter limit and dash pattern are written in that order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PclGraphicWriter
    {
        PclWriter mWriter;
        PclGraphicStateWriter mGraphicStateWriter;

        /// <summary>
        /// Lengths are in pen widths and scaled per pen in AdjustDashPattern; GetDashArray clones
        /// these shared arrays before scaling.
        /// </summary>
        private static readonly float[] gDashPatternSolid = new float[] { };
        private static readonly float[] gDashPatternDash = new float[] { 3, 1 };
        private static readonly float[] gDashPatternDot = new float[] { 1, 1 };
        private static readonly float[] gDashPatternDashDot = new float[] { 3, 1, 1, 1 };
        private static readonly float[] gDashPatternDashDotDot = new float[] { 3, 1, 1, 1, 1, 1 };

        internal PclGraphicWriter(PclGraphicStateWriter graphicStateWriter, PclWriter writer)
        {
            mGraphicStateWriter = graphicStateWriter;
            mWriter = writer;
        }

        internal void WriteBrush(Brush brush, bool isStroking)
        {
            // Brushes other than SolidBrush write nothing, leaving the current color in place.
            SolidBrush solidBrush = brush as SolidBrush;
            if (solidBrush != null)
            {
                Color color = solidBrush.Color;
                // Currently only support opaque color.
                if (color.A < 255)
                {
                    // Example: a color with A = 128 and R = 0 blends to R = 127, since 0 × 128/255
                    // + 255 × 127/255 rounds to 127.
                    color = AlphaBlend(color, Color.FromArgb(255, 255, 255, 255));//Write White
                }

                mGraphicStateWriter.WriteColor(color, isStroking);
            }
        }

        /// <summary>
        /// For pen types other than SolidColor no color is written. Width is scaled by 20 and
        /// negatives clamp to 0, e.g. 0.5 becomes 10. The line cap is written before the dash check
        /// because a butt cap may then be replaced by the dash cap.
        /// </summary>
        internal void WritePen(AsposePen pen)
        {
            if (pen.PenType == PenType.SolidColor)
            {
                Color color = pen.Color;
                // Currently only support opaque color.
                if (color.A < 255)
                {
                    color = AlphaBlend(color, Color.FromArgb(255, 255, 255, 255));
                }

                mGraphicStateWriter.WriteColor(color, true);
            }

            // Pen Width
            mGraphicStateWriter.WriteLineWidth(pen.Width < 0 ? 0 : pen.Width * 20);

            // End Caps
            int lineCap = (int)PclGraphicWriter.GetLineCapStyle(pen);
            mGraphicStateWriter.WriteLineCap(lineCap);

            // Line Join
            int lineJoin = (int)PclGraphicWriter.GetLineJoinStyle(pen);
            mGraphicStateWriter.WriteLineJoin(lineJoin);

            // The miter limit is written only for Miter joins.
            if (pen.LineJoin == LineJoin.Miter)
            {
                mGraphicStateWriter.WriteMiterLimit(pen.MiterLimit);
            }

            // Line Dash Pattern
            if (pen.DashStyle != DashStyle.Solid)
            {
                // Note: Nothing should be written when DashCaps equals to ButtCap or DashStyle equals to Solid
                // because Solid Line is default in PCL
                int dashCap = 0;
                // With a butt line cap, the dash cap (round or butt) is written over it; a
                // non-butt line cap is kept as it is.
                if (lineCap == (int)PclLineCapAttrValueType.ButtCap)
                {
                    dashCap = (int)GetDashCapStyle(pen);
                    mGraphicStateWriter.WriteLineCap(dashCap);
                }

                if (pen.DashPattern != null && pen.DashPattern.Length > 0)
                {
                    // isCaps is true when either the line cap or the dash cap is not butt. It
                    // tells AdjustDashPattern to shorten dashes and lengthen gaps by one pen
                    // width.
                    bool isCaps = (lineCap != (int)PclLineCapAttrValueType.ButtCap) || (dashCap != (int)PclLineCapAttrValueType.ButtCap);
                    float[] dashArray = GetDashArray(pen, isCaps);
                    // The offset gets the same ×20 scale as the width, but not the pen-width
                    // factor used for the pattern entries.
                    mGraphicStateWriter.WriteDashPattern(dashArray, pen.DashOffset * 20);
                }
            }
        }

        private static PclLineCapAttrValueType GetLineCapStyle(AsposePen pen)
        {
            // The start cap wins when it is round, square or triangle; otherwise the end cap
            // decides. For example, a Flat start with a Round end gives RoundCap, and anything
            // else gives ButtCap.
            switch (pen.StartCap)
            {
                case LineCap.Round:
                    return PclLineCapAttrValueType.RoundCap;
                case LineCap.Square:
                    return PclLineCapAttrValueType.SquareCap;
                case LineCap.Triangle:
                    return PclLineCapAttrValueType.TriangleCap;
                default:
                    switch (pen.EndCap)
                    {
                        case LineCap.Round:
                            return PclLineCapAttrValueType.RoundCap;
                        case LineCap.Square:
                            return PclLineCapAttrValueType.SquareCap;
                        case LineCap.Triangle:
                            return PclLineCapAttrValueType.TriangleCap;
                    }
                    return PclLineCapAttrValueType.ButtCap;
            }
        }

        private static PclLineJoinAttrValueType GetLineJoinStyle(AsposePen pen)
        {
            switch (pen.LineJoin)
            {
                case LineJoin.Round:
                    return PclLineJoinAttrValueType.RoundJoin;
                case LineJoin.Bevel:
                    return PclLineJoinAttrValueType.BevelJoin;
                case LineJoin.Miter:
                    return PclLineJoinAttrValueType.MiterJoin;
                default:
                    // Joins outside these three, such as MiterClipped, map to NoJoin.
                    return PclLineJoinAttrValueType.NoJoin;
            }
        }

        private static PclLineCapAttrValueType GetDashCapStyle(AsposePen pen)
        {
            switch (pen.DashCap)
            {
                case DashCap.Round:
                    return PclLineCapAttrValueType.RoundCap;
                default:
                    // Only a round dash cap is kept; every other dash cap becomes ButtCap.
                    return PclLineCapAttrValueType.ButtCap;
            }
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal static float[] GetDashArray(AsposePen pen, bool isCaps)
        {
            // PCL base line width is 72/300 Inch, WMF is 0.05mm. The scale is 0.05/(25.4 * 72/300) = 1/20.
            // So the scale is the equal to 20 * PenWidth.
            float[] dashArray;
            switch (pen.DashStyle)
            {
                case DashStyle.Solid:
                    dashArray = gDashPatternSolid;
                    break;
                case DashStyle.Dash:
                    dashArray = gDashPatternDash;
                    break;
                case DashStyle.Dot:
                    dashArray = gDashPatternDot;
                    break;
                case DashStyle.DashDot:
                    dashArray = gDashPatternDashDot;
                    break;
                case DashStyle.DashDotDot:
                    dashArray = gDashPatternDashDotDot;
                    break;
                case DashStyle.Custom:
                    dashArray = pen.DashPattern;
                    break;
                default:
                    throw PalInternal.BuildCellsException(ExceptionType.InvalidData, "Unknown dash style.");
            }

            // Cloned so scaling never alters the shared static arrays or the pen's own
            // DashPattern.
            dashArray = dashArray.Clone() as float[];
            AdjustDashPattern(pen, dashArray, isCaps);
            return dashArray;
        }

        private static void AdjustDashPattern(AsposePen pen, float[] dashPattern, bool isCaps)
        {
            // Round cap will change the gap and the dash
            // Even index is Dash
            // Odd index is Gap
            float penWidth = Math.Max(pen.Width * 20, 1);
            // Example: Dash {3, 1} with pen width 0.5 gives a factor of 10, so it becomes {20, 20}
            // with caps and {30, 10} without. Dot with caps gets a zero-length dash, leaving only
            // the caps. Widths up to 0.05 use a factor of 1.
            for (int i = 0; i < dashPattern.Length; i++)
            {
                if (MiscUtil.IsOdd(i))
                {
                    float scale = dashPattern[i]; 
                    // Round cap will change the gap and the dash
                    if (isCaps) scale++;
                    dashPattern[i] = scale * penWidth;
                }
                else
                {
                    float scale=dashPattern[i];
                    if (isCaps) scale--;
                    dashPattern[i] = scale * penWidth;
                }
            }
        }

        internal static Color AlphaBlend(Color foreColor, Color backColor)
        {
            // The result is always opaque and backColor's alpha is ignored; a fully transparent
            // foreColor returns backColor's RGB.
            double foreAlpha = ((double)foreColor.A)/255;
            double backAlpha = 1 - foreAlpha;

            int red = (int)Math.Round(foreColor.R * foreAlpha + backColor.R * backAlpha);
            int green = (int)Math.Round(foreColor.G * foreAlpha + backColor.G * backAlpha);
            int blue = (int)Math.Round(foreColor.B * foreAlpha + backColor.B * backAlpha);

            return Color.FromArgb(255, red, green, blue);
        }
    }
}
