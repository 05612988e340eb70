/*
 * Draws an OLE object as an icon on a fixed 96 by 72 white box: the object's resource image is
 * centred horizontally at the top, and its label is centred in the space below. The constructor
 * sets both resolutions of the passed options to 96, so the caller's options object is changed.
 * Graphics must be assigned before Render, which draws through it. Render draws nothing when
 * GetResourceImage returns null. FrameWidth is always 0 and IsPicture is always false.
 */
using System.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;
using System.IO;

namespace Aspose.Cells.Rendering
{
    class OleIconDrawing : ShapeDrawing
    {
        OleObject oleObject;
        ImageOrPrintOptions options;
        AbstractGraphics graphics;

        internal OleIconDrawing(OleObject oleObject, ImageOrPrintOptions options)
        {
            this.oleObject = oleObject;
            this.options = options;
            options.HorizontalResolution = 96;
            options.VerticalResolution = 96;
        }

        private bool m_IsCallByPdf = false;
        private bool m_IsExportShapeByRender = false;

        public AbstractGraphics Graphics
        {
            get { return graphics; }
            set { graphics = value; }
        }

        public bool IsCallByPdf
        {
            get { return m_IsCallByPdf; }
            set { m_IsCallByPdf = value; }
        }
        public bool IsExportShapeByRender
        {
            get { return m_IsExportShapeByRender; }
            set { m_IsExportShapeByRender = value; }
        }
        public int FrameWidth
        {
            get { return 0; }
        }
        public bool IsPicture
        {
            get { return false; }
        }

        public void Render()
        {
            byte[] imageData = oleObject.GetResourceImage();
            if (imageData == null) return;
            using (MemoryStream ms = new MemoryStream(imageData))
            {
                using (Image imageFromStream = Image.FromStream(ms))
                {
                    int width = 96;
                    int height = 72;
                    using (SolidBrush whiteBrush = new SolidBrush(Color.White))
                    {
                        graphics.FillRectangle(whiteBrush, new Rectangle(0, 0, width, height));
                    }
                    // For a 32-pixel-wide image the left edge is 48 - 16 = 32, which centres it in
                    // the 96-pixel box; an image wider than the box gets a negative x.
                    graphics.DrawImage(imageFromStream, width / 2 - imageFromStream.Width / 2, 0);
                    string str = oleObject.Label;
                    using (StringFormat strFormat = new StringFormat())
                    using (Font labelFont = new Font("Calibri", 11f))
                    using (SolidBrush blackBrush = new SolidBrush(Color.Black))
                    {
                        strFormat.Alignment = StringAlignment.Center;
                        // The label box starts 5 pixels below the image; with a 32-pixel-high
                        // image it is (5, 37, 96, 40).
                        graphics.DrawString(str, labelFont, blackBrush, new Rectangle(5, imageFromStream.Height + 5, width, height - imageFromStream.Height), strFormat);
                    }
                }
            }              
        }
    }
}
