// Stand-in for the barcode library's value types and enums (not served): only the members its
// callers in this repo use. The drawing is done by BarCodeControl over ZXing.Net.
using System.Drawing;

namespace Aspose.BarCode
{
    public enum Symbology { Code3of9, Code128 }

    public enum RotationAngle { Zero_Degree, Rotate90, Rotate180, Rotate270 }

    public enum BorderDashStyle { Solid }

    public enum Code128CodeSet { CodeSetA }

    public enum CodeLocation { Below, Above, None }

    public enum ResolutionMode { Printer }

    public enum CodabarSymbol { A }

    public class Caption
    {
        public Caption(string text, bool visible, StringAlignment textAlign, float space, Color foreColor, Font font)
        {
            Text = text;
            Visible = visible;
            TextAlign = textAlign;
            Space = space;
            ForeColor = foreColor;
            Font = font;
        }

        public string Text { get; set; }
        public bool Visible { get; set; }
        public StringAlignment TextAlign { get; set; }
        public float Space { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
    }

    public class MarginsF
    {
        public MarginsF(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
    }

    public class Resolution
    {
        public Resolution(float dpiX, float dpiY, ResolutionMode mode)
        {
            DpiX = dpiX;
            DpiY = dpiY;
            Mode = mode;
        }

        public float DpiX { get; set; }
        public float DpiY { get; set; }
        public ResolutionMode Mode { get; set; }
    }
}
