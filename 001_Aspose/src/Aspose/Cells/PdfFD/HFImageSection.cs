/*
 * Places one header/footer picture on the canvas with its bottom edge on the line's baseline. The
 * full picture height serves as the baseline height, so the image sits wholly above the baseline.
 * Without a crop, the image is added directly at ImageSize. With a crop, the full image is drawn
 * at its natural point size inside a clip to the crop rectangle, scaled so the cropped part fills
 * ImageSize and moved to the target location.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.PdfFD
{
    internal class HFImageSection : HFSection
    {
        private MemoryStream ImageStream;
        private RectangleF SrcCrop;
        private SizeF ImageSize;
        public HFImageSection(MemoryStream ms, RectangleF srcCrop, SizeF size)
        {
            SrcCrop = srcCrop;
			Height = size.Height;
			Width = size.Width;
			BaselineHeight = Height;
			ImageStream = ms;
            ImageSize = size;
        }
		[JavaThrows(true)]
        public override void Render(GarmenixCanvas page, PointF origin)
        {
            // origin.Y is the baseline, so the top-left corner is one image height above it.
            PointF location = new PointF(origin.X, origin.Y - ImageSize.Height);
            if (SrcCrop.IsEmpty)
            {
                GarmenixImage ap = GarmenixImage.FromStream(location, ImageSize, ImageStream);
                page.Add(ap);
            }
            else
            {
                using (System.Drawing.Image I = System.Drawing.Image.FromStream(ImageStream))
                {
                    float wPt = (float)ConvertUtilCore.PixelToPoint(I.Width, DPIUtil.GetDPI());
                    float hPt = (float)ConvertUtilCore.PixelToPoint(I.Height, DPIUtil.GetDPI());
                    GarmenixImage ap = GarmenixImage.FromStream(new PointF(0, 0), new SizeF(wPt, hPt), ImageStream);

                    GarmenixCanvas outerGroup = new GarmenixCanvas();
                    outerGroup.RenderTransform = new Matrix(1, 0, 0, 1, location.X, location.Y);
                    GarmenixCanvas innerGroup = new GarmenixCanvas();
                    innerGroup.Clip = GarmenixPath.CreateRectanglePath(SrcCrop);
                    Matrix matrix = new Matrix();

                    // Maps crop space onto the target: a point moves by minus the crop's corner
                    // and is then scaled, so a crop width of 140 against a target width of 70
                    // gives an x scale of 0.5.
                    matrix.Scale(ImageSize.Width / SrcCrop.Width, ImageSize.Height / SrcCrop.Height);
                    matrix.Translate(-SrcCrop.X, -SrcCrop.Y);

                    innerGroup.RenderTransform = matrix;

                    innerGroup.Add(ap);
                    outerGroup.Add(innerGroup);
                    page.Add(outerGroup);
                }
            }
        }
    }
}
