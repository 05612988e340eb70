/*
 * Computes the fill color of a cell under a two- or three-point color scale and wraps it in a
 * one-path canvas for rendering. Each computation evaluates the scale's Max, Min and, for three
 * points, Mid thresholds through a relation-info provider. It then maps the cell value to a
 * fraction d between the colors of the bracketing thresholds and interpolates each RGB channel
 * linearly. GetOutput picks the two- or three-point canvas path from HasMidCfvo, while the
 * Color-returning overloads give the color alone and treat out-of-range values their own way.
 */
using System.Collections;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.FormulaModel;

using Aspose.Cells.Rendering;

namespace Aspose.Cells.StyleObject
{
    using System.Drawing.Imaging;
    using Aspose.Cells.Internal.Rendering;

    /// <summary>
    /// Fills a cell by a color scale rule; the cell value and relation info are passed to the base
    /// constructor.
    /// </summary>
    internal class ColorScaledStyle : IConditionFormatStyle
    {
        internal ColorScale m_ColorScale;

        public ColorScaledStyle(FormulaCalcRelInfo relInfo, double cellValue, ColorScale colorScale)
            : base(relInfo, cellValue)
        {
            m_ColorScale = colorScale;
        }

        /// <summary>
        /// The owning FormatCondition is read from the color scale's _fc, not stored here.
        /// </summary>
        internal override FormatCondition Parent
        {
            get
            {
                return m_ColorScale._fc;
            }
        }

        /// <summary>
        /// Two-point color for the cell. If Max or Min does not evaluate to a number, d stays 0 and
        /// the result is the min color made opaque. Equal thresholds act as a step: a cell at or
        /// above them gets the max RGB, and one below gets the min RGB. Otherwise, values at or
        /// above max or below min return those colors as stored, with their own alpha.
        /// </summary>
        internal System.Drawing.Color Get2ColorScaled()
        {
            IFormulaCalcRelInfoProvider relInfoProvider = GetRelInfoProvider();

            double d = 0f;
            System.Drawing.Color maxColor = m_ColorScale.MaxColor;
            System.Drawing.Color minColor = m_ColorScale.MinColor;
            IFormulaCalcNode node = m_ColorScale.MaxCfvo.GetCalculatedValue(relInfoProvider);
            if (node.IsNumericNode)
            {
                double maxValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                node = m_ColorScale.MinCfvo.GetCalculatedValue(relInfoProvider);
                if (node.IsNumericNode)
                {
                    double minValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                    if (maxValue == minValue)
                    {
                        if (m_CellValue >= maxValue)
                            d = 1;
                        else
                            d = 0;
                    }
                    else
                    {
                        if (m_CellValue >= maxValue)
                        {
                            relInfoProvider.Dispose();
                            return maxColor;
                        }
                        if (m_CellValue < minValue)
                        {
                            relInfoProvider.Dispose();
                            return minColor;
                        }
                        // Linear fraction: with min 0, max 100 and cell 25, d is 0.25, so a min
                        // color (255, 0, 0) and max color (0, 0, 255) blend to (191, 0, 63) after
                        // truncation. The float cast keeps d at single precision.
                        d = (float)((m_CellValue - minValue) / (maxValue - minValue));
                    }
                }
            }

            relInfoProvider.Dispose();

            int A = (int)((maxColor.A - minColor.A) * d + minColor.A);
            int R = (int)((maxColor.R - minColor.R) * d + minColor.R);
            R = CheckR(R);
            int G = (int)((maxColor.G - minColor.G) * d + minColor.G);
            G = CheckR(G);
            int B = (int)((maxColor.B - minColor.B) * d + minColor.B);
            B = CheckR(B);

            // The blended color is always opaque, whatever the alphas of the end colors.
            System.Drawing.Color newColor = System.Drawing.Color.FromArgb(255, R, G, B);
            return newColor;
        }

        /// <summary>
        /// A negative channel is mirrored to its absolute value rather than set to 0, and anything
        /// over 255 becomes 255.
        /// </summary>
        internal static int CheckR(int r)
        {
            if (r < 0)
            {
                r = -r;
            }
            if (r > 255)
            {
                r = 255;
            }
            return r;
        }

