/*
 * A plain data holder that pairs a font's name, size, style and Font object with an ArrayList.
 */
namespace Aspose.Cells
{
    internal class AutoFitterFontString
    {
        internal string FontName;
        internal float Size;
        internal System.Drawing.FontStyle FontStyle;
        internal Font Font;
        internal System.Collections.ArrayList Arrs = new System.Collections.ArrayList();
    }
}
