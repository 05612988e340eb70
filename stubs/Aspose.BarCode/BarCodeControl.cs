// Stand-in for the barcode library's WinForms control (not served): the bars come from ZXing.Net,
// the control draws them with captions, code text, border and rotation, and saves or hands out
// the picture. Sizes are in millimetres (ImageUnit) at the given Resolution.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;
using ZXing.OneD;

namespace Aspose.BarCode.Windows.Forms
{
    public class BarCodeControl : Control
    {
        private string _codeText = string.Empty;
        private Symbology _symbology = Symbology.Code3of9;

        public BarCodeControl()
        {
            CaptionAbove = new Caption(string.Empty, false, StringAlignment.Center, 0f, Color.Black, Font);
            CaptionBelow = new Caption(string.Empty, false, StringAlignment.Center, 0f, Color.Black, Font);
            Resolution = new Resolution(96f, 96f, ResolutionMode.Printer);
            BorderMargins = new MarginsF(0f, 0f, 0f, 0f);
            ImageMargins = new MarginsF(0f, 0f, 0f, 0f);
            BarHeight = 10f;
            xDimension = 0.3f;
            BorderWidth = 0.1f;
            BorderColor = Color.Black;
            CodeColor = Color.Black;
            ImageUnit = GraphicsUnit.Millimeter;
            CodeLocation = CodeLocation.Below;
            CodeAlignment = StringAlignment.Center;
            Width2NarrowRatio = 3f;
            SupplementData = string.Empty;
            ResolutionPrinter = string.Empty;
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>The text to encode; text the symbology cannot encode is refused with an ArgumentException.</summary>
        public string CodeText
        {
            get { return _codeText; }
            set
            {
                string text = value ?? string.Empty;
                if (text.Length > 0)
                {
                    Encode(text, _symbology);
                }
                _codeText = text;
                Invalidate();
            }
        }

        public Symbology SymbologyType
        {
            get { return _symbology; }
            set { _symbology = value; Invalidate(); }
        }

        public RotationAngle RotationAngle { get; set; }
        public Caption CaptionAbove { get; set; }
        public Caption CaptionBelow { get; set; }
        public float BarHeight { get; set; }
        public float xDimension { get; set; }
        public float Width2NarrowRatio { get; set; }
        public Color BorderColor { get; set; }
        public BorderDashStyle BorderDashStyle { get; set; }
        public MarginsF BorderMargins { get; set; }
        public float BorderWidth { get; set; }
        public bool ShowBorder { get; set; }
        public bool CheckSumVisible { get; set; }
        public bool EnableCheckSum { get; set; }
        public Code128CodeSet Code128CodeSet { get; set; }
        public StringAlignment CodeAlignment { get; set; }
        public Color CodeColor { get; set; }
        public CodeLocation CodeLocation { get; set; }
        public float CodeTextSpace { get; set; }
        public MarginsF ImageMargins { get; set; }
        public GraphicsUnit ImageUnit { get; set; }
        public Resolution Resolution { get; set; }
        public string ResolutionPrinter { get; set; }
        public CodabarSymbol StartSymbolOfCodabar { get; set; }
        public CodabarSymbol StopSymbolOfCodabar { get; set; }
        public string SupplementData { get; set; }
        public float SupplementSpace { get; set; }

        /// <summary>The barcode picture as it is drawn and saved, rotated by RotationAngle.</summary>
        public Bitmap BitmapImage
        {
            get { return Render(); }
        }

        public void SaveImageAs(string fileName, ImageFormat format)
        {
            using (Bitmap bitmap = Render())
            {
                bitmap.Save(fileName, format);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Bitmap bitmap = Render())
            {
                float scale = Math.Min(1f, Math.Min((float)ClientSize.Width / bitmap.Width, (float)ClientSize.Height / bitmap.Height));
                e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width * scale, bitmap.Height * scale);
            }
        }

