/*
 * Turns drawing elements into commands on a shared BinaryPropertyWriter. It delegates pens and
 * brushes to PenWriter, text to TextWriter2 and path pieces to PathCommandEmitter, and all of them
 * share one IDrawOutput holding the current transform, clip and saved states. Element methods come
 * in pairs: WriteFilled or WriteFillAndStroke push an element's transform and clip, and
 * WriteStroked or WriteEndPath pop them, so callers must pass the same element to both halves. An
 * image is converted and written as stream records only when the primary source has no stream for
 * its key and size; otherwise only a draw command is written.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class GraphicsCommandWriter
{
    [FieldFlag]
    private RevisionSourceAdapter source;

    [FieldFlag]
    private BinaryPropertyWriter output;

    private IDrawOutput drawState;

    private PenWriter penWriter;

    private TextWriter2 textWriter;

    private PathCommandEmitter pathEmitter;

    internal GraphicsCommandWriter(RevisionSourceAdapter source, BinaryPropertyWriter output)
    {
        this.source = source;
        this.output = output;
        drawState = new IDrawOutput(output);
        penWriter = new PenWriter(drawState, output);
        textWriter = new TextWriter2(this.source, output, drawState);
        // The path emitter receives null as its first argument, while the text writer receives the
        // source.
        pathEmitter = new PathCommandEmitter(null, output, drawState);
    }

    /// <summary>
    /// Only pushes the element's transform and clip; WriteStroked is its matching pop.
    /// </summary>
    public void WriteFilled(DrawingElement element)
    {
        PushTransform(element);
    }

    public void WriteStroked(DrawingElement element)
    {
        PopTransform(element);
    }

    /// <summary>
    /// Leaves the pushed state in place for the path commands that follow. WriteEndPath then
    /// strokes the path and pops the state.
    /// </summary>
    public void WriteFillAndStroke(FilledShape shape)
    {
        PushTransform(shape);
        if (HasVisibleBrush(shape))
        {
            penWriter.WriteBrush(shape.GetFillBrush(), false);
        }
        else
        {
            WriteNullBrush();
        }
        if (shape.GetPaintSource() != null)
        {
            penWriter.WritePen(shape.GetPaintSource());
        }
        else
        {
            WriteNullPen();
        }
    }

    private void WriteNullPen()
    {
        DeferredItems command = new DeferredItems(CommandKind.SetPen, new List<CommandArgument>());
        command.AddItem(new CommandArgument(ArgumentKind.NullPen, 0));
        command.ApplyTo(output);
    }

    private void WriteNullBrush()
    {
        DeferredItems command = new DeferredItems(CommandKind.SetBrush, new List<CommandArgument>());
        command.AddItem(new CommandArgument(ArgumentKind.NullBrush, 0));
        command.ApplyTo(output);
    }

    /// <summary>
    /// A missing brush, or a solid brush with alpha 0, counts as invisible and is replaced by the
    /// null brush. Any other brush type counts as visible whatever its colors.
    /// </summary>
    private bool HasVisibleBrush(FilledShape shape)
    {
        if (shape.GetFillBrush() == null)
        {
            return false;
        }
        if (shape.GetFillBrush() is SolidBrush && ((SolidBrush)shape.GetFillBrush()).Color.A == 0)
        {
            return false;
        }
        return true;
    }

    public void WriteEndPath(FilledShape shape)
    {
        DeferredItems command = new DeferredItems(CommandKind.StrokePath, null);
        command.ApplyTo(output);
        PopTransform(shape);
    }

    public void WriteGlyphRun(ShapePath2 path)
    {
        pathEmitter.BeginFigure(path);
    }

    public void WriteGlyphRunClipped(ShapePath2 path)
    {
        pathEmitter.EndFigure(path);
    }

    public void WriteLine(BoundsGeometry geometry)
    {
        pathEmitter.AddPoints(geometry);
    }

    public void WritePolygon(BezierSegment2 segment)
    {
        pathEmitter.AddBezierSegment(segment);
    }

    public void WriteCurve(ArcData arc)
    {
        pathEmitter.AddBezierPath(arc);
    }

    /// <summary>
    /// Draws one segment inside its own save and restore, with a null brush and both end points
    /// transformed by the current state before they are written.
    /// </summary>
    internal void WriteTransformedBlock(LineShape2 line)
    {
        drawState.Save();
        WriteNullBrush();
        penWriter.WritePen(line.Style());
        PointElement moveTo = new PointElement(drawState.TransformPoint(line.StartPoint()));
        moveTo.ApplyTo(output);
        PointRecord lineTo = new PointRecord(drawState.TransformPoint(line.EndPoint()));
        lineTo.ApplyTo(output);
        DeferredItems stroke = new DeferredItems(CommandKind.StrokePath, null);
        stroke.ApplyTo(output);
        drawState.Restore();
    }

    public void WriteImage(RenderRequest request, AbstractTextRenderer renderer, bool isBackground)
    {
        byte[] data = request.GetData();
        // Combines a 0.05 scale with the current transform to detect rotation and to rotate the
        // pixels later; the drawn position comes from TransformRect. Any nonzero off-diagonal
        // element, including pure shear, counts as rotated.
        Matrix matrix = new Matrix(0.05f, 0f, 0f, 0.05f, 0f, 0f);
        Matrix current = drawState.GetTransform().ToMatrix();
        matrix.Multiply(current);
        current.Dispose();
        float[] elements = matrix.Elements;
        bool isRotated = elements[1] != 0f || elements[2] != 0f;
        ImageMetrics metrics = request.GetMetrics();
        int width = metrics.GetWidth();
        int height = metrics.GetHeight();
        RectangleF rc = new RectangleF(request.GetLocation().X, request.GetLocation().Y, request.GetSize().Width, request.GetSize().Height);
        RectangleF bounds = drawState.TransformRect(rc);
        // For a rotated image, the four transformed corners become a clip path written inside a
        // saved state. The RestoreState after the draw command undoes it.
        if (isRotated)
        {
            PointF[] points = new PointF[4]
            {
                new PointF(rc.Left, rc.Top),
                new PointF(rc.Right, rc.Top),
                new PointF(rc.Right, rc.Bottom),
                new PointF(rc.Left, rc.Bottom)
            };
            PointF[] corners = drawState.TransformPoints(points);
            PathBuilder2 clipPath = new PathBuilder2();
            clipPath.Add(new DeferredItems(CommandKind.SaveState, null));
            clipPath.Add(new DeferredItems(CommandKind.NewPath, null));
            clipPath.Add(new PointElement(corners[0]));
            clipPath.Add(new PointRecord(corners[1]));
            clipPath.Add(new PointRecord(corners[2]));
            clipPath.Add(new PointRecord(corners[3]));
            clipPath.Add(new DeferredItems(CommandKind.ClosePath, null));
            DeferredItems clip = new DeferredItems(CommandKind.du, new List<CommandArgument>());
            clip.AddItem(new CommandArgument(ArgumentKind.ClipRegion, ClipMode.Interior));
            clipPath.Add(clip);
            clipPath.Add(new DeferredItems(CommandKind.NewPath, null));
            clipPath.WriteTo(output);
        }
        PointElement moveTo = new PointElement(bounds.Location);
        moveTo.ApplyTo(output);
        // An existing stream for the same key and transformed size is reused as is, which skips
        // conversion and record writing.
        OleStreamWriter stream = source.GetPrimary().FindImage(request.Key, bounds.Width, bounds.Height);
        if (stream == null)
        {
            // JPEG data is kept unchanged. EMF and WMF are rendered at twice the requested size,
            // so 120 by 80 becomes 240 by 160. Other formats are decoded and passed to SaveAsJpeg
            // with 75.
            if (request.GetImageType() != Aspose.Cells.Drawing.ImageType.Jpeg)
            {
                if (request.GetImageType() == Aspose.Cells.Drawing.ImageType.Emf || request.GetImageType() == Aspose.Cells.Drawing.ImageType.Wmf)
                {
                    width = (int)request.GetSize().Width * 2;
                    height = (int)request.GetSize().Height * 2;
                    data = ImageFormatHelper.RenderToImageFormat(data, width, height, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                else
                {
                    Bitmap bitmap = (Bitmap)Image.FromStream(new MemoryStream(data));
                    try
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        ImageFormatHelper.SaveAsJpeg(bitmap, memoryStream, 75);
                        data = memoryStream.ToArray();
                    }
                    finally
                    {
                        if (bitmap != null)
                        {
                            bitmap.Dispose();
                        }
                    }
                }
            }
            // The rotation is built into the pixels. A bitmap sized to the transformed image
            // bounds is cleared to white, and the image is drawn with the matrix offset by the
            // bounds origin so it starts at (0, 0). width and height then take the bitmap's size.
            if (isRotated)
            {
                Image image = Image.FromStream(new MemoryStream(data));
                try
                {
                    RectangleF result = IDrawOutput.TransformBounds(new RectangleF(0f, 0f, image.Width, image.Height), matrix);
                    Bitmap rotated = new Bitmap((int)result.Width, (int)result.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                    try
                    {
                        Graphics graphics = Graphics.FromImage(rotated);
                        try
                        {
                            graphics.Clear(Color.White);
                            Matrix offsetMatrix = new Matrix(1f, 0f, 0f, 1f, -result.X, -result.Y);
                            offsetMatrix.Multiply(matrix);
                            graphics.Transform = offsetMatrix;
                            offsetMatrix.Dispose();
                            graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                        }
                        finally
                        {
                            if (graphics != null)
                            {
                                graphics.Dispose();
                            }
                        }
                        MemoryStream memoryStream2 = new MemoryStream();
                        rotated.Save(memoryStream2, System.Drawing.Imaging.ImageFormat.Jpeg);
                        data = memoryStream2.ToArray();
                        width = rotated.Width;
                        height = rotated.Height;
                    }
                    finally
                    {
                        rotated.Dispose();
                    }
                }
                finally
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                }
            }
            // The new stream is registered with both pixel and display sizes, and its records are
            // written before the draw command that names it.
            stream = source.GetPrimary().AddImage(data, request.Key, width, height, bounds.Width, bounds.Height);
            stream.WriteStreamRecords(output);
        }
        matrix.Dispose();
        DeferredItems draw = new DeferredItems(CommandKind.DrawStream, new List<CommandArgument>());
        draw.AddItem(new CommandArgument(ArgumentKind.StreamName, stream.GetStreamName()));
        draw.ApplyTo(output);
        if (isRotated)
        {
            DeferredItems restore = new DeferredItems(CommandKind.RestoreState, null);
            restore.ApplyTo(output);
        }
    }

    public void WriteTextBlock(TextDecoration text)
    {
        PushTransform(text);
        textWriter.WriteText(text);
        PopTransform(text);
    }

    /// <summary>
    /// Does nothing for items without a transform or clip, matching PopTransform, which restores
    /// only under the same test. For a clip, the clip's own transform is applied, the clip is
    /// intersected, and the inverse is applied so later drawing sees only the item transform. Clone
    /// keeps Invert from changing the matrix that GetTransformMatrix returned.
    /// </summary>
    private void PushTransform(Transformable item)
    {
        if (!TransformRules.HasTransformOrClip(item))
        {
            return;
        }
        drawState.Save();
        if (TransformRules.HasTransform(item))
        {
            drawState.MultiplyTransform(item.GetTransform());
        }
        if (TransformRules.HasClip(item))
        {
            if (TransformRules.HasTransform(item.GetClip()))
            {
                drawState.MultiplyTransform(item.GetClip().GetTransformMatrix());
            }
            drawState.IntersectClip(item.GetClip());
            if (TransformRules.HasTransform(item.GetClip()))
            {
                Matrix matrix = item.GetClip().GetTransformMatrix().Clone();
                matrix.Invert();
                drawState.MultiplyTransform(matrix);
            }
        }
    }

    private void PopTransform(Transformable item)
    {
        if (TransformRules.HasTransformOrClip(item))
        {
            drawState.Restore();
        }
    }
}