        /// <summary>
        /// Three-point version: the cell is placed in the lower half (Min to Mid) or the upper half
        /// (Mid to Max), the far end color is swapped for the mid color, and two-point
        /// interpolation runs on that half.
        /// </summary>
        internal System.Drawing.Color Get3ColorScaled()
        {
            double d = 0;
            System.Drawing.Color maxColor = m_ColorScale.MaxColor;
            System.Drawing.Color minColor = m_ColorScale.MinColor;

            IFormulaCalcRelInfoProvider relInfoProvider = GetRelInfoProvider();

            IFormulaCalcNode node = m_ColorScale.MaxCfvo.GetCalculatedValue(relInfoProvider);
            if (node.IsNumericNode)
            {
                double maxValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                node = m_ColorScale.MinCfvo.GetCalculatedValue(relInfoProvider);
                if (node.IsNumericNode)
                {
                    double minValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                    node = m_ColorScale.MidCfvo.GetCalculatedValue(relInfoProvider);
                    if (node.IsNumericNode)
                    {
                        double midValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                        // At or above mid, the lower color becomes the mid color, unless mid, min
                        // and the cell are all equal; minValue moves to mid only when mid lies
                        // strictly between min and max. With min 0, mid 50, max 100 and cell 75,
                        // the range is 50..100 and d is 0.5 between the mid and max colors.
                        if (m_CellValue >= midValue)
                        {
                            if (midValue != minValue || m_CellValue != minValue)
                            {
                                minColor = m_ColorScale.MidColor;
                                if (midValue > minValue && midValue < maxValue)
                                {
                                    minValue = midValue;
                                }
                            }
                        }
                        else
                        {
                            // Below mid, the upper end becomes the mid color, and maxValue drops
                            // to mid when mid is below max. Cell 20 in the same 0/50/100 scale
                            // gives d 0.4 between the min and mid colors.
                            if (midValue < maxValue)
                                maxValue = midValue;
                            maxColor = m_ColorScale.MidColor;
                        }
                        if (m_CellValue < minValue)
                        {
                            relInfoProvider.Dispose();
                            return minColor;
                        }
                        if (m_CellValue > maxValue)
                        {
                            relInfoProvider.Dispose();
                            return maxColor;
                        }
                        // After narrowing, equal ends give the upper color when mid is not above
                        // them, and the lower color otherwise.
                        if (maxValue == minValue)
                        {
                            if (midValue <= maxValue)
                                d = 1;
                            else
                                d = 0;
                        }
                        else
                            d = (float)((m_CellValue - minValue) / (maxValue - minValue));
                    }
                }
            }

            relInfoProvider.Dispose();

            int A = (int)((maxColor.A - minColor.A) * d + minColor.A);
            int R = (int)((maxColor.R - minColor.R) * d + minColor.R);
            int G = (int)((maxColor.G - minColor.G) * d + minColor.G);
            int B = (int)((maxColor.B - minColor.B) * d + minColor.B);
            System.Drawing.Color newColor = System.Drawing.Color.FromArgb(255, R, G, B);
            return newColor;
        }