        private static bool[] Encode(string text, Symbology symbology)
        {
            OneDimensionalCodeWriter writer;
            BarcodeFormat format;
            switch (symbology)
            {
                case Symbology.Code128:
                    writer = new Code128Writer();
                    format = BarcodeFormat.CODE_128;
                    break;
                default:
                    writer = new Code39Writer();
                    format = BarcodeFormat.CODE_39;
                    break;
            }
            BitMatrix matrix;
            try
            {
                matrix = writer.encode(text, format, 0, 0, new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } });
            }
            catch (Exception ex)
            {
                throw new ArgumentException("The code text cannot be encoded as " + symbology + ": " + ex.Message, ex);
            }
            bool[] modules = new bool[matrix.Width];
            for (int x = 0; x < matrix.Width; x++)
            {
                modules[x] = matrix[x, 0];
            }
            return modules;
        }

        private float Pixels(float value, float dpi)
        {
            switch (ImageUnit)
            {
                case GraphicsUnit.Millimeter: return value * dpi / 25.4f;
                case GraphicsUnit.Inch: return value * dpi;
                case GraphicsUnit.Point: return value * dpi / 72f;
                default: return value;
            }
        }

        private Bitmap Render()
        {
            float dpiX = Resolution != null ? Resolution.DpiX : 96f;
            float dpiY = Resolution != null ? Resolution.DpiY : 96f;
            bool[] modules = _codeText.Length > 0 ? Encode(_codeText, _symbology) : new bool[0];
            int module = Math.Max(1, (int)Math.Round(Pixels(xDimension, dpiX)));
            int barHeight = Math.Max(1, (int)Math.Round(Pixels(BarHeight, dpiY)));
            Font font = Font ?? Control.DefaultFont;

            List<KeyValuePair<string, Font>> above = new List<KeyValuePair<string, Font>>();
            List<KeyValuePair<string, Font>> below = new List<KeyValuePair<string, Font>>();
            if (CaptionAbove != null && CaptionAbove.Visible) above.Add(new KeyValuePair<string, Font>(CaptionAbove.Text, CaptionAbove.Font ?? font));
            if (CodeLocation == CodeLocation.Above) above.Add(new KeyValuePair<string, Font>(_codeText, font));
            if (CodeLocation == CodeLocation.Below) below.Add(new KeyValuePair<string, Font>(_codeText, font));
            if (CaptionBelow != null && CaptionBelow.Visible) below.Add(new KeyValuePair<string, Font>(CaptionBelow.Text, CaptionBelow.Font ?? font));

            float scale = dpiY / 96f;
            int marginX = (int)Math.Round(Pixels(ImageMargins.Left, dpiX));
            int marginTop = (int)Math.Round(Pixels(ImageMargins.Top, dpiY));
            int marginBottom = (int)Math.Round(Pixels(ImageMargins.Bottom, dpiY));
            int border = ShowBorder ? (int)Math.Round(Pixels(BorderMargins.Left, dpiX)) : 0;
            int barsWidth = modules.Length * module;
            int width = barsWidth + 2 * (marginX + border);
            int height = barHeight + marginTop + marginBottom + 2 * border;
            List<float> lineHeights = new List<float>();
            using (Bitmap probe = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(probe))
            {
                foreach (KeyValuePair<string, Font> line in above) lineHeights.Add(g.MeasureString(line.Key ?? string.Empty, line.Value).Height * scale);
                foreach (KeyValuePair<string, Font> line in below) lineHeights.Add(g.MeasureString(line.Key ?? string.Empty, line.Value).Height * scale);
                foreach (KeyValuePair<string, Font> line in above) width = Math.Max(width, (int)Math.Ceiling(g.MeasureString(line.Key ?? string.Empty, line.Value).Width * scale) + 2 * border);
                foreach (KeyValuePair<string, Font> line in below) width = Math.Max(width, (int)Math.Ceiling(g.MeasureString(line.Key ?? string.Empty, line.Value).Width * scale) + 2 * border);
            }
            foreach (float h in lineHeights) height += (int)Math.Ceiling(h);
            width = Math.Max(width, 1);

            Bitmap bitmap = new Bitmap(width, height);
            bitmap.SetResolution(dpiX, dpiY);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush bars = new SolidBrush(CodeColor))
            {
                g.Clear(BackColor);
                g.PageUnit = GraphicsUnit.Pixel;
                float y = border + marginTop;
                int index = 0;
                foreach (KeyValuePair<string, Font> line in above)
                {
                    DrawLine(g, line, CaptionAbove, width, ref y, lineHeights[index++], scale);
                }
                int x0 = (width - barsWidth) / 2;
                for (int i = 0; i < modules.Length; i++)
                {
                    if (modules[i]) g.FillRectangle(bars, x0 + i * module, y, module, barHeight);
                }
                y += barHeight;
                foreach (KeyValuePair<string, Font> line in below)
                {
                    DrawLine(g, line, CaptionBelow, width, ref y, lineHeights[index++], scale);
                }
                if (ShowBorder)
                {
                    using (Pen pen = new Pen(BorderColor, Math.Max(1f, Pixels(BorderWidth, dpiX))))
                    {
                        g.DrawRectangle(pen, 0, 0, width - 1, height - 1);
                    }
                }
            }
            switch (RotationAngle)
            {
                case RotationAngle.Rotate90: bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                case RotationAngle.Rotate180: bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                case RotationAngle.Rotate270: bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
            }
            return bitmap;
        }

        private void DrawLine(Graphics g, KeyValuePair<string, Font> line, Caption caption, int width, ref float y, float lineHeight, float scale)
        {
            bool isCaption = caption != null && !ReferenceEquals(line.Key, _codeText) && caption.Text == line.Key;
            using (Font font = new Font(line.Value.FontFamily, line.Value.SizeInPoints * 96f / 72f * scale, line.Value.Style, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(isCaption ? caption.ForeColor : CodeColor))
            using (StringFormat format = new StringFormat { Alignment = isCaption ? caption.TextAlign : CodeAlignment })
            {
                g.DrawString(line.Key ?? string.Empty, font, brush, new RectangleF(0, y, width, lineHeight), format);
            }
            y += lineHeight;
        }
    }
}
