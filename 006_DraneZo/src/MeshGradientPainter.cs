/*
 * Renders a triangle-mesh gradient whose vertices and colours are packed in a bit stream. Each
 * record starts with a flag of bitsPerFlag bits, followed by coordinates of bitsPerCoordinate bits
 * and colour fields of bitsPerComponent bits, scaled through the decode list. Evaluate decodes the
 * stream into triangles and returns a PatternRenderer with one gradient fill or stroked outline
 * per triangle. When the canvas reports RenderFlags2.Bitmap, CreateBitmapBrush is used instead and
 * rasterises every triangle into one PNG texture. Both routes rewind the shared reader to position
 * 0, overwrite the matrix field, and decode through ReadPoint, ReadColor and BitsToUInt32.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

internal sealed class MeshGradientPainter : PathEvaluator {
    private readonly int bitsPerCoordinate;
    private readonly int bitsPerComponent;
    private readonly int bitsPerFlag;
    private readonly System.Collections.Generic.List<double> decode;
    private readonly BitReader3 reader;
    private readonly IImageProcessor colorSpace;
    private IMatrix matrix;
    /// <summary>
    /// Both maxima are computed lazily and cached, with zero marking a value not yet computed. Zero
    /// is never a real result, because the constructor rejects a bit count of zero.
    /// </summary>
    private long maxCoordinateValue;
    private long maxComponentValue;
    private readonly ColorResolver2 colorResolver = new ColorResolver2();
    /// <summary>
    /// Checks the three bit counts for zero and then decode for null, in that order, and throws
    /// ArgumentNullException for the first check that fails, so no field is set on failure.
    /// colorSpace is the base class's context cast with "as", so it is null when context is not an
    /// IImageProcessor.
    /// </summary>
    public MeshGradientPainter(
    EvaluationHandler pdfObject,
    object[]? stack,
    object? inlineImage,
    IBox4 graphicsState,
    int m_bitsPerCoordinate,
    int m_bitsPerComponent,
    int m_bitsPerFlag,
    System.Collections.Generic.List<double> m_decode,
    IByteCursor ctm,
    IMatrix resources,
    BitReader3 data) : base(pdfObject, stack, inlineImage, graphicsState,
    null, ctm,
    resources)
    {
        if (m_bitsPerCoordinate == 0)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581161219));
        }
        else if (m_bitsPerComponent == 0)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580231550));
        }
        else if (m_bitsPerFlag == 0)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581161259));
        }
        else if (m_decode == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580232604));
        }
        else
        {
            bitsPerCoordinate = m_bitsPerCoordinate;
            bitsPerComponent = m_bitsPerComponent;
            bitsPerFlag = m_bitsPerFlag;
            decode = m_decode;
            reader = data;
            colorSpace = context as IImageProcessor;
        }
    }
    /// <summary>
    /// Example: bitsPerComponent 8 gives 2^8 - 1 = 255, the largest value an 8-bit field can hold,
    /// and later calls return the cached 255.
    /// </summary>
    private Int64 GetMaxComponentValue()
    {
        if (maxComponentValue == 0)
        {
            maxComponentValue = Convert.ToInt64(Math.Pow(2, bitsPerComponent)) - 1;
        }

        return maxComponentValue;
    }
    private Int64 GetMaxCoordinateValue()
    {
        if (maxCoordinateValue == 0)
        {
            maxCoordinateValue = Convert.ToInt64(Math.Pow(2, bitsPerCoordinate)) - 1;
        }

        return maxCoordinateValue;
    }
    /// <summary>
    /// The decode array is read as xmin, xmax, ymin, ymax, cmin, cmax, so it must hold at least six
    /// entries. These getters round each value to an integer, so the reads below use the entries
    /// themselves.
    /// </summary>
    private System.Int32 GetDecodeXMin()
    {
        return Convert.ToInt32(decode[0]);
    }
    private System.Int32 GetDecodeXMax()
    {
        return Convert.ToInt32(decode[1]);
    }
    private System.Int32 GetDecodeYMin()
    {
        return Convert.ToInt32(decode[2]);
    }
    private System.Int32 GetDecodeYMax()
    {
        return Convert.ToInt32(decode[3]);
    }
    private System.Int32 GetDecodeComponentMin()
    {
        return Convert.ToInt32(decode[4]);
    }
    private System.Int32 GetDecodeComponentMax()
    {
        return Convert.ToInt32(decode[5]);
    }
    /// <summary>
    /// Reads the array as a big-endian bit string, so bits[0] is the most significant bit. Example:
    /// {true, false, true} starts the mask at 4, sets 4, skips 2 and sets 1, giving 5.
    /// </summary>
    private static System.UInt32 BitsToUInt32(System.Boolean[] bits)
    {
        UInt32 toReturn = 0;
        System.UInt32 mask = 1u << bits.Length - 1;
        for (System.Int32 i = 0; i < bits.Length; i++)
        {
            if (bits[i])
            {
                toReturn |= mask;
            }

            mask >>= 1;
        }

        return toReturn;
    }
    /// <summary>
    /// Reads one vertex colour from the stream and gives it the passed alpha. When arguments is
    /// non-empty, one field is read, mapped through decode[4]..decode[5] and passed to eosh.Invoke,
    /// and the channels of the ColorValue5 result are cast straight to int. Otherwise one field per
    /// colour-space component is read and converted through the colour space.
    /// </summary>
    private Color ReadColor(System.Int32 alpha)
    {
        if (arguments.Length >= 1)
        {
            bool[] bits = new bool[bitsPerComponent];
            reader.Zksf6pnabZps7IGks6yL53(bits);
            float val = Interpolate(BitsToUInt32(bits), (float)decode[4], (float)decode[5], GetMaxComponentValue());
            ColorValue5 col = eosh.Invoke(val, 0d, arguments, context) as ColorValue5;
            return Color.FromArgb(alpha,
                (int)col.GetRed(),
                (int)col.GetGreen(),
                (int)col.GetBlue());
        }
        else
        {
            // The value of GetBitsPerComponent is used as the number of fields to read, and each
            // field is bitsPerComponent bits wide.
            Int32 n = colorSpace.GetBitsPerComponent();

            double[] cs = new double[n];
            for (int i = 0; i < n; i++)
            {
                bool[] bits = new bool[bitsPerComponent];
                reader.Zksf6pnabZps7IGks6yL53(bits);
                cs[i] = BitsToUInt32(bits);
                // Divides by the largest value bitsPerComponent allows, so components map onto
                // 0..1.
                cs[i] = cs[i] / GetMaxComponentValue();
            }

            IDataSource2 toUse = PdfObjectFactory.CreateColorWithCache(cs, colorSpace, false);
            RgbColor3 col = (RgbColor3)colorResolver.__n05f0079fdac83213de485c42(toUse, colorSpace);
            // The resolved channels are fractions and are scaled by 255. Convert.ToInt32 rounds
            // half to even, so a channel of 0.5 gives 127.5, which becomes 128.
            return Color.FromArgb(alpha, Convert.ToInt32(col.GetRed() * 255), Convert.ToInt32(col.GetGreen() * 255),
                Convert.ToInt32(col.GetBlue() * 255));
        }
    }
    /// <summary>
    /// Maps a raw field linearly onto decodeMin..decodeMax. Example: 8 bits (maxBit 255), a range
    /// of 0..100 and a value of 51 give 0 + 51 * 100 / 255 = 20.
    /// </summary>
    private float Interpolate(System.UInt32 value, float decodeMin, float decodeMax, long maxBit)
    {
        return decodeMin + value * (decodeMax - decodeMin) / maxBit;
    }
    /// <summary>
    /// Reads x and then y, both bitsPerCoordinate wide, into one reused buffer. x is scaled by
    /// decode[0..1] and y by decode[2..3].
    /// </summary>
    private System.Drawing.PointF ReadPoint()
    {
        bool[] bits = new bool[bitsPerCoordinate];
        var toReturn = new System.Drawing.PointF();
        reader.Zksf6pnabZps7IGks6yL53(bits);
        toReturn.X = Interpolate(BitsToUInt32(bits), (float)decode[0], (float)decode[1], GetMaxCoordinateValue());
        reader.Zksf6pnabZps7IGks6yL53(bits);
        toReturn.Y = Interpolate(BitsToUInt32(bits), (float)decode[2], (float)decode[3], GetMaxCoordinateValue());
        return toReturn;
    }
    /// <summary>
    /// Builds one drawable per decoded record. points and colors hold the current triangle and are
    /// updated in place, so flags 1 and 2 can reuse vertices from the previous record.
    /// </summary>
    public override ITransaction Evaluate(
    IPageContext2 canvas,
    System.Double transparency,
    System.Boolean drawIntoDevice = false,
    RenderFlags2? compositingColorSpace = null)
    {
        if (canvas.Resources() == RenderFlags2.Bitmap)
        {
            return CreateBitmapBrush(canvas, transparency, drawIntoDevice);
        }

        matrix = PathEvaluator.BuildPathValue(canvas, target, drawIntoDevice);
        PatternRenderer toReturn = new PatternRenderer();
        // Rewinding makes each call decode the whole stream from the first record, whatever
        // position an earlier call or a clone left in the shared reader.
        reader.Position = 0;
        System.Drawing.PointF[] points = new System.Drawing.PointF[3];
        Color[] colors = new Color[3];
        // The cast truncates, so transparency 0.5 gives alpha 127. The same alpha is applied to
        // every vertex colour and to the centre colour.
        Int32 alpha = (int)(transparency * 255);
        const UInt32 verticesPerRow = 0, verticesSpecified = 1;
        // The loop ends only when the position equals the length exactly.
        while (reader.Position != reader.Length)
        {
            bool[] bits = new bool[bitsPerFlag];
            reader.Zksf6pnabZps7IGks6yL53(bits);
            // Flag 0 starts a new triangle from three full vertices. Before the second and third
            // vertex the flag field is read again, and that value is not used.
            switch (BitsToUInt32(bits))
            {
                case verticesPerRow:
                    points[0] = ReadPoint();
                    colors[0] = ReadColor(alpha);
                    reader.Zksf6pnabZps7IGks6yL53(bits);
                    points[1] = ReadPoint();
                    colors[1] = ReadColor(alpha);
                    reader.Zksf6pnabZps7IGks6yL53(bits);
                    points[2] = ReadPoint();
                    colors[2] = ReadColor(alpha);
                    break;
                // Flag 1 keeps the previous triangle's second and third vertices, so after (a, b,
                // c) the next triangle is (b, c, new).
                case verticesSpecified + 0:
                    points[0] = points[1];
                    colors[0] = colors[1];
                    points[1] = points[2];
                    colors[1] = colors[2];
                    points[2] = ReadPoint();
                    colors[2] = ReadColor(alpha);
                    break;
                // Flag 2 keeps the first and third vertices, so after (a, b, c) the next triangle
                // is (a, c, new).
                case verticesSpecified + 1:
                    points[1] = points[2];
                    colors[1] = colors[2];
                    points[2] = ReadPoint();
                    colors[2] = ReadColor(alpha);
                    break;
                // Any other flag value stops decoding with an exception whose message ends with
                // that value.
                default:
                    throw new System.Exception(StringDecoder2.GetString(1581115538) + BitsToUInt32(bits));
            }

            System.Drawing.Drawing2D.GraphicsPath path = new GraphicsPath();
            // AddLines adds the three vertices as one open figure.
            path.AddLines(points);
            // The centre colour is the plain average of the three corner colours, with the same
            // opacity as the corners.
            Color color =
                System.Drawing.Color.FromArgb(alpha,
                    (colors[0].R + colors[1].R + colors[2].R) / 3,
                    (colors[0].G + colors[1].G + colors[2].G) / 3,
                    (colors[0].B + colors[1].B + colors[2].B) / 3);
            // When all vertices share one x or one y, the bounds have zero width or height. Such a
            // triangle is stroked as a 3-unit outline in the average colour instead of being
            // filled, and the loop moves to the next record.
            RectangleF bounds = path.GetBounds();
            if (bounds.Width == 0 || bounds.Height == 0)
            {
                Pen p = new System.Drawing.Pen(color);
                p.Width = 3;
                path.Transform((matrix as TransformMatrix5).Produce());
                toReturn.Add(new PathOutline(path, p));
                continue;
            }

            // If the brush constructor throws, the exception is ignored and b stays null, so this
            // triangle adds nothing.
            PathGradientBrush b = null;
            {
                try
                {
                    b = new System.Drawing.Drawing2D.PathGradientBrush(path);
                }
                catch (System.Exception ex)
                {
                    CommonHelpers.IgnoreException(ex);
                }
            }
            // The path is disposed here whether or not the brush was created.
            path.Dispose();

            if (b != null)
            {
                b.CenterColor = color;
                // SurroundColors follow the vertex order, so each corner keeps its own decoded
                // colour while the centre takes the average.
                b.SurroundColors = new Color[] { colors[0], colors[1], colors[2] };
                b.Transform = (matrix as TransformMatrix5).Produce();
                // The fill area is a rectangle covering the whole canvas, from (0, 0) to (Width,
                // Height). The triangle's shape and position come from the brush's path and
                // transform.
                IPathBuilder7 pathBuilder = ObjectFactory6.CreateBorder(canvas.Resources());
                pathBuilder.MoveTo(0, 0);
                pathBuilder.LineTo(0, canvas.Height());
                pathBuilder.LineTo(canvas.Width(),
                    canvas.Height());
                pathBuilder.LineTo(canvas.Width(), 0);
                toReturn.Add(new PathFill2((pathBuilder as GraphicsPathBuilder2).Produce(), b));
            }
        }

        return toReturn;
    }
    /// <summary>
    /// Rasterises every triangle into one bitmap and returns a ShapeGroup3 that paints it as a
    /// clamped texture across the canvas. A first pass keeps all decoded triangles in lists,
    /// because the bitmap size depends on the union of their bounds; a second pass draws from those
    /// lists. An empty group is returned when the bounds miss the canvas.
    /// </summary>
    public ITransaction CreateBitmapBrush(
    IPageContext2 canvas,
    System.Double transparency,
    System.Boolean drawIntoDevice = false)
    {
        // The bitmap has this many pixels per canvas unit. Example: bounds 10.5 by 4 give a bitmap
        // of ceil(52.5) = 53 by 20 pixels.
        const float scaleFactor = 5f;
        matrix = canvas.__ne9ceac9640246c4a1f0fa180().__na0ef88c7ca4db1dd46be65a3()
        .Clone();
        System.Drawing.Bitmap bitmap;
        {
            ShapeGroup3 texturePatternCanvas = new ShapeGroup3();
            TransformMatrix4 textureMatrix =
                (matrix as MatrixAdapter).Produce().ffsu();
            System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;
            // Holds one three-element array per record. Flags 1 and 2 copy vertices from the array
            // before it, at index Count - 2.
            List<System.Drawing.PointF[]> points = new System.Collections.Generic.List<PointF[]>();
            List<Color[]> colors = new System.Collections.Generic.List<Color[]>();
            reader.Position = 0;
            const UInt32 verticesPerRow = 0, verticesSpecified = 1;
            Int32 alpha = (int)(transparency * 255);
            while (reader.Position != reader.Length)
            {
                bool[] bits = new bool[bitsPerFlag];
                reader.Zksf6pnabZps7IGks6yL53(bits);
                // A new slot is added for every record before its flag is checked, so the reuse
                // cases below read the previous record's vertices.
                points.Add(new System.Drawing.PointF[3]);
                colors.Add(new System.Drawing.Color[3]);
                switch (BitsToUInt32(bits))
                {
                    case verticesPerRow:
                        points[points.Count - 1][0] = ReadPoint();
                        colors[colors.Count - 1][0] = ReadColor(alpha);
                        reader.Zksf6pnabZps7IGks6yL53(bits);
                        points[points.Count - 1][1] = ReadPoint();
                        colors[colors.Count - 1][1] = ReadColor(alpha);
                        reader.Zksf6pnabZps7IGks6yL53(bits);
                        points[points.Count - 1][2] = ReadPoint();
                        colors[colors.Count - 1][2] = ReadColor(alpha);
                        break;
                    // This is the same reuse as in Evaluate: flag 1 gives (b, c, new) from the
                    // previous triangle.
                    case verticesSpecified + 0:
                        points[points.Count - 1][0] = points[points.Count - 2][1];
                        colors[colors.Count - 1][0] = colors[colors.Count - 2][1];
                        points[points.Count - 1][1] = points[points.Count - 2][2];
                        colors[colors.Count - 1][1] = colors[colors.Count - 2][2];
                        points[points.Count - 1][2] = ReadPoint();
                        colors[colors.Count - 1][2] = ReadColor(alpha);
                        break;
                    // Flag 2 gives (a, c, new) from the previous triangle.
                    case verticesSpecified + 1:
                        points[points.Count - 1][0] = points[points.Count - 2][0];
                        colors[colors.Count - 1][0] = colors[colors.Count - 2][0];
                        points[points.Count - 1][1] = points[points.Count - 2][2];
                        colors[colors.Count - 1][1] = colors[colors.Count - 2][2];
                        points[points.Count - 1][2] = ReadPoint();
                        colors[colors.Count - 1][2] = ReadColor(alpha);
                        break;
                    default:
                        throw new System.Exception(StringDecoder2.GetString(1581115538) + BitsToUInt32(bits));
                }

                // Array.Clone copies the PointF values, so passing boundsPoints to
                // textureMatrix.ffsc leaves the stored vertices unchanged for the drawing pass.
                System.Drawing.PointF[] boundsPoints = (System.Drawing.PointF[])points[points.Count - 1].Clone();
                textureMatrix.ffsc(boundsPoints);
                System.Drawing.RectangleF temp = ComputeBounds(boundsPoints);
                // RectangleF.Empty marks that no triangle has been measured yet. After the first
                // triangle, each new box is unioned in.
                bounds = bounds == System.Drawing.RectangleF.Empty
                ? temp
                : System.Drawing.RectangleF.Union(bounds, temp);
            }

            // The bounds are clipped to the canvas, which limits the bitmap size. An empty
            // intersection leaves nothing to draw.
            bounds.Intersect(new System.Drawing.RectangleF(0, 0, (float)canvas.Width(),
                (float)canvas.Height()));
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return texturePatternCanvas;
            ImageFill2 _texturePattern = null;
            // ffsg receives -Left, -Top and ffsf receives the scale factor, and both are appended
            // after the existing transform. The texture transform built further down, from
            // 1/scaleFactor and Left, Top, gives the reverse mapping.
            textureMatrix.ffsg(-bounds.Left, -bounds.Top, System.Drawing.Drawing2D.MatrixOrder.Append);
            textureMatrix.ffsf(scaleFactor, scaleFactor, System.Drawing.Drawing2D.MatrixOrder.Append);
            bitmap = new Bitmap((int)Math.Ceiling(bounds.Width * scaleFactor),
                (int)Math.Ceiling(bounds.Height * scaleFactor));
            try
            {
                {
                    // The using declaration below disposes the Graphics when this inner block
                    // ends, so all drawing is finished before the bitmap is encoded.
                    int i;
                    using System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap);
                    for (i = 0; i < points.Count; i++)
                    {
                        // Unlike the cloned copies used for measuring, the stored vertex arrays
                        // themselves are passed to textureMatrix.ffsc here.
                        textureMatrix.ffsc(points[i]);
                        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                        path.AddPolygon(new System.Drawing.PointF[]
                            { points[i][0], points[i][1], points[i][2] });
                        path.CloseFigure();
                        PathGradientBrush b = null;
                        {
                            try
                            {
                                // The brush is built from the point array, while the fill and the
                                // outline use the closed polygon path made from the same points.
                                b = new System.Drawing.Drawing2D.PathGradientBrush(points[i]);
                            }
                            catch (System.Exception ex)
                            {
                                CommonHelpers.IgnoreException(ex);
                            }
                        }

                        // Without a brush, the triangle is drawn as three edges, each in the
                        // colour of the vertex it starts from.
                        if (b == null)
                        {
                            using (Pen pen = new Pen(colors[i][0]))
                                g.DrawLine(pen, points[i][0], points[i][1]);
                            using (Pen pen = new Pen(colors[i][1]))
                                g.DrawLine(pen, points[i][1], points[i][2]);
                            using (Pen pen = new Pen(colors[i][2]))
                                g.DrawLine(pen, points[i][2], points[i][0]);
                        }
                        else
                        {
                            // The centre colour is the integer average of the corners. For
                            // example, red channels of 255, 0 and 0 give 85.
                            b.CenterColor = Color.FromArgb(alpha,
                                (colors[i][0].R + colors[i][1].R + colors[i][2].R) / 3,
                                (colors[i][0].G + colors[i][1].G + colors[i][2].G) / 3,
                                (colors[i][0].B + colors[i][1].B + colors[i][2].B) / 3);
                            b.SurroundColors = new[] { colors[i][0], colors[i][1], colors[i][2] };
                            g.FillPath(b, path);
                            // After the fill, the outline is stroked with a pen made from the same
                            // brush, so the edge pixels also get the gradient.
                            using (Pen pen = new Pen(b))
                                g.DrawPath(pen, path);
                            b.Dispose();
                        }
                        path.Dispose();
                    }
                }

                // The PNG bytes are captured in memory and handed to ImageFill2 with
                // WrapMode.Clamp.
                byte[] imageBytes;
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    imageBytes = ms.ToArray();
                }

                _texturePattern = new ImageFill2(imageBytes, System.Drawing.Drawing2D.WrapMode.Clamp);
                // Scaling by 1/5 and offsetting to bounds.Left, bounds.Top maps bitmap pixels back
                // to canvas space.
                _texturePattern.SetTransform(new TransformMatrix4(1 / scaleFactor, 0, 0, 1 / scaleFactor,
                    bounds.Left, bounds.Top));
            }
            finally
            {
                // The bitmap is disposed even if drawing or encoding throws, and only the PNG
                // bytes outlive it.
                bitmap.Dispose();
            }

            if (_texturePattern == null)
                return texturePatternCanvas;
            else
            {
                // As in Evaluate, the texture is painted over a rectangle that covers the whole
                // canvas.
                IPathBuilder7 pathBuilder = ObjectFactory6.CreateBorder(canvas.Resources());
                pathBuilder.MoveTo(0, 0);
                pathBuilder.LineTo(0, canvas.Height());
                pathBuilder.LineTo(canvas.Width(),
                    canvas.Height());
                pathBuilder.LineTo(canvas.Width(), 0);
                texturePatternCanvas.AddItem(new ContentPainter((pathBuilder as PathShape2).Produce(),
                    _texturePattern));
                return texturePatternCanvas;
            }
        }
    }
    /// <summary>
    /// Returns the axis-aligned box of the points and needs at least one point. Example: (1,5),
    /// (4,2) and (3,3) give left 1, top 2, right 4 and bottom 5, so width 3 and height 3.
    /// </summary>
    private RectangleF ComputeBounds(PointF[] points)
    {
        var minX = points[0].X;
        var minY = points[0].Y;
        var maxX = points[0].X;
        var maxY = points[0].Y;
        for (var i = 1; i < points.Length; i++)
        {
            minX = Math.Min(minX, points[i].X);
            minY = Math.Min(minY, points[i].Y);
            maxX = Math.Max(maxX, points[i].X);
            maxY = Math.Max(maxY, points[i].Y);
        }

        return RectangleF.FromLTRB(minX, minY, maxX, maxY);
    }
    /// <summary>
    /// MemberwiseClone is shallow, so the copy shares the reader, the decode list and the colour
    /// resolver, and evaluating either one moves the same reader position.
    /// </summary>
    public override IByteCursor Duplicate()
    {
        return (IByteCursor)MemberwiseClone();
    }
}
