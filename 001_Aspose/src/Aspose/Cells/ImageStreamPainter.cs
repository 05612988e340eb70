/*
 * Paints an image held in a memory stream into a drawing element at a given point. Without a crop
 * it paints the whole image at the target size. With a crop it clips to the source rectangle and
 * stretches it so that rectangle fills the target size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Aspose.Cells
{
    internal sealed class ImageStreamPainter : ShapeRenderer8
    {
        private MemoryStream imageStream;

        private RectangleF sourceRect;

        private SizeF size;

        public ImageStreamPainter(MemoryStream stream, RectangleF crop, SizeF imageSize)
        {
            sourceRect = crop;
            OffsetX = imageSize.Height;
            OffsetY = imageSize.Width;
            OffsetZ = OffsetX;
            imageStream = stream;
            size = imageSize;
        }

        [BoolFlag(true)]
        public override void Paint(DrawingElement target, PointF origin)
        {
            // origin is taken as the bottom-left corner, so subtracting size.Height gives the
            // top-left corner where drawing starts.
            PointF topLeft = new PointF(origin.X, origin.Y - size.Height);
            if (sourceRect.IsEmpty)
            {
                RenderRequest request = RenderRequest.azqg(topLeft, size, imageStream);
                target.ahqk(request);
                return;
            }
            // The image is decoded only to read its pixel dimensions, which are converted to
            // points at the current DPI; it is disposed in the finally block.
            Image image = Image.FromStream(imageStream);
            try
            {
                float width = (float)UnitConverter2.PixelsToPointsAtDpi(image.Width, DpiHelper.GetDpi());
                float height = (float)UnitConverter2.PixelsToPointsAtDpi(image.Height, DpiHelper.GetDpi());
                RenderRequest imageRequest = RenderRequest.azqg(new PointF(0f, 0f), new SizeF(width, height), imageStream);
                DrawingElement outer = new DrawingElement();
                outer.SetTransform(new Matrix(1f, 0f, 0f, 1f, topLeft.X, topLeft.Y));
                DrawingElement inner = new DrawingElement();
                inner.SetClip(FilledShape.qks(sourceRect));
                // Scale and Translate both prepend by default, so points are first shifted by
                // minus the crop origin and then scaled. The crop's corner lands at 0,0, and a
                // crop 200 wide painted into a width of 100 is scaled by 0.5.
                Matrix matrix = new Matrix();
                matrix.Scale(size.Width / sourceRect.Width, size.Height / sourceRect.Height);
                matrix.Translate(0f - sourceRect.X, 0f - sourceRect.Y);
                inner.SetTransform(matrix);
                inner.ahqk(imageRequest);
                outer.ahqk(inner);
                target.ahqk(outer);
            }
            finally
            {
                ((System.IDisposable)image)?.Dispose();
            }
        }
    }
}
