// Stand-in for the PDF library "DraneZo": small value types, enums, exceptions and the licence.
using System;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace DraneZo
{
    /// <summary>The licence: this stand-in has no valid licence, so every licence is refused.</summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("The license is not valid: " + licenseName);
        }

        public void SetLicense(Stream licenseStream)
        {
            throw new InvalidOperationException("The license is not valid.");
        }
    }

    public class PdfException : Exception
    {
        public PdfException(string message) : base(message) { }
        public PdfException(string message, Exception inner) : base(message, inner) { }
    }

    public class InvalidPasswordException : PdfException
    {
        public InvalidPasswordException(string message) : base(message) { }
    }

    public class InvalidPdfFileFormatException : PdfException
    {
        public InvalidPdfFileFormatException(string message, Exception inner) : base(message, inner) { }
    }

    public enum Rotation
    {
        None = 0,
        on0 = 0,
        on90 = 1,
        on180 = 2,
        on270 = 3,
        on360 = 4,
    }

    public enum HorizontalAlignment { None, Left, Center, Right, Justify, FullJustify }

    public enum VerticalAlignment { None, Top, Center, Bottom }

    [Flags]
    public enum Permissions
    {
        PrintDocument = 1 << 2,
        ModifyContent = 1 << 3,
        ExtractContent = 1 << 4,
        ModifyTextAnnotations = 1 << 5,
        FillForm = 1 << 8,
        ExtractContentWithDisabilities = 1 << 9,
        AssembleDocument = 1 << 10,
        PrintingQuality = 1 << 11,
    }

    public enum CryptoAlgorithm { RC4x40, RC4x128, AESx128, AESx256 }

    public enum SaveFormat { Pdf, Doc, DocX, Html, Excel, Pptx, TeX, Xps, Svg, Epub, MobiXml, Xml }

    public class Rectangle
    {
        public Rectangle(double llx, double lly, double urx, double ury)
        {
            LLX = llx; LLY = lly; URX = urx; URY = ury;
        }

        public double LLX { get; set; }
        public double LLY { get; set; }
        public double URX { get; set; }
        public double URY { get; set; }
        public double Width => URX - LLX;
        public double Height => URY - LLY;

        internal static Rectangle From(PdfRectangle r) => new Rectangle(r.X1, r.Y1, r.X2, r.Y2);
        internal PdfRectangle ToPdf() => new PdfRectangle(new XPoint(LLX, LLY), new XPoint(URX, URY));
    }

    public sealed class Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public sealed class PageSize
    {
        public PageSize(float width, float height) { Width = width; Height = height; }
        public float Width { get; set; }
        public float Height { get; set; }
        public static PageSize A3 => new PageSize(842, 1190);
        public static PageSize A4 => new PageSize(595, 842);
        public static PageSize A5 => new PageSize(420, 595);
        public static PageSize PageLetter => new PageSize(612, 792);
    }

    public sealed class Color
    {
        internal readonly byte A, R, G, B;
        Color(byte a, byte r, byte g, byte b) { A = a; R = r; G = g; B = b; }

        public static Color FromArgb(int a, int r, int g, int b) => new Color((byte)a, (byte)r, (byte)g, (byte)b);
        public static Color FromArgb(int r, int g, int b) => new Color(255, (byte)r, (byte)g, (byte)b);
        public static Color FromRgb(System.Drawing.Color c) => new Color(c.A, c.R, c.G, c.B);
        public static Color FromRgb(double r, double g, double b) => new Color(255, (byte)(r * 255), (byte)(g * 255), (byte)(b * 255));
        public static Color Black => FromArgb(0, 0, 0);
        public static Color White => FromArgb(255, 255, 255);
        public static Color Red => FromArgb(255, 0, 0);
        public static Color Blue => FromArgb(0, 0, 255);
        public static Color Gray => FromArgb(128, 128, 128);
        public static Color Transparent => FromArgb(0, 255, 255, 255);

        internal XColor ToXColor() => XColor.FromArgb(A, R, G, B);
        public System.Drawing.Color ToRgb() => System.Drawing.Color.FromArgb(A, R, G, B);
    }

    public sealed class Watermark
    {
        public Watermark(System.Drawing.Image image, Rectangle position)
        {
            Image = image; Position = position;
        }

        public System.Drawing.Image Image { get; }
        public Rectangle Position { get; }
        public bool Available => Image != null;
    }

    internal static class ImageData
    {
        /// <summary>A picture for PDFsharp; formats it can't read are first made PNG with System.Drawing.</summary>
        internal static PdfSharp.Drawing.XImage ToXImage(byte[] data)
        {
            bool jpeg = data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8;
            bool png = data.Length > 4 && data[0] == 0x89 && data[1] == (byte)'P';
            if (!jpeg && !png)
            {
                using (var src = new MemoryStream(data))
                using (var bmp = new System.Drawing.Bitmap(src))
                {
                    var ms = new MemoryStream();
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    data = ms.ToArray();
                }
            }
            return PdfSharp.Drawing.XImage.FromStream(new MemoryStream(data));
        }
    }
}

namespace DraneZo.Operators
{
    /// <summary>Content-stream operators: the applications only import the namespace.</summary>
    internal static class OperatorNames { }
}
