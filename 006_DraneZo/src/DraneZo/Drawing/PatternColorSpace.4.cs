/*
 * Stores a color, a System.Drawing.RectangleF region and a boolean flag, each read and replaced
 * through its own pair of internal get and set methods with no checks.
 */
using System.Drawing;

namespace DraneZo.Drawing
{
    public abstract class PatternColorSpace
    {
        Color color;
        System.Drawing.RectangleF bbox;
        /// <summary>
        /// This flag backs IsEnabled and SetEnabled, and stays false until SetEnabled(true) is
        /// called.
        /// </summary>
        bool isCustom;

        internal Color GetColor()
        {
            return color;
        }

        internal void SetColor(Color val)
        {
            color = val;
        }

        internal System.Drawing.RectangleF GetRegion()
        {
            return bbox;
        }

        internal void SetRegion(System.Drawing.RectangleF val)
        {
            bbox = val;
        }

        internal bool IsEnabled()
        {
            return isCustom;
        }

        internal void SetEnabled(bool val)
        {
            isCustom = val;
        }

    }
}