        /// <summary>
        /// Unlike the color overload, values outside the bounds get no early return; d is clamped
        /// to 0..1 here instead.
        /// </summary>
        private GarmenixCanvas Get2ColorScaled(RectangleF boundBox, double[] scale, TextAlignmentType alignment)
        {
            // Uses the same thresholds and fraction as the Color overload, then paints the color
            // over boundBox.
            double d = 0;

            IFormulaCalcRelInfoProvider relInfoProvider = GetRelInfoProvider();

            IFormulaCalcNode node = m_ColorScale.MaxCfvo.GetCalculatedValue(relInfoProvider);
            if (node.IsNumericNode)
            {
                double maxValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                node = m_ColorScale.MinCfvo.GetCalculatedValue(relInfoProvider);
                if (node.IsNumericNode)
                {
                    double minValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                    if (maxValue == minValue)
                    {
                        if (m_CellValue >= maxValue) d = 1;
                        else d = 0;
                    }
                    else
                    {
                        d = (float)((m_CellValue - minValue) / (maxValue - minValue));
                        if (d < 0) d = 0;
                        if (d > 1) d = 1;
                    }
                }
            }

            relInfoProvider.Dispose();

            int A = (int)((m_ColorScale.MaxColor.A - m_ColorScale.MinColor.A) * d + m_ColorScale.MinColor.A);
            int R = (int)((m_ColorScale.MaxColor.R - m_ColorScale.MinColor.R) * d + m_ColorScale.MinColor.R);
            int G = (int)((m_ColorScale.MaxColor.G - m_ColorScale.MinColor.G) * d + m_ColorScale.MinColor.G);
            int B = (int)((m_ColorScale.MaxColor.B - m_ColorScale.MinColor.B) * d + m_ColorScale.MinColor.B);
            System.Drawing.Color newColor = System.Drawing.Color.FromArgb(255, R, G, B);

            // Builds a canvas holding one path the size of boundBox, filled with a solid brush of
            // the scale color; any exception while building it yields null.
            try
            {
                GarmenixCanvas m_Style = new GarmenixCanvas();
                GarmenixPath apath = new GarmenixPath(boundBox);
                apath.Brush = new System.Drawing.SolidBrush(newColor);
                m_Style.Add(apath);
                return m_Style;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Canvas form of the three-point scale. The out-of-range checks use the original Max and
        /// Min before any narrowing: above max gives the max color and below min gives the min
        /// color, both made opaque. Only in-range values pick a half and interpolate as in the
        /// Color overload.
        /// </summary>
        private GarmenixCanvas Get3ColorScaled(RectangleF boundBox, double[] scale, TextAlignmentType alignment)
        {
            // Stays Color.Empty when any of the three thresholds is not numeric, and the brush is
            // then built from that empty color.
            System.Drawing.Color tempColor = System.Drawing.Color.Empty;
            IFormulaCalcRelInfoProvider relInfoProvider = GetRelInfoProvider();

            IFormulaCalcNode node = m_ColorScale.MaxCfvo.GetCalculatedValue(relInfoProvider);
            if (node.IsNumericNode)
            {
                double maxValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                node = m_ColorScale.MinCfvo.GetCalculatedValue(relInfoProvider);
                if (node.IsNumericNode)
                {
                    double minValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                    node = m_ColorScale.MidCfvo.GetCalculatedValue(relInfoProvider);
                    if (node.IsNumericNode)
                    {
                        double midValue = ((FormulaCalcNodeDouble)node).DoubleValue;
                        System.Drawing.Color largerColor = m_ColorScale.MaxColor;
                        System.Drawing.Color smallerColor = m_ColorScale.MinColor;
                        if (m_CellValue > maxValue)
                            tempColor = System.Drawing.Color.FromArgb(255, largerColor);
                        else if (m_CellValue < minValue)
                            tempColor = System.Drawing.Color.FromArgb(255, smallerColor);
                        else
                        {
                            if (m_CellValue >= midValue)
                            {
                                if (midValue != minValue || m_CellValue != minValue)
                                {
                                    smallerColor = m_ColorScale.MidColor;
                                    if (midValue > minValue && midValue < maxValue)
                                    {
                                        minValue = midValue;
                                    }
                                }
                            }
                            else
                            {
                                largerColor = m_ColorScale.MidColor;
                                if (midValue < maxValue)
                                    maxValue = midValue;
                            }
                            double d;
                            if (maxValue == minValue)
                            {
                                if (midValue <= maxValue) d = 1;
                                else d = 0;
                            }
                            else d = (float)((m_CellValue - minValue) / (maxValue - minValue));

                            int R = (int)((largerColor.R - smallerColor.R) * d + smallerColor.R);
                            int G = (int)((largerColor.G - smallerColor.G) * d + smallerColor.G);
                            int B = (int)((largerColor.B - smallerColor.B) * d + smallerColor.B);

                            tempColor = System.Drawing.Color.FromArgb(255, R, G, B);
                        }
                    }
                }
            }
            relInfoProvider.Dispose();

            try
            {
                GarmenixCanvas m_Style = new GarmenixCanvas();
                GarmenixPath apath = new GarmenixPath(boundBox);
                apath.Brush = new System.Drawing.SolidBrush(tempColor);
                m_Style.Add(apath);
                return m_Style;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Chooses the path by whether the scale has a mid threshold and passes on the vertical
        /// alignment. Exceptions from either path return null.
        /// </summary>
        public override GarmenixCanvas GetOutput(RectangleF boundBox, double[] scale, TextAlignmentType hAlignment, TextAlignmentType vAlignment)
        {
            ArrayList al = new ArrayList();
            try
            {
                if (!m_ColorScale.HasMidCfvo())
                {
                    return Get2ColorScaled(boundBox, scale, vAlignment);
                }
                return Get3ColorScaled(boundBox, scale, vAlignment);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for every color scale, so no HTML stream is produced here.
        /// </summary>
        public override ArrayList GetHtmlOutputStream(RectangleF boundBox)
        {
            return null;
        }

        public override bool IsShowValue()
        {
            return true;
        }
    }
}
