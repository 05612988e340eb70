/*
 * Builds a brush for a chart area within a given rectangle. If the area has a fill format, the
 * rectangle becomes a path that the fill format turns into a brush; otherwise a solid brush is
 * made from the area's foreground or background color. One overload scales the color by a factor.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.Rendering
{
	internal struct AreaHelperChart2003
    {

        public static Brush GetAreaBrush(AreaRender2003 area, RectangleF rect)
        {
            // Passes false, so the foreground color is used when there is no fill format.
            return GetAreaBrush(area, rect, false);
        }

        public static Brush GetAreaBrush(AreaRender2003 area, RectangleF rect, bool isUsingBgColor)
        {
            Brush b = null;

            if (area.IsFillFormat)
            {
                GraphicsPath gp = new GraphicsPath();
                gp.AddRectangle(rect);
                b = area.FillFormatInternal.GetBrush(gp, isUsingBgColor, 1f);
            }
            else
            {
                if (isUsingBgColor)
                {
                    b = new SolidBrush(area.BackgroundColor);
                }
                else
                {
                    b = new SolidBrush(area.ForegroundColor);
                }


            }

            return b;
        }

        public static Brush GetAreaBrush(AreaRender2003 area, RectangleF rect, float colorGene)
        {
            Brush b = null;

            if (area.IsFillFormat)
            {
                GraphicsPath gp = new GraphicsPath();
                gp.AddRectangle(rect);
                b = area.FillFormatInternal.GetBrush(gp, false, colorGene);
            }
            else
            {

                // Each channel is scaled and truncated, e.g. red 200 with factor 0.5 gives 100;
                // the three-channel overload makes the color fully opaque.
                Color c = Color.FromArgb(
                 (int)(PalColorUtil.GetR(area.ForegroundColor) * colorGene),
                 (int)(PalColorUtil.GetG(area.ForegroundColor) * colorGene),
                 (int)(PalColorUtil.GetB(area.ForegroundColor) * colorGene));

                // An empty foreground color stays empty instead of taking the opaque color built
                // above.
                if (PalColorUtil.IsEmpty(area.ForegroundColor))
                {
                    c = Color.Empty;
                }

                b = new SolidBrush(c);
            }

            return b;
        }
    }
}
