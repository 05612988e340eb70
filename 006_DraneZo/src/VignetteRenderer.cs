/*
 * Renders a radial vignette into a PNG raster: an ellipse-shaped path gradient fills a rectangle,
 * and the part outside the ellipse takes the first blend color. Drawing happens in a bitmap whose
 * origin is the area's corner, and the picture service places the image back at that corner.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal static class VignetteRenderer
{
    /// <summary>Create a radial gradients picture.</summary>
    /// <param name="pinPoint">The center point of the gradient.</param>
    /// <param name="transform">The transform matrix to apply.</param>
    /// <param name="interpolationColors">The list of colors that define the areas of the radial gradient.</param>
    /// <param name="pictureService">The picture service.</param>
    /// <param name="gradientArea">The area of the gradient.</param>
    /// <param name="opacity">The opacity of the brush.</param>
    /// <param name="gradientBorder">The limit of the gradient.</param>
    public static IRasterImage RenderVignette(PointF pinPoint, IPathBuilder4 transform, IColorSetting[] interpolationColors, IGraphicsFactory pictureService, RectangleF gradientArea, float opacity, RectangleF gradientBorder)
    {
        // Always true here, so the brush always receives the same origin shift as the paths below.
        bool applyAreaOffset = true;

        GraphicsPath area = new GraphicsPath();
        area.AddRectangle(gradientArea);

        GraphicsPath gradientAreaPath = new GraphicsPath();
        gradientAreaPath.AddEllipse(gradientBorder);
        PathGradientBrush gradientBrush = new PathGradientBrush(gradientAreaPath)
        {
            CenterPoint = pinPoint
        };
        gradientBrush.MultiplyTransform(DrawingConverter.ToMatrix(transform));
        gradientBrush.WrapMode = DrawingConverter.ToWrapMode(TileMode.Clamp);

        if (interpolationColors != null)
        {
            gradientBrush.InterpolationColors = DrawingConverter.ToColorBlend(interpolationColors);
        }

        using (area)
        using (gradientAreaPath)
        using (gradientBrush)
        using (var brushBitmap = new Bitmap((int)Math.Ceiling(gradientArea.Width), (int)Math.Ceiling(gradientArea.Height)))
        using (Graphics gradientGraphics = Graphics.FromImage(brushBitmap))
        using (MemoryStream picStream = new MemoryStream())
        {
            // Shifts everything by the area's corner so it lands at bitmap (0,0); an area at
            // (10,20) sized 100.4 by 50 gives a 101 by 50 bitmap with (10,20) drawn at its
            // top-left. A zero width or height makes the Bitmap constructor throw.
            var brushMatrix = new Matrix(1, 0, 0, 1, -gradientArea.X, -gradientArea.Y);
            area.Transform(brushMatrix);
            gradientAreaPath.Transform(brushMatrix);
            if (applyAreaOffset)
            {
                // Appended, so the shift comes after the caller's transform and the gradient stays
                // aligned with the moved paths.
                gradientBrush.MultiplyTransform(brushMatrix, MatrixOrder.Append);
            }
            brushMatrix.Dispose();

            // Paints only outside the ellipse with the first blend color, which GDI+ uses at the
            // path boundary, so corners beyond the gradient match its edge instead of staying
            // transparent.
            gradientGraphics.SetClip(gradientAreaPath, CombineMode.Exclude);
            using (var edgeBrush = new SolidBrush(gradientBrush.InterpolationColors.Colors[0]))
                gradientGraphics.FillPath(edgeBrush, area);

            gradientGraphics.ResetClip();

            gradientGraphics.FillPath(gradientBrush, area);

            brushBitmap.Save(picStream, System.Drawing.Imaging.ImageFormat.Png);
            var pictureBytes = picStream.ToArray();

            var pictureInfo = pictureService.CreateImage(pictureBytes);
            pictureInfo.SetLayout(TileMode.Clamp);
            pictureInfo.SetOpacity(opacity);
            // Places the image back at the area's top-left, undoing the earlier shift.
            pictureInfo.SetRegion(pictureService.SetMatrix(1, 0, 0, 1, gradientArea.X, gradientArea.Y));
            return pictureInfo;
        }
    }
}
