/*
 * Two size helpers: one converts centimeters to pixels at a vertical DPI, the other maps a CSS
 * font-stretch keyword to a spacing offset proportional to the font size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
    /// <summary>
    /// 向PDF格式转换
    /// </summary>
    internal class HtmlModelToPdf
    {
        static float CentimeterToPixel(float centimeter)
        {
            // DPI is read from a Graphics over a temporary 10x10 bitmap; at 96 DPI, 2.54 cm gives
            // 96 pixels.
            using (Graphics graphics = Graphics.FromImage(new Bitmap(10, 10)))
            {
                return centimeter * graphics.DpiY / 2.54f;
            }
        }

        internal static float FontStretchSize(string cssSize, float fontSize)
        {
            // Condensing keywords return negative offsets and expanding ones positive; e.g.
            // condensed at size 10 gives -2 and expanded gives 2. Normal and unknown keywords
            // return 0.
            switch (cssSize)
            {
                case "normal":
                    return 0;
                case "narrower":
                    return fontSize * 0.05f * -1;
                case "semi-condensed":
                    return fontSize * 0.1f * -1;
                case "condensed":
                    return fontSize * 0.2f * -1;
                case "ultra-condensed":
                    return fontSize * 0.4f * -1;
                case "extra-condensed":
                    return fontSize * 0.3f * -1;
                case "wider":
                    return fontSize * 0.05f;
                case "semi-expanded":
                    return fontSize * 0.1f;
                case "expanded":
                    return fontSize * 0.2f;
                case "extra-expanded":
                    return fontSize * 0.3f;
                case "ultra-expanded":
                    return fontSize * 0.4f;
            }
            return 0;
        }
    }
}
