// Stand-in for the PDF library "DraneZo": stamps (text and image) drawn on a page with PDFsharp.
using System;
using System.IO;
using PdfSharp.Drawing;

namespace DraneZo
{
    public abstract class Stamp
    {
        public bool Background { get; set; }
        public double XIndent { get; set; }
        public double YIndent { get; set; }
        public double Opacity { get; set; } = 1;
        public double RotateAngle { get; set; }
        public Rotation Rotate { get; set; }
        public double Zoom { get; set; } = 1;
        public double ZoomX { get; set; } = 1;
        public double ZoomY { get; set; } = 1;
        public double Width { get; set; }
        public double Height { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }

        /// <summary>Natural size of the stamp's content in points.</summary>
        internal abstract XSize NaturalSize(XGraphics g);
        internal abstract void Draw(XGraphics g, XRect box);

        internal void Put(Page page)
        {
            using (var g = page.Graphics(Background))
            {
                var nat = NaturalSize(g);
                double w = Width > 0 ? Width : nat.Width * Zoom * ZoomX;
                double h = Height > 0 ? Height : nat.Height * Zoom * ZoomY;
                // The place is taken in the stored (unrotated) page, where the graphics draw.
                double pw = page.PdfPage.MediaBox.Width, ph = page.PdfPage.MediaBox.Height;
                double x, yTop;
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Left: x = LeftMargin; break;
                    case HorizontalAlignment.Center: x = (pw - w) / 2; break;
                    case HorizontalAlignment.Right: x = pw - w - RightMargin; break;
                    default: x = XIndent; break;
                }
                switch (VerticalAlignment)
                {
                    case VerticalAlignment.Top: yTop = TopMargin; break;
                    case VerticalAlignment.Center: yTop = (ph - h) / 2; break;
                    case VerticalAlignment.Bottom: yTop = ph - h - BottomMargin; break;
                    default: yTop = ph - YIndent - h; break; // YIndent is measured from the bottom
                }
                var state = g.Save();
                double angle = RotateAngle + (int)Rotate * 90;
                if (angle != 0)
                    g.RotateAtTransform(-angle, new XPoint(x + w / 2, yTop + h / 2));
                Draw(g, new XRect(x, yTop, w, h));
                g.Restore(state);
            }
        }
    }

    public sealed class TextStamp : Stamp
    {
        public TextStamp(string value)
        {
            Value = value;
            TextState = new Text.TextState();
        }

        public TextStamp(Facades.FormattedText formattedText) : this(formattedText.Text)
        {
            TextState.FontSize = formattedText.FontSize;
            TextState.ForegroundColor = Color.FromRgb(formattedText.TextColor);
            TextState.Font = Text.FontRepository.FindFont(formattedText.FontName);
        }

        public string Value { get; set; }
        public Text.TextState TextState { get; }

        internal override XSize NaturalSize(XGraphics g)
        {
            var s = g.MeasureString(Value ?? "", TextState.ToXFont());
            return new XSize(s.Width, s.Height);
        }

        internal override void Draw(XGraphics g, XRect box)
        {
            var font = TextState.ToXFont();
            var nat = NaturalSize(g);
            var c = TextState.ForegroundColor;
            var color = XColor.FromArgb((int)(c.A * Math.Max(0, Math.Min(1, Opacity))), c.R, c.G, c.B);
            var state = g.Save();
            if (nat.Width > 0 && nat.Height > 0 && (Math.Abs(box.Width - nat.Width) > 0.5 || Math.Abs(box.Height - nat.Height) > 0.5))
                g.ScaleAtTransform(box.Width / nat.Width, box.Height / nat.Height, box.TopLeft);
            g.DrawString(Value ?? "", font, new XSolidBrush(color), new XRect(box.X, box.Y, nat.Width, nat.Height), XStringFormats.TopLeft);
            g.Restore(state);
        }
    }

    public sealed class ImageStamp : Stamp
    {
        readonly byte[] data;

        public ImageStamp(string fileName)
        {
            data = File.ReadAllBytes(fileName);
        }

        /// <summary>The picture is read from the stream's start when the stamp is made.</summary>
        public ImageStamp(Stream image)
        {
            data = Engine.ReadAll(image);
        }

        public int Quality { get; set; } = 100;

        internal override XSize NaturalSize(XGraphics g)
        {
            using (var xi = ImageData.ToXImage(data))
                return new XSize(xi.PixelWidth, xi.PixelHeight);
        }

        internal override void Draw(XGraphics g, XRect box)
        {
            using (var xi = ImageData.ToXImage(Opacity < 1 ? Faded(data, Opacity) : data))
                g.DrawImage(xi, box);
        }

        /// <summary>The picture with its alpha scaled by the opacity (PNG).</summary>
        static byte[] Faded(byte[] data, double opacity)
        {
            using (var raw = new System.Drawing.Bitmap(new MemoryStream(data)))
            using (var src = new System.Drawing.Bitmap(raw))
            using (var bmp = new System.Drawing.Bitmap(src.Width, src.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (var gr = System.Drawing.Graphics.FromImage(bmp))
                {
                    var cm = new System.Drawing.Imaging.ColorMatrix { Matrix33 = (float)Math.Max(0, opacity) };
                    var ia = new System.Drawing.Imaging.ImageAttributes();
                    ia.SetColorMatrix(cm);
                    gr.DrawImage(src, new System.Drawing.Rectangle(0, 0, src.Width, src.Height), 0, 0, src.Width, src.Height, System.Drawing.GraphicsUnit.Pixel, ia);
                }
                var ms = new MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }
}
