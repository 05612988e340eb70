/*
 * Rebuilds a page element tree with coordinates resolved: MatrixRenderer visits a page and writes
 * copies, or sometimes the visited objects themselves, into a new ResizableBox. Two stacks carry
 * state between visit and end calls: one holds the cumulative transform of pending groups and
 * shapes, the other the output container new children go into. Each push in a visit is undone by
 * the matching end call. Text gets a rescaled font and moved position, pen widths are scaled, and
 * raster images are re-encoded as PNG, redrawn onto a rotated canvas when the transform has
 * off-diagonal terms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class VectorRenderer
{
    internal sealed class MatrixRenderer : ElementVisitor
    {
        /// <summary>
        /// Set in BeginPage to map y to page height minus y, e.g. y 100 on an 800-high page becomes
        /// 700; it is appended last in every full transform.
        /// </summary>
        private TransformMatrix2 pageTransform;
        private readonly Stack<TransformMatrix2> transforms = new Stack<TransformMatrix2>();
        /// <summary>
        /// Output containers; the page box sits at the bottom and stays there after EndPage so
        /// Render can pop it.
        /// </summary>
        private readonly Stack<Element4> elements = new Stack<Element4>();

        /// <summary>
        /// Relies on page.Accept calling BeginPage, which pushes the output box, so after a walk
        /// whose visits and ends balance that box is on top; anything else raises
        /// ArgumentException.
        /// </summary>
        public ResizableBox Render(ResizableBox page)
        {
            page.Accept(this);
            ResizableBox result = elements.Pop() as ResizableBox;
            if (result == null)
                throw new ArgumentException(StringTable5.Lookup(-844751484));
            return result;
        }
        public override void BeginPage(ResizableBox page)
        {
            elements.Push(new ResizableBox(page.GetWidth(), page.GetHeight()));
            pageTransform = new TransformMatrix2(1f, 0f, 0f, -1f, 0f, (float)page.GetHeight());
        }
        public override void EndPage(ResizableBox page)
        {
        }
        /// <summary>
        /// Returns the top without copying, so callers that change it clone first; an empty stack
        /// means identity.
        /// </summary>
        private TransformMatrix2 CurrentTransform()
        {
            if (transforms.Count == 0)
            {
                return new TransformMatrix2();
            }
            return transforms.Peek();
        }
        /// <summary>
        /// Appends transform to a copy of the top, or to identity, so a stored transform is never
        /// changed in place; the matching end call pops the result.
        /// </summary>
        private void PushTransform(TransformMatrix2 transform)
        {
            TransformMatrix2 combined = transforms.Count == 0 ? new TransformMatrix2() : transforms.Peek().Clone();
            combined.Multiply(transform, MatrixOrder.Append);
            transforms.Push(combined);
        }
        public override void VisitGroup(GroupElement2 group)
        {
            GroupElement2 copy = new GroupElement2();
            copy.SetName(group.GetName());
            // Only pending groups push, and EndGroup pops under the same check, so IsPending must
            // answer alike at both calls or the transform stack goes out of step.
            if (FontChecks.IsPending(group))
            {
                PushTransform(group.GetTransform());
            }
            ((Container3)elements.Peek()).Add(copy);
            elements.Push(copy);
            if (group.GetClip() == null)
                return;
            copy.SetClip(group.GetClip().Copy());
            copy.GetClip().SetOwner(copy);
            // A clip outside a clip context is visited so its path is transformed too; VisitShape
            // sees it is the group's clip and keeps it out of the children. Otherwise the copied
            // clip is dropped.
            if (!GraphicsUtilities.IsInsideClipContext(copy.GetClip()))
            {
                copy.GetClip().Accept(this);
                return;
            }
            copy.SetClip(null);
        }
        public override void EndGroup(GroupElement2 group)
        {
            if (FontChecks.IsPending(group))
            {
                transforms.Pop();
            }
            elements.Pop();
        }
        public override void VisitImage(TextElement text)
        {
            // Full transform: cumulative, then the text's own (identity when absent), then the
            // page flip.
            TransformMatrix2 matrix = CurrentTransform().Clone();
            matrix.Multiply(text.GetTransform() == null ? new TransformMatrix2() : text.GetTransform(), MatrixOrder.Append);
            matrix.Multiply(pageTransform, MatrixOrder.Append);
            PointF position = matrix.TransformPoint(text.GetPosition());
            // Size uses the mean diagonal scale: M11 2 and M22 -2 with size 10 give 20. A 90° turn
            // zeroes the diagonal, so under 1 the off-diagonal mean is used, e.g. M12 2 and M21 -2
            // also give 20.
            float fontSize = (Math.Abs(matrix.GetM11()) + Math.Abs(matrix.GetM22())) / 2f * text.GetFont().Size();
            if (Math.Abs(fontSize) < 1f)
            {
                fontSize = (Math.Abs(matrix.GetM12()) + Math.Abs(matrix.GetM21())) / 2f * text.GetFont().Size();
            }
            // The copy gets a font already at its transformed size, the moved position and a size
            // measured with that new font.
            StyledFont font = FontFactory.GetDefault().CreateFont(text.GetFont().FontName(), fontSize, text.GetFont().Style());
            SizeF textSize = font.MeasureSize(text.GetText());
            TextElement copy = new TextElement(font, text.GetColor(), text.GetFormat(), position, text.GetText(), textSize, text.GetLayout());
            ((Container3)elements.Peek()).Add(copy);
            // The text copy is not pushed, so its clip is visited while the parent container is
            // still on top.
            if (text.GetClip() == null)
                return;
            copy.AssignClip(text.GetClip().Copy());
            copy.GetClip().SetOwner(copy);
            copy.GetClip().Accept(this);
        }
        private float ScaleWidth(float width)
        {
            TransformMatrix2 matrix = CurrentTransform().Clone();
            matrix.Multiply(pageTransform, MatrixOrder.Append);
            // The horizontal scale is the length of (M11, M12); width 2 with M11 = 3 and M12 = 0 gives 6.
            return width * (float)Math.Sqrt(matrix.GetM11() * matrix.GetM11() + matrix.GetM12() * matrix.GetM12());
        }
        public override void VisitShape(PathElement path)
        {
            PathElement copy = new PathElement(path.GetPen());
            copy.SetBrush(path.GetBrush());
            copy.SetPath(path.GetPath());
            // Pushed before ScaleWidth so the pen width includes the shape's own transform;
            // EndShape pops under the same check.
            if (FontChecks.IsPending(path))
            {
                PushTransform(path.GetTransform());
            }
            if (copy.GetPen() != null)
            {
                // Width is changed on the pen object the copy holds, which the copy received from
                // the source.
                copy.GetPen().SetWidth(ScaleWidth(copy.GetPen().GetWidth()));
            }
            // The top must be a GroupElement2 or the cast throws; a path that is that group's clip
            // is transformed but not added as a child.
            GroupElement2 parent = (GroupElement2)elements.Peek();
            if ((object)parent.GetClip() != (object)path)
            {
                parent.Add(copy);
            }
            // Pushed so EndShape's pop matches this visit.
            elements.Push(copy);
            if (path.GetClip() == null)
                return;
            copy.SetClip(path.GetClip().Copy());
            copy.GetClip().SetOwner(copy);
            copy.GetClip().Accept(this);
        }
        public override void EndShape(PathElement path)
        {
            if (FontChecks.IsPending(path))
            {
                transforms.Pop();
            }
            elements.Pop();
        }
        public override void VisitState(PathBuilder7 state)
        {
            // States take no transform; the copy shares the source data and acts as the container
            // until EndState.
            PathBuilder7 copy = new PathBuilder7();
            copy.SetData(state.GetData());
            ((Container3)elements.Peek()).Add(copy);
            elements.Push(copy);
        }
        public override void EndState(PathBuilder7 state)
        {
            elements.Pop();
        }
        public override void VisitTransformed(BitmapElement bitmap)
        {
            // The visited bitmap itself, not a copy, gets the cumulative transform plus page flip
            // and is added.
            TransformMatrix2 matrix = CurrentTransform().Clone();
            matrix.Multiply(pageTransform, MatrixOrder.Append);
            bitmap.SetTransform(matrix);
            ((Container3)elements.Peek()).Add(bitmap);
        }
        public override void VisitTransformedItem(QuadShape shape)
        {
            // As with bitmaps, the visited shape itself is given the full transform and added.
            TransformMatrix2 matrix = CurrentTransform().Clone();
            matrix.Multiply(pageTransform, MatrixOrder.Append);
            shape.SetTransform(matrix);
            ((Container3)elements.Peek()).Add(shape);
        }
        public override void VisitTextPosition(AttributeElement attribute)
        {
            // Only the cumulative transform is applied, without the page flip, and the attribute
            // is changed in place.
            TransformMatrix2 matrix = CurrentTransform();
            attribute.SetPosition(matrix.TransformPoint(attribute.GetPosition()));
        }
        private void RenderRaster(ImageElement5 image)
        {
            // No rotation or skew terms means the image is only scaled and flipped; otherwise it
            // is redrawn rotated onto a new canvas.
            TransformMatrix2 current = CurrentTransform();
            ImageElement5 result;
            if (current.GetM12() == 0f && current.GetM21() == 0f)
            {
                TransformMatrix2 matrix = current.Clone();
                matrix.Multiply(pageTransform, MatrixOrder.Append);
                // The stream is disposed only after ToPng, since a GDI+ Bitmap built from a stream
                // needs that stream while it is used.
                MemoryStream imageStream = new MemoryStream(image.GetBytes());
                Bitmap bitmap = new Bitmap(imageStream);
                // With the page flip M22 is negative, so the height is prepended to land on the
                // top edge: identity current, page height 800, image at y 20 with height 30 gives
                // 800 - 50 = 750.
                if (matrix.GetM22() < 0f)
                {
                    matrix.Translate(0f, image.GetSize().Height, MatrixOrder.Prepend);
                }
                else if (matrix.GetM22() > 0f)
                {
                    // A positive M22 means no net flip, so pixels are flipped vertically instead
                    // (Rotate180FlipX is a vertical flip); M22 of zero leaves them unchanged.
                    bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
                }
                PointF location = matrix.TransformPoint(new PointF(image.GetLocation().X, image.GetLocation().Y));
                // Only the diagonal magnitudes set the size, since direction is handled by the
                // flip above.
                float width = Math.Abs(matrix.GetM11()) * image.GetSize().Width;
                float height = Math.Abs(matrix.GetM22()) * image.GetSize().Height;
                result = new ImageElement5(location, new SizeF(width, height), ToPng(bitmap));
                bitmap.Dispose();
                imageStream.Dispose();
            }
            else
            {
                // Linear part of the current transform with off-diagonals negated, combined with a
                // y flip; without translation the origin corner stays at (0, 0).
                Matrix rotation = new Matrix(current.GetM11(), -current.GetM12(), -current.GetM21(), current.GetM22(), 0f, 0f);
                rotation.Multiply(new Matrix(1f, 0f, 0f, -1f, 0f, 0f));
                RectangleF bounds = new RectangleF(0f, 0f, image.GetSize().Width, image.GetSize().Height);
                PointF[] corners = new PointF[]
                {
                    new PointF(bounds.Left, bounds.Top),
                    new PointF(bounds.Right, bounds.Top),
                    new PointF(bounds.Left, bounds.Bottom),
                    new PointF(bounds.Right, bounds.Bottom)
                };
                rotation.TransformPoints(corners);
                // Bounds start at zero, which the untranslated origin corner reaches anyway, then
                // widen to cover every rotated corner.
                float minX = 0f;
                float minY = 0f;
                float maxX = 0f;
                float maxY = 0f;
                foreach (PointF corner in corners)
                {
                    minX = Math.Min(minX, corner.X);
                    minY = Math.Min(minY, corner.Y);
                    maxX = Math.Max(maxX, corner.X);
                    maxY = Math.Max(maxY, corner.Y);
                }
                float width = Math.Abs(maxX - minX);
                float height = Math.Abs(maxY - minY);
                // Keeps the canvas's longer side equal to the image's: a 100 by 50 image turned
                // 90° at scale 2 gives a 100 by 200 box, scale 0.5 and a 50 by 100 canvas.
                float scale = Math.Max(image.GetSize().Width, image.GetSize().Height) / Math.Max(width, height);
                int pixelWidth = (int)Math.Ceiling((double)(width * scale));
                int pixelHeight = (int)Math.Ceiling((double)(height * scale));
                TransformMatrix2 correction = new TransformMatrix2(1f, 0f, 0f, 1f, 0f, 0f);
                Bitmap canvas = CreateCanvas(pixelWidth, pixelHeight, correction);
                Graphics graphics = Graphics.FromImage(canvas);
                rotation.Multiply(new Matrix(scale * correction.GetM11(), 0f, 0f, scale * correction.GetM22(), 0f, 0f));
                float[] matrixElements = rotation.Elements;
                // The offset moves the rotated box's minimum corner to the canvas origin, so every
                // drawn pixel falls on the canvas.
                graphics.Transform = new Matrix(matrixElements[0], matrixElements[1], matrixElements[2], matrixElements[3], -minX * scale * correction.GetM11(), -minY * scale * correction.GetM22());
                Image argbImage = LoadArgbImage(image.GetBytes());
                graphics.DrawImage(argbImage, 0, 0);
                graphics.Dispose();
                argbImage.Dispose();
                TransformMatrix2 matrix = current.Clone();
                matrix.Multiply(pageTransform, MatrixOrder.Append);
                // Placement uses the full transform; here a positive M22 shifts by the image
                // height and a negative one flips the canvas, the reverse of the axis-aligned
                // branch.
                if (matrix.GetM22() > 0f)
                {
                    matrix.Translate(0f, image.GetSize().Height, MatrixOrder.Prepend);
                }
                else if (matrix.GetM22() < 0f)
                {
                    canvas.RotateFlip(RotateFlipType.Rotate180FlipX);
                }
                PointF origin = matrix.TransformPoint(new PointF(image.GetLocation().X, image.GetLocation().Y));
                // Location and size use the unscaled box, so the canvas is stretched back to the
                // transformed extent.
                PointF location = new PointF(origin.X + minX, origin.Y + minY);
                result = new ImageElement5(location, new SizeF(width, height), ToPng(canvas));
                canvas.Dispose();
            }
            ((Container3)elements.Peek()).Add(result);
        }
        public override void VisitRaster(ImageElement5 image)
        {
            RenderRaster(image);
        }
        /// <summary>
        /// Uses the given size in 32bpp ARGB so the canvas has an alpha channel for areas the
        /// rotated image leaves undrawn.
        /// </summary>
        private static Bitmap CreateCanvas(int width, int height, TransformMatrix2 correction)
        {
            return new Bitmap(width, height, PixelFormat.Format32bppArgb);
        }
        /// <summary>
        /// Copies the decoded image into a new 32bpp ARGB bitmap of the same size so the source can
        /// be disposed before the copy is drawn.
        /// </summary>
        private static Image LoadArgbImage(byte[] data)
        {
            Image source = Image.FromStream(new MemoryStream(data));
            Image result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
            Graphics graphics = Graphics.FromImage(result);
            graphics.DrawImage(source, 0, 0, source.Width, source.Height);
            graphics.Dispose();
            source.Dispose();
            return result;
        }
        /// <summary>
        /// Returns the encoded PNG bytes; the caller still owns and disposes the bitmap.
        /// </summary>
        private static byte[] ToPng(Bitmap bitmap)
        {
            MemoryStream stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            return stream.ToArray();
        }
    }
}
