/*
 * Bakes translucent fills and images into opaque bitmaps by drawing the page up to a chosen target
 * and then compositing the target over that background. Every Visit override returns early once
 * `stopped` is set. VisitStyleStart sets it on reaching `targetElement`, and VisitImage sets it
 * after drawing `targetImage`, so Render draws only the content that comes before the target.
 * RenderFill picks FlattenSolid or FlattenTexture by brush type, and only for translucent fills.
 * Rasterize does the same for an image element. Callers must set the target fields before Render,
 * because the visit overrides read them while Render walks the tree.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class FlatteningVisitor : PageRenderer5
{
    /// <summary>
    /// Image at which Rasterize's render stops. It is drawn first and is included in the output.
    /// </summary>
    private ImageElement5 targetImage;
    /// <summary>
    /// Path whose style start stops the render. Compared by reference, not by equality.
    /// </summary>
    private PathElement targetElement;
    /// <summary>
    /// Once true, later visits are skipped. Only FlattenSolid resets it.
    /// </summary>
    private bool stopped;
    /// <summary>
    /// Set by VisitStyleStart so that the matching VisitStyleEnd still reaches the base after the
    /// target has set `stopped`.
    /// </summary>
    internal bool stylePending;

    public override void VisitSuppressed(AttributeElement element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitSuppressed(element);
    }

    public override void VisitContainerEnd(GroupElement2 element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitContainerEnd(element);
    }

    public override void VisitContainerStart(GroupElement2 element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitContainerStart(element);
    }

    public override void VisitSuppressed(LabelShape element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitSuppressed(element);
    }

    public override void VisitCheckbox(CheckboxState element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitCheckbox(element);
    }

    public override void VisitSuppressed(AnnotationElement element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitSuppressed(element);
    }

    public override void VisitText(TextElement element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitText(element);
    }

    public override void VisitSuppressed(BlendMode3 element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitSuppressed(element);
    }

    public override void VisitSuppressed(ResizableBox element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitSuppressed(element);
    }

    public override void VisitPage(ResizableBox element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitPage(element);
    }

    public override void VisitStyleEnd(PathElement element)
    {
        // Passes through when not stopped, or when a style start is still open. This lets the
        // target's own style start, which already reached the base, get its matching end once.
        if (this.stopped && !this.stylePending)
        {
            return;
        }
        this.stylePending = false;
        base.VisitStyleEnd(element);
    }

    public override void VisitPathEnd(PathBuilder7 element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitPathEnd(element);
    }

    public override void VisitPathStart(PathBuilder7 element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitPathStart(element);
    }

    public override void VisitStyleStart(PathElement element)
    {
        if (this.stopped)
        {
            return;
        }
        // The flag is set before calling base, so the target's style start still runs but its path
        // and children are skipped.
        if (object.ReferenceEquals(element, this.targetElement))
        {
            this.stopped = true;
        }
        this.stylePending = true;
        base.VisitStyleStart(element);
    }

    public override void VisitClip(BitmapElement element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitClip(element);
    }

    public override void VisitGroup(QuadShape element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitGroup(element);
    }

    public override void VisitImage(ImageElement5 element)
    {
        if (this.stopped)
        {
            return;
        }
        base.VisitImage(element);
        // The check comes after the base call, so the target image is part of the render and only
        // what follows it is cut off.
        if (object.ReferenceEquals(element, this.targetImage))
        {
            this.stopped = true;
        }
    }

    /// <summary>
    /// Does nothing for a null element, a missing fill, an opaque fill, or a brush type other than
    /// solid or texture.
    /// </summary>
    public void RenderFill(PathElement element)
    {
        if (element == null)
        {
            return;
        }
        if (element.GetFill() == null)
        {
            return;
        }
        if (!FlatteningVisitor.IsTranslucent(element.GetFill()))
        {
            return;
        }
        if (element.GetFill().GetBrushType() == BrushType.Solid)
        {
            this.FlattenSolid(element);
            return;
        }
        if (element.GetFill().GetBrushType() == BrushType.Texture)
        {
            this.FlattenTexture(element);
        }
    }

    private static bool IsTranslucent(BrushBase3 brush)
    {
        // A solid brush counts as translucent when its alpha is not 255 (alpha 128 gives true). A
        // texture counts as translucent only if its pixel format has alpha and its statistics
        // report transparent pixels. Every other brush type returns false.
        switch (brush.GetBrushType())
        {
            case BrushType.Solid:
                if (((ContextBinding)brush).GetSource().GetAlpha() != 255)
                {
                    return true;
                }
                return false;
            case BrushType.Texture:
                using (RasterCanvas canvas = new RasterCanvas(((ImageAsset)brush).GetImage()))
                {
                    if (!Image.IsAlphaPixelFormat(canvas.GetBitmap().PixelFormat))
                    {
                        return false;
                    }
                    return canvas.GetStatistics(false, false).HasTransparency();
                }
            default:
                return false;
        }
    }

    private void FlattenTexture(PathElement element)
    {
        ImageAsset texture = (ImageAsset)element.GetFill();
        using (RasterCanvas source = new RasterCanvas(texture, true))
        {
            // Returns early for an opaque texture, so the fill stays unchanged.
            if (!Image.IsAlphaPixelFormat(source.GetBitmap().PixelFormat))
            {
                return;
            }
            if (!source.GetStatistics(false, false).HasTransparency())
            {
                return;
            }
            this.targetElement = element;
            Element4 root = element;
            // Climbs to the root, which must be a ResizableBox. The `as` cast leaves null
            // otherwise, and the size calls below would then throw.
            for (; root.GetParent() != null; root = root.GetParent())
            {
            }

            ResizableBox page = root as ResizableBox;
            using (Bitmap bitmap = new Bitmap(page.GetRoundedWidth(), page.GetRoundedHeight()))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // Draws the page into `bitmap` up to the target's style start. The target and
                    // everything after it stay out of the background.
                    this.Render(page, graphics, bitmap);
                    TransformMatrix2 textureTransform = texture.GetTransform();
                    graphics.ResetTransform();
                    graphics.PageUnit = GraphicsUnit.Point;
                    graphics.PageScale = 1f;
                    TransformMatrix2 elementTransform = element.GetTransform();
                    Matrix matrix = MatrixConverter.ToMatrix(elementTransform);
                    Matrix textureMatrix = MatrixConverter.ToMatrix(textureTransform);
                    // Both matrices are inverted, so the canvas below maps page pixels back into
                    // texture space.
                    matrix.Invert();
                    textureMatrix.Invert();
                    // 0.75 and the 4/3 factor used further down are reciprocals. The path is
                    // shrunk here, and its bounds are scaled back afterwards.
                    float scale = 0.75f;
                    BoundsCalculator3 calculator = new BoundsCalculator3();
                    element.Accept((ElementVisitor)calculator);
                    GraphicsPath graphicsPath = calculator.GetPath();
                    graphicsPath.Transform(textureMatrix);
                    using (Matrix scaleMatrix = new Matrix(scale, 0f, 0f, scale, 0f, 0f))
                    {
                        graphicsPath.Transform(scaleMatrix);
                    }
                    TextureBrush textureBrush = (TextureBrush)BrushFactory.CreateBrush(element.GetFill(), true);
                    textureBrush.MultiplyTransform(textureMatrix);
                    textureBrush.ScaleTransform(scale, scale);
                    float minX = 0f;
                    float minY = 0f;
                    float maxX = 0f;
                    float maxY = 0f;
                    // With no path points the bounds stay zero, so the canvas width and height
                    // below become zero.
                    if (graphicsPath.PointCount > 0)
                    {
                        minX = graphicsPath.PathPoints[0].X;
                        minY = graphicsPath.PathPoints[0].Y;
                        maxX = minX;
                        maxY = minY;
                    }
                    for (int i = 0; i < graphicsPath.PointCount; i++)
                    {
                        PointF pointF = graphicsPath.PathPoints[i];
                        if (minX > pointF.X)
                        {
                            minX = pointF.X;
                        }
                        if (minY > pointF.Y)
                        {
                            minY = pointF.Y;
                        }
                        if (maxX < pointF.X)
                        {
                            maxX = pointF.X;
                        }
                        if (maxY < pointF.Y)
                        {
                            maxY = pointF.Y;
                        }
                    }
                    minX = minX * 4f / 3f;
                    maxX = maxX * 4f / 3f;
                    minY = minY * 4f / 3f;
                    maxY = maxY * 4f / 3f;
                    // The scale is raised to at least one pixel per unit. For example, |1 × 0.5 ×
                    // 0.75| = 0.375 gives a factor of 1/0.375 ≈ 2.67. A zero scale, or one of 1 or
                    // more, gives 1.
                    float scaleX = Math.Abs(textureMatrix.Elements[0] * matrix.Elements[0] * 0.75f);
                    float scaleY = Math.Abs(textureMatrix.Elements[3] * matrix.Elements[3] * 0.75f);
                    scaleX = ((scaleX != 0f) ? ((!(scaleX < 1f)) ? 1f : (1f / scaleX)) : 1f);
                    scaleY = ((scaleY != 0f) ? ((!(scaleY < 1f)) ? 1f : (1f / scaleY)) : 1f);
                    int width = (int)((maxX - minX) * scaleX);
                    int height = (int)((maxY - minY) * scaleY * 1f);
                    using (RasterCanvas canvas = new RasterCanvas(width, height))
                    {
                        using (Graphics graphics2 = Graphics.FromImage(canvas.GetBitmap()))
                        {
                            graphics2.PageUnit = GraphicsUnit.Point;
                            graphics2.PageScale = 1f;
                            // The transform order (translate, texture inverse, element inverse,
                            // then two appended scales) must match the path and brush transforms.
                            // Otherwise the texture would not line up with the background drawn
                            // beneath it.
                            graphics2.TranslateTransform(-1f, 0f);
                            graphics2.MultiplyTransform(textureMatrix);
                            graphics2.MultiplyTransform(matrix);
                            graphics2.ScaleTransform(0.75f, 0.75f, MatrixOrder.Append);
                            graphics2.ScaleTransform(scaleX, scaleY, MatrixOrder.Append);
                            // The rendered background goes down first, and the translucent texture
                            // is then filled over it, so the result holds both.
                            graphics2.DrawImage(bitmap, 0, 0);
                            graphics2.ResetTransform();
                            using (Matrix extraScale = new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f))
                            {
                                // The same extra scale goes on the path and the brush, so they
                                // stay aligned with the enlarged canvas.
                                graphicsPath.Transform(extraScale);
                            }
                            textureBrush.ScaleTransform(scaleX, scaleY, MatrixOrder.Append);
                            graphics2.FillPath(textureBrush, graphicsPath);
                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                // The canvas is saved in the source texture's format and wrapped
                                // as a new image fill that keeps the old wrap mode and placement.
                                canvas.Save(memoryStream, source.GetFormat());
                                ImageAsset flattened = new ImageAsset(StreamCopier.Copy(memoryStream));
                                flattened.SetWrapMode(texture.GetWrapMode());
                                // This changes the original texture's own transform before copying
                                // it, so it shrinks by 1/scale to undo the enlarged canvas.
                                texture.GetTransform().Scale(1f / scaleX, 1f / scaleY, MatrixOrder.Prepend);
                                flattened.SetTransform(texture.GetTransform());
                                flattened.SetPlacement(texture.GetPlacement());
                                element.SetFill(flattened);
                                textureBrush.Dispose();
                                graphicsPath.Dispose();
                                textureMatrix.Dispose();
                                matrix.Dispose();
                            }
                        }
                    }
                }
            }
        }
    }

    private void FlattenSolid(PathElement element)
    {
        // Finds the root page. As in FlattenTexture, it must be a ResizableBox.
        Element4 root = element;
        for (; root.GetParent() != null; root = root.GetParent())
        {
        }

        ResizableBox page = root as ResizableBox;
        BoundsCalculator4 calculator = new BoundsCalculator4();
        RectangleF rectangleF = calculator.GetBounds(element);
        using (Bitmap bitmap = new Bitmap(page.GetRoundedWidth(), page.GetRoundedHeight()))
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // A white base keeps the background opaque, which matters because the fill is
                // stored as JPEG below.
                graphics.FillRectangle(Brushes.White, new Rectangle(Point.Empty, bitmap.Size));
                this.targetElement = element;
                // The first pass draws the page up to the target. The flags are then cleared so
                // that the second pass draws the target element itself over that background.
                this.Render(page, graphics, bitmap);
                this.stopped = false;
                this.targetElement = null;
                this.Render(element, graphics, bitmap);
                Matrix matrix = new Matrix();
                matrix.Scale(1.3333334f, 1.3333334f);
                PointF[] points = new PointF[1] { rectangleF.Size.ToPointF() };
                matrix.TransformPoints(points);
                // The bounds size is scaled by 4/3 and rounded up. For a width of 31 that gives
                // 41.33, which becomes 42, and the remainder is (41.33 − 42) / 41.33 ≈ −0.016.
                int width = (int)Math.Ceiling(points[0].X);
                int height = (int)Math.Ceiling(points[0].Y);
                float widthRemainder = (points[0].X - (float)width) / points[0].X;
                float heightRemainder = (points[0].Y - (float)height) / points[0].Y;
                // This bitmap becomes the new fill's image, so it is not disposed here.
                Bitmap bitmap2 = new Bitmap(width, height);
                using (Graphics graphics2 = Graphics.FromImage(bitmap2))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        Matrix matrix2 = graphics2.Transform;
                        points[0] = rectangleF.Location;
                        matrix.TransformPoints(points);
                        // Shifts the scaled bounds origin to (0, 0), so the crop begins at the
                        // element's top-left corner.
                        matrix2.Translate(0f - points[0].X, 0f - points[0].Y);
                        graphics2.Transform = matrix2;
                        graphics2.DrawImage(bitmap, 0, 0);
                        ImageAsset fill = new ImageAsset((Image)bitmap2);
                        fill.SetFormat(ImageFormat.Jpeg);
                        fill.GetTransform().Translate(rectangleF.X, rectangleF.Y);
                        matrix = new Matrix();
                        // The negative remainder shrinks the 0.75 scale to make up for the
                        // rounding. 42 × 0.75 × (1 − 0.016) ≈ 31, which matches the original
                        // width.
                        matrix.Scale(0.75f + 0.75f * widthRemainder, 0.75f + 0.75f * heightRemainder);
                        fill.GetTransform().Multiply(MatrixConverter.FromMatrix(matrix));
                        element.SetFill(fill);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns a new image element holding what the page shows up to and including `image`,
    /// resampled to the image's own pixel size.
    /// </summary>
    public ImageElement5 Rasterize(ImageElement5 image)
    {
        this.targetImage = image;
        Element4 root = image;
        for (; root.GetParent() != null; root = root.GetParent())
        {
        }

        ResizableBox page = root as ResizableBox;
        RectangleF target = new RectangleF(0f, 0f, (float)image.GetImage().Width, (float)image.GetImage().Height);
        RectangleF bounds = image.GetBounds();
        using (Bitmap bitmap = new Bitmap(page.GetRoundedWidth(), page.GetRoundedHeight()))
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                this.Render(page, graphics, bitmap);
                SizeF size = image.GetSize();
                // The intermediate bitmap is at least as large as the page or the image, whichever
                // is bigger in each direction, converted to pixels.
                int width = UnitConverter2.ToPixels(Math.Max(size.Width, (float)page.GetWidth()));
                size = image.GetSize();
                int height = UnitConverter2.ToPixels(Math.Max(size.Height, (float)page.GetHeight()));
                using (Bitmap bitmap2 = new Bitmap(width, height))
                {
                    using (Graphics graphics2 = Graphics.FromImage(bitmap2))
                    {
                        graphics2.PageUnit = GraphicsUnit.Point;
                        graphics2.PageScale = 1f;
                        graphics2.TranslateTransform(0f - bounds.Location.X, 0f - bounds.Location.Y);
                        // Uses the inverse of the transform that the first Graphics holds after
                        // Render, so the page bitmap lands untransformed, offset by the image
                        // bounds.
                        Matrix matrix = graphics.Transform;
                        matrix.Invert();
                        graphics2.MultiplyTransform(matrix);
                        graphics2.DrawImage(bitmap, PointF.Empty);
                    }
                    Bitmap result = new Bitmap((int)target.Width, (int)target.Height);
                    using (Graphics graphics3 = Graphics.FromImage(result))
                    {
                        graphics3.PageUnit = GraphicsUnit.Point;
                        graphics3.PageScale = 1f;
                        // Scales from the bounds in device pixels down to the image's native pixel
                        // size, so the result keeps the source image's dimensions.
                        graphics3.ScaleTransform(target.Width / UnitConverter2.ToDeviceUnits((double)bounds.Width, 96.0), target.Height / UnitConverter2.ToPixels((double)bounds.Height, 96.0));
                        graphics3.Clear(Color.White);
                        graphics3.DrawImage(bitmap2, PointF.Empty);
                    }
                    // The new element copies location, size, resources, layout and metadata. Only
                    // its bitmap differs.
                    ImageElement5 flattened = new ImageElement5(image.GetLocation(), image.GetSize(), (Image)result, image.GetResources(), image.GetLayout());
                    flattened.SetMetadata(image.GetMetadata());
                    return flattened;
                }
            }
        }
    }
}
