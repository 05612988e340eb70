/*
 * Renders a mesh of four-sided patches from a packed bit stream, where each record holds a flag,
 * sixteen points and four corner colours. Evaluate reads every record in one pass and builds
 * vector region fills: gradient brushes for large patches, one averaged colour for small ones.
 * When the page asks for raster output it hands off to RenderBitmap instead. RenderBitmap makes
 * two passes: the first only measures the union of patch bounds, and the second paints the patches
 * into a bitmap of that size, which is laid over the page as a PNG image fill. Both methods rewind
 * the shared reader to position zero first, so each call re-reads the whole stream.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class CoonsPatchRenderer : PathEvaluator
{
    #region Private Fields

    /// <summary>
    /// Width in bits of each packed x or y coordinate; it also sets the 2^n - 1 ceiling used to
    /// scale coordinates.
    /// </summary>
    private readonly int bitsPerCoordinate;

    /// <summary>
    /// Width in bits of each packed colour component; the ceiling for colour scaling is derived
    /// from it.
    /// </summary>
    private readonly int bitsPerColorComponent;

    /// <summary>
    /// Width in bits of the flag that opens every patch record; only a flag value of zero is
    /// accepted.
    /// </summary>
    private readonly int bitsPerFlag;

    /// <summary>
    /// Decode ranges as pairs: elements 0-1 map x, 2-3 map y, and from element 4 there is one pair
    /// per colour component.
    /// </summary>
    private readonly List<double> decodedArray;

    /// <summary>
    /// Reader over the packed patch data; both rendering methods reset its Position and every read
    /// advances it, so record fields must always be read in the same order.
    /// </summary>
    private readonly BitReader3 shardingForAI;

    /// <summary>
    /// Taken from the base class's context; its GetBitsPerComponent result is used as the number of
    /// colour values read per corner.
    /// </summary>
    private readonly IImageProcessor imageProcessor;

    /// <summary>
    /// Rebuilt from the page context at the start of each rendering call.
    /// </summary>
    private IMatrix transformationMatrix;

    /// <summary>
    /// Cached 2^bitsPerCoordinate - 1, where zero means not yet computed; this works because the
    /// constructor rejects a width of zero.
    /// </summary>
    private long initialMaxValue = 0;

    /// <summary>
    /// Cached 2^bitsPerColorComponent - 1, using the same zero-means-unset rule.
    /// </summary>
    private long maximumMaxValue = 0;

    /// <summary>
    /// Turns the colour built from decoded component values into an RGB colour inside
    /// ReadAndEvaluateColorValues.
    /// </summary>
    private readonly ColorResolver2 colorResolver = new ColorResolver2();

    #endregion

    #region Constructors
    /// <summary>
    /// A width of zero is refused with an exception; if it were accepted, the scaling ceiling 2^0 -
    /// 1 would be 0 and ScaleTheValue would divide by it. shardingForAI is stored without a null
    /// check.
    /// </summary>
    public CoonsPatchRenderer(EvaluationHandler currentFormResource, object[] fillColor, object currentGraphicsState, IBox4 pdfFunctionStream, int bitsPerCoordinate, int bitsPerColorComponent, int bitsPerFlag, List<double> decodedArray, IByteCursor shadingOwner, IMatrix shadingMatrix, BitReader3 shardingForAI)
        : base(currentFormResource, fillColor, currentGraphicsState, pdfFunctionStream, null, shadingOwner, shadingMatrix)
    {
        if (bitsPerCoordinate == 0)
        {
            throw new ArgumentNullException("bitsPerCoordinate");
        }

        if (bitsPerColorComponent == 0)
        {
            throw new ArgumentNullException("bitsPerColorComponent");
        }

        if (bitsPerFlag == 0)
        {
            throw new ArgumentNullException("bitsPerFlag");
        }

        if (decodedArray == null)
        {
            throw new ArgumentNullException("decodedArray");
        }

        this.bitsPerCoordinate = bitsPerCoordinate;

        this.bitsPerColorComponent = bitsPerColorComponent;

        this.bitsPerFlag = bitsPerFlag;

        this.decodedArray = decodedArray;

        this.shardingForAI = shardingForAI;

        // The as-cast yields null when the context does not implement IImageProcessor; colour
        // reading depends on it being present.
        this.imageProcessor = this.context as IImageProcessor;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Example: bitsPerCoordinate 16 gives Math.Pow(2, 16) - 1 = 65535, which is stored so later
    /// calls return the cached value.
    /// </summary>
    private long CalculateInitialMaxValue()
    {
        if (this.initialMaxValue != 0)
        {
            return this.initialMaxValue;
        }

        CoonsPatchRenderer currentObject = this;

        long thisValue = Convert.ToInt64(Math.Pow(2, this.bitsPerCoordinate) - 1);
        currentObject.initialMaxValue = thisValue;

        return thisValue;
    }

    /// <summary>
    /// Same caching for colour components: 8 bits give 255.
    /// </summary>
    private long CalculateMaximumMaxValue()
    {
        if (this.maximumMaxValue != 0)
        {
            return this.maximumMaxValue;
        }

        CoonsPatchRenderer currentObject = this;

        long thisValue = Convert.ToInt64(Math.Pow(2, this.bitsPerColorComponent) - 1);
        currentObject.maximumMaxValue = thisValue;

        return thisValue;
    }

    /// <summary>
    /// Lower x decode bound, element 0, converted with Convert.ToInt32, which rounds to the nearest
    /// integer with ties to even, so 0.5 becomes 0 and 1.5 becomes 2.
    /// </summary>
    private int CalculatedecodedArray_0_1()
    {
        CoonsPatchRenderer currentObject = this;

        return Convert.ToInt32(currentObject.decodedArray[0]);
    }

    /// <summary>
    /// Upper x decode bound, element 1, rounded the same way.
    /// </summary>
    private int CalculatedecodedArray_2_3()
    {
        CoonsPatchRenderer currentObject = this;

        return Convert.ToInt32(currentObject.decodedArray[1]);
    }

    /// <summary>
    /// Lower y decode bound, element 2.
    /// </summary>
    private int CalculatedecodedArray_4_5()
    {
        CoonsPatchRenderer currentObject = this;

        return Convert.ToInt32(currentObject.decodedArray[2]);
    }

    /// <summary>
    /// Upper y decode bound, element 3.
    /// </summary>
    private int CalculatedecodedArray_6_7()
    {
        CoonsPatchRenderer currentObject = this;

        return Convert.ToInt32(currentObject.decodedArray[3]);
    }

    /// <summary>
    /// Reads one corner colour. For each component, a bitsPerColorComponent-bit value is scaled
    /// into its decode pair starting at element 4, so component 0 uses elements 4-5 and component 1
    /// uses 6-7. Example: 8 bits, raw 255 and range 0..1 give 1.0; an RGB result of (1, 0.5, 0)
    /// becomes (255, 128, 0), since 127.5 rounds to the even 128.
    /// </summary>
    private Color ReadAndEvaluateColorValues(int alphaValue)
    {
        int countValues = this.imageProcessor.GetBitsPerComponent();

        double[] inputFunctions = new double[countValues];

        // One buffer is reused for every component, and each read overwrites it fully.
        bool[] data = new bool[this.bitsPerColorComponent];

        for (int index = 0; index < countValues; index++)
        {
            this.shardingForAI.Zksf6pnabZps7IGks6yL53(data);
            inputFunctions[index] = this.ScaleTheValue(
                    CoonsPatchRenderer.BitsToUInt(data),
                    this.CalculateMaximumMaxValue(),
                    Convert.ToInt32(this.decodedArray[4 + (2 * index)]),
                    Convert.ToInt32(this.decodedArray[4 + (2 * index) + 1]));
        }

        IDataSource2 colorSource = PdfObjectFactory.CreateColorWithCache(inputFunctions, this.imageProcessor, false);
        // The resolver's result is cast to RgbColor3, so any other colour type throws
        // InvalidCastException.
        RgbColor3 item = (RgbColor3)this.colorResolver.__n05f0079fdac83213de485c42(colorSource, this.imageProcessor);

        // Channels in 0..1 are multiplied by 255; Color.FromArgb throws if any argument, alpha
        // included, falls outside 0..255.
        return Color.FromArgb(alphaValue, Convert.ToInt32(item.GetRed() * 255), Convert.ToInt32(item.GetGreen() * 255), Convert.ToInt32(item.GetBlue() * 255));
    }

    /// <summary>
    /// Linear map from 0..valueMax onto decodeA..decodeAffine. Example: value 32768, valueMax 65535
    /// and range 0..100 give 32768 * 100 / 65535 ≈ 50.0; value 0 gives decodeA and valueMax gives
    /// decodeAffine.
    /// </summary>
    private float ScaleTheValue(uint value, long valueMax, float decodeA, float decodeAffine)
    {
        return decodeA + ((float)value * (decodeAffine - decodeA) / valueMax);
    }

    /// <summary>
    /// Reads x then y, each bitsPerCoordinate bits wide and sharing one buffer; x is scaled into
    /// decode elements 0-1 and y into 2-3.
    /// </summary>
    private PointF ReadXandY()
    {
        bool[] data = new bool[this.bitsPerCoordinate];
        var returned = PointF.Empty;

        this.shardingForAI.Zksf6pnabZps7IGks6yL53(data);
        returned.X = ScaleTheValue(BitsToUInt(data), CalculateInitialMaxValue(), CalculatedecodedArray_0_1(), CalculatedecodedArray_2_3());

        this.shardingForAI.Zksf6pnabZps7IGks6yL53(data);
        returned.Y = ScaleTheValue(BitsToUInt(data), CalculateInitialMaxValue(), CalculatedecodedArray_4_5(), CalculatedecodedArray_6_7());

        return returned;
    }

    /// <summary>
    /// True unless all three points share an x value or all three share a y value, that is, unless
    /// they lie on one vertical or horizontal line. Example: (0,0), (0,5), (0,9) gives false;
    /// (0,0), (0,5), (3,9) gives true. Points collinear on a slant still pass.
    /// </summary>
    private bool PointCheck(PointF first, PointF second, PointF third)
    {
        return (first.X != second.X || second.X != third.X) && (first.Y != second.Y || second.Y != third.Y);
    }

    /// <summary>
    /// Same test for four points, used for the quad spanned by the patch corners.
    /// </summary>
    private bool PointCheck(PointF first, PointF second, PointF third, PointF fourth)
    {
        return (first.X != second.X || second.X != third.X || third.X != fourth.X) && (first.Y != second.Y || second.Y != third.Y || third.Y != fourth.Y);
    }

    /// <summary>
    /// Averages red, green and blue with integer division; the result is opaque because the input
    /// alpha is dropped. Example: reds of 255, 0, 0 and 0 give 63.
    /// </summary>
    private Color GenerateColor(Color clr1, Color clr2, Color clr3, Color clr4)
    {
        int value1 = clr1.R + clr2.R + clr3.R + clr4.R;
        int value2 = clr1.G + clr2.G + clr3.G + clr4.G;
        int value3 = clr1.B + clr2.B + clr3.B + clr4.B;

        return Color.FromArgb(value1 / 4, value2 / 4, value3 / 4);
    }

    /// <summary>
    /// Vector gradient fill for one patch. pointsInRow is transformed in place by matrix, so
    /// afterwards the caller's array holds device coordinates. Corners 0, 3, 6 and 9 take clr1 to
    /// clr4 (the caller passes colours 1, 2, 4, 3 to match the clr1, clr2, clr4, clr3 parameter
    /// order). Each edge adds two corner-control-corner triangles, then the corner quad or a solid
    /// fallback follows. Every fill uses the same region, and brushes are handed to figureRenderer,
    /// not disposed here. Points 12-15 are unused.
    /// </summary>
    private void ModifyData(PointF[] pointsInRow, System.Drawing.Region region, System.Drawing.Drawing2D.Matrix matrix, ref Color clr1, ref Color clr2, ref Color clr4, ref Color clr3, PatternRenderer figureRenderer)
    {
        matrix.TransformPoints(pointsInRow);

        System.Drawing.Drawing2D.PathGradientBrush brush;

        // Each triangle is added only when PointCheck finds it is not flat along an axis; its
        // centre sits on one corner and takes that corner's colour.
        if (this.PointCheck(pointsInRow[0], pointsInRow[1], pointsInRow[3]))
        {
            brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[0], pointsInRow[1], pointsInRow[3] });
            brush.SurroundColors = new Color[] { clr1, clr1, clr2 };
            brush.CenterPoint = pointsInRow[0];
            brush.CenterColor = clr1;
            figureRenderer.Add(new RegionFill(region, brush));
        }

        if (this.PointCheck(pointsInRow[0], pointsInRow[2], pointsInRow[3]))
        {
            brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[0], pointsInRow[2], pointsInRow[3] });
            brush.SurroundColors = new Color[] { clr1, clr2, clr2 };
            brush.CenterPoint = pointsInRow[3];
            brush.CenterColor = clr2;
            figureRenderer.Add(new RegionFill(region, brush));
        }

        if (this.PointCheck(pointsInRow[3], pointsInRow[4], pointsInRow[6]))
        {
            brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[3], pointsInRow[4], pointsInRow[6] });
            brush.SurroundColors = new Color[] { clr2, clr2, clr3 };
            brush.CenterPoint = pointsInRow[3];
            brush.CenterColor = clr2;
            figureRenderer.Add(new RegionFill(region, brush));
        }

        if (this.PointCheck(pointsInRow[3], pointsInRow[5], pointsInRow[6]))
        {
            brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[3], pointsInRow[5], pointsInRow[6] });
            brush.SurroundColors = new Color[] { clr2, clr3, clr3 };
            brush.CenterPoint = pointsInRow[6];
            brush.CenterColor = clr3;
            figureRenderer.Add(new RegionFill(region, brush));
        }

        if (this.PointCheck(pointsInRow[6], pointsInRow[7], pointsInRow[9]))
        {
            brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[6], pointsInRow[7], pointsInRow[9] });
            brush.SurroundColors = new Color[] { clr3, clr3, clr4 };
            brush.CenterPoint = pointsInRow[6];
            brush.CenterColor = clr3;
            figureRenderer.Add(new RegionFill(region, brush));
        }

        if (this.PointCheck(pointsInRow[6], pointsInRow[8], pointsInRow[9]))
        {
            brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[6], pointsInRow[8], pointsInRow[9] });
            brush.SurroundColors = new Color[] { clr3, clr4, clr4 };
            brush.CenterPoint = pointsInRow[9];
            brush.CenterColor = clr4;
            figureRenderer.Add(new RegionFill(region, brush));
        }

        if (this.PointCheck(pointsInRow[9], pointsInRow[10], pointsInRow[0]))
        {
            brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[9], pointsInRow[10], pointsInRow[0] });
            brush.SurroundColors = new Color[] { clr4, clr4, clr1 };
            brush.CenterPoint = pointsInRow[9];
            brush.CenterColor = clr4;
            figureRenderer.Add(new RegionFill(region, brush));
        }

        if (this.PointCheck(pointsInRow[9], pointsInRow[11], pointsInRow[0]))
        {
            brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[9], pointsInRow[11], pointsInRow[0] });
            brush.SurroundColors = new Color[] { clr4, clr1, clr1 };
            brush.CenterPoint = pointsInRow[0];
            brush.CenterColor = clr1;
            figureRenderer.Add(new RegionFill(region, brush));
        }

        // The quad over the four corners is added after the eight triangles.
        if (this.PointCheck(pointsInRow[0], pointsInRow[3], pointsInRow[6], pointsInRow[9]))
        {
            brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[0], pointsInRow[3], pointsInRow[6], pointsInRow[9] });
            brush.SurroundColors = new Color[] { clr1, clr2, clr3, clr4 };
            brush.CenterPoint = pointsInRow[0];
            brush.CenterColor = clr1;
            figureRenderer.Add(new RegionFill(region, brush));
        }
        else
        {
            // When the quad is flat along an axis, the whole region gets clr1 as a solid colour.
            System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(clr1);

            figureRenderer.Add(new RegionFill(region, solidBrush));
        }
    }

    #endregion Private Methods

    #region Public methods

    /// <summary>
    /// Packs bits most significant first: [true, false, true] gives 1&lt;&lt;2 | 1&lt;&lt;0 = 5,
    /// and an empty array gives 0. Lengths up to 32 fit a uint.
    /// </summary>
    public static uint BitsToUInt(bool[] bits)
    {
        uint value = 0;

        for (int index = 0; index < bits.Length; index++)
        {
            if (bits[index])
            {
                value |= 1u << (bits.Length - 1 - index);
            }
        }

        return value;
    }

    /// <summary>
    /// Raster path. Pass one reads every record only to find the union of patch bounds. Pass two
    /// rewinds the reader and paints each patch into a bitmap sized to those bounds. The bitmap is
    /// saved as a PNG into an ImageFill2, placed back at the bounds' corner, and painted over a
    /// page-sized path. Returns an empty ShapeGroup3 when the clipped bounds have zero width or
    /// height.
    /// </summary>
    public ITransaction RenderBitmap(IPageContext2 pageContext, double alpha, bool useImageInterpolation)
    {
        // Stored in the field and copied into a TransformMatrix4 below; it must be set before the
        // read loops.
        this.transformationMatrix = PathEvaluator.BuildPathValue(pageContext, this.target, useImageInterpolation);

        #region VARIABLES

        int indexOfFormVal, indexOfVertex;

        ShapeGroup3 result = new ShapeGroup3();

        TransformMatrix4 transformation = new TransformMatrix4(
            this.transformationMatrix.__n7dda3dacf7fd34948a623423(),
            this.transformationMatrix.GetM12(),
            this.transformationMatrix.GetM21(),
            this.transformationMatrix.GetM22(),
            this.transformationMatrix.GetOffsetX(),
            this.transformationMatrix.GetOffsetY());

        BoundsCalculator2 boundsCalculator = new BoundsCalculator2();

        RectangleF totalBounds = RectangleF.Empty;

        ImageFill2 imageFill;

        // Rewind so that the first pass starts at the first record.
        this.shardingForAI.Position = 0;

        // Alpha in 0..1 becomes 0..255 by truncation, so 0.5 gives 127.
        indexOfFormVal = (int)(alpha * 255);

        #endregion

        // Each record is a flag, 16 points and 4 colours; both passes must consume records the
        // same way so that pass two stays aligned.
        while (this.shardingForAI.Position != this.shardingForAI.Length)
        {
            bool[] flagBits = new bool[this.bitsPerFlag];
            this.shardingForAI.Zksf6pnabZps7IGks6yL53(flagBits);

            uint key1 = CoonsPatchRenderer.BitsToUInt(flagBits);

            // Only flag 0 is accepted; any other value throws, with the flag appended to the
            // message.
            if (key1 != 0)
            {
                throw new Exception(StringDecoder2.GetString(1581116373) + key1);
            }

            var pointsInRow = new PointF[16];

            for (indexOfVertex = 0; indexOfVertex < 16; indexOfVertex++)
            {
                PointF item = this.ReadXandY();
                pointsInRow[indexOfVertex] = item;
            }

            // The colour values are read only to advance the stream.
            this.ReadAndEvaluateColorValues(indexOfFormVal);
            this.ReadAndEvaluateColorValues(indexOfFormVal);
            this.ReadAndEvaluateColorValues(indexOfFormVal);
            this.ReadAndEvaluateColorValues(indexOfFormVal);

            transformation.ffsc(pointsInRow);

            GraphicsPath2 patchPath = new GraphicsPath2();
            ClosedPath closedPath = new ClosedPath();
            patchPath.AddChild(closedPath);
            // AddBeziers receives all 16 points, and the measured bounds of this path feed the
            // union.
            closedPath.AddBeziers(pointsInRow);

            RectangleF patchBounds = boundsCalculator.MeasureBounds(patchPath);
            // RectangleF.Empty means no patch has been measured yet, so the first patch's bounds
            // replace it and later bounds are unioned in.
            totalBounds = totalBounds == RectangleF.Empty ? patchBounds : RectangleF.Union(totalBounds, patchBounds);
        }

        // Clip to the page; Intersect leaves an empty rectangle when the two do not overlap, which
        // the zero-size check below catches.
        totalBounds.Intersect(new RectangleF(0, 0, (float)pageContext.Width(), (float)pageContext.Height()));

        if (totalBounds.Width.Equals(0f) || totalBounds.Height.Equals(0f))
        {
            return result;
        }

        imageFill = null;

        // ffsh is given a translation by (-Left, -Top) with MatrixOrder.Append, so pass two draws
        // relative to the bitmap's origin.
        transformation.ffsh(new TransformMatrix4(1, 0, 0, 1, -totalBounds.Left, -totalBounds.Top), MatrixOrder.Append);

        // Ceiling keeps partial pixels: bounds of 10.2 x 5.7 give an 11 x 6 bitmap.
        Bitmap bitmap = new Bitmap((int)Math.Ceiling(totalBounds.Width), (int)Math.Ceiling(totalBounds.Height));

        // The finally block disposes the bitmap even when drawing or encoding throws.
        try
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Pass two rewinds and must read each record exactly as pass one did.
                this.shardingForAI.Position = 0;

                while (this.shardingForAI.Position != this.shardingForAI.Length)
                {
                    bool[] flagBits = new bool[this.bitsPerFlag];
                    this.shardingForAI.Zksf6pnabZps7IGks6yL53(flagBits);

                    uint key1 = CoonsPatchRenderer.BitsToUInt(flagBits);

                    if (key1 != 0)
                    {
                        throw new Exception(StringDecoder2.GetString(1581116373) + key1);
                    }

                    var pointsInRow = new PointF[16];

                    for (indexOfVertex = 0; indexOfVertex < 16; indexOfVertex++)
                    {
                        PointF item = this.ReadXandY();
                        pointsInRow[indexOfVertex] = item;
                    }

                    Color colorValue1 = this.ReadAndEvaluateColorValues(indexOfFormVal);
                    Color colorValue2 = this.ReadAndEvaluateColorValues(indexOfFormVal);
                    Color colorValue3 = this.ReadAndEvaluateColorValues(indexOfFormVal);
                    Color colorValue4 = this.ReadAndEvaluateColorValues(indexOfFormVal);

                    transformation.ffsc(pointsInRow);

                    // The outline uses only points 0-11, as four cubic Béziers meeting at corners
                    // 0, 3, 6 and 9 and closing back to point 0.
                    System.Drawing.Drawing2D.GraphicsPath graphicsPath = new GraphicsPath();
                    graphicsPath.AddBezier(pointsInRow[0], pointsInRow[1], pointsInRow[2], pointsInRow[3]);
                    graphicsPath.AddBezier(pointsInRow[3], pointsInRow[4], pointsInRow[5], pointsInRow[6]);
                    graphicsPath.AddBezier(pointsInRow[6], pointsInRow[7], pointsInRow[8], pointsInRow[9]);
                    graphicsPath.AddBezier(pointsInRow[9], pointsInRow[10], pointsInRow[11], pointsInRow[0]);

                    // Same shading scheme as ModifyData, but each brush fills the patch path
                    // directly and is disposed after use.
                    System.Drawing.Drawing2D.PathGradientBrush brush = null;

                    if (this.PointCheck(pointsInRow[0], pointsInRow[1], pointsInRow[3]))
                    {
                        brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[0], pointsInRow[1], pointsInRow[3] });
                        brush.SurroundColors = new Color[] { colorValue1, colorValue1, colorValue2 };
                        brush.CenterPoint = pointsInRow[0];
                        brush.CenterColor = colorValue1;
                        graphics.FillPath(brush, graphicsPath);
                        brush.Dispose();
                    }

                    if (this.PointCheck(pointsInRow[0], pointsInRow[2], pointsInRow[3]))
                    {
                        brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[0], pointsInRow[2], pointsInRow[3] });
                        brush.SurroundColors = new Color[] { colorValue1, colorValue2, colorValue2 };
                        brush.CenterPoint = pointsInRow[3];
                        brush.CenterColor = colorValue2;
                        graphics.FillPath(brush, graphicsPath);
                        brush.Dispose();
                    }

                    if (this.PointCheck(pointsInRow[3], pointsInRow[4], pointsInRow[6]))
                    {
                        brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[3], pointsInRow[4], pointsInRow[6] });
                        brush.SurroundColors = new Color[] { colorValue2, colorValue2, colorValue3 };
                        brush.CenterPoint = pointsInRow[3];
                        brush.CenterColor = colorValue2;
                        graphics.FillPath(brush, graphicsPath);
                        brush.Dispose();
                    }

                    if (this.PointCheck(pointsInRow[3], pointsInRow[5], pointsInRow[6]))
                    {
                        brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[3], pointsInRow[5], pointsInRow[6] });
                        brush.SurroundColors = new Color[] { colorValue2, colorValue3, colorValue3 };
                        brush.CenterPoint = pointsInRow[6];
                        brush.CenterColor = colorValue3;
                        graphics.FillPath(brush, graphicsPath);
                        brush.Dispose();
                    }

                    if (this.PointCheck(pointsInRow[6], pointsInRow[7], pointsInRow[9]))
                    {
                        brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[6], pointsInRow[7], pointsInRow[9] });
                        brush.SurroundColors = new Color[] { colorValue3, colorValue3, colorValue4 };
                        brush.CenterPoint = pointsInRow[6];
                        brush.CenterColor = colorValue3;
                        graphics.FillPath(brush, graphicsPath);
                        brush.Dispose();
                    }

                    if (this.PointCheck(pointsInRow[6], pointsInRow[8], pointsInRow[9]))
                    {
                        brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[6], pointsInRow[8], pointsInRow[9] });
                        brush.SurroundColors = new Color[] { colorValue3, colorValue4, colorValue4 };
                        brush.CenterPoint = pointsInRow[9];
                        brush.CenterColor = colorValue4;
                        graphics.FillPath(brush, graphicsPath);
                        brush.Dispose();
                    }

                    if (this.PointCheck(pointsInRow[9], pointsInRow[10], pointsInRow[0]))
                    {
                        brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[9], pointsInRow[10], pointsInRow[0] });
                        brush.SurroundColors = new Color[] { colorValue4, colorValue4, colorValue1 };
                        brush.CenterPoint = pointsInRow[9];
                        brush.CenterColor = colorValue4;
                        graphics.FillPath(brush, graphicsPath);
                        brush.Dispose();
                    }

                    if (this.PointCheck(pointsInRow[9], pointsInRow[11], pointsInRow[0]))
                    {
                        brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[9], pointsInRow[11], pointsInRow[0] });
                        brush.SurroundColors = new Color[] { colorValue4, colorValue1, colorValue1 };
                        brush.CenterPoint = pointsInRow[0];
                        brush.CenterColor = colorValue1;
                        graphics.FillPath(brush, graphicsPath);
                        brush.Dispose();
                    }

                    // Whichever brush fills the corner quad is kept to stroke the path outline,
                    // then disposed.
                    Brush outlineBrush;

                    if (this.PointCheck(pointsInRow[0], pointsInRow[3], pointsInRow[6], pointsInRow[9]))
                    {
                        brush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[] { pointsInRow[0], pointsInRow[3], pointsInRow[6], pointsInRow[9] });
                        brush.SurroundColors = new Color[] { colorValue1, colorValue2, colorValue3, colorValue4 };
                        brush.CenterPoint = pointsInRow[0];
                        brush.CenterColor = colorValue1;
                        graphics.FillPath(brush, graphicsPath);
                        outlineBrush = brush;
                    }
                    else
                    {
                        System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(colorValue1);
                        graphics.FillPath(solidBrush, graphicsPath);
                        outlineBrush = solidBrush;
                    }

                    // Stroking the outline with the final brush paints the edge pixels too; the
                    // pen is disposed before its brush.
                    using (Pen pen = new Pen(outlineBrush))
                    {
                        graphics.DrawPath(pen, graphicsPath);
                    }

                    outlineBrush.Dispose();
                    graphicsPath.Dispose();
                }
            }

            byte[] imageData;

            using (MemoryStream stream = new MemoryStream())
            {
                // PNG keeps the alpha channel of the drawn colours.
                bitmap.Save(stream, ImageFormat.Png);
                imageData = stream.ToArray();
            }

            imageFill = new ImageFill2(imageData, WrapMode.Clamp);
            // Translating by the bounds' corner undoes the earlier shift, so the image lands at
            // its page position.
            imageFill.SetTransform(new TransformMatrix4(1, 0, 0, 1, totalBounds.Left, totalBounds.Top));
        }
        finally
        {
            bitmap.Dispose();
        }

        if (imageFill == null)
        {
            return result;
        }

        // A rectangle covering the whole page is the shape that the image fill paints.
        IPathBuilder7 pathBuilder = ObjectFactory6.CreateBorder(pageContext.Resources());
        pathBuilder.MoveTo(0f, 0f);
        pathBuilder.LineTo(0f, pageContext.Height());
        pathBuilder.LineTo(pageContext.Width(), pageContext.Height());
        pathBuilder.LineTo(pageContext.Width(), 0f);

        // The builder is cast to PathShape2 to produce the shape handed to ContentPainter.
        result.AddItem(new ContentPainter((pathBuilder as PathShape2).Produce(), imageFill));

        return result;
    }

    /// <summary>
    /// Vector path, unless Resources() reports RenderFlags2.Raster, which hands off to
    /// RenderBitmap. A single pass reads every record and adds one region fill per small patch, or
    /// several per large patch, to a PatternRenderer that is returned.
    /// </summary>
    public override ITransaction Evaluate(IPageContext2 pageContext, double alpha, bool useImageInterpolation, RenderFlags2? renderFlags = null)
    {
        if (pageContext.Resources() == RenderFlags2.Raster)
        {
            return this.RenderBitmap(pageContext, alpha, useImageInterpolation);
        }

        this.transformationMatrix = PathEvaluator.BuildPathValue(pageContext, this.target, useImageInterpolation);

        #region VARIABLES

        int indexOfTransformation, indexOfVertex;

        Region region;
        // The matrix from BuildPathValue must be a TransformMatrix5 here for Produce to be
        // reached.
        Matrix matrix = (this.transformationMatrix as TransformMatrix5).Produce();

        PatternRenderer figureRenderer = new PatternRenderer();

        this.shardingForAI.Position = 0;

        // Alpha is truncated to 0..255 the same way as in RenderBitmap.
        indexOfTransformation = (int)(alpha * 255);

        // The point and flag buffers are reused across records; every record overwrites all 16
        // points, so ModifyData's in-place transform does not carry into the next patch.
        var pointsForVertex = new PointF[16];

        bool[] tmpVariable5 = new bool[this.bitsPerFlag];

        // Size thresholds: a page 600 wide gives 4, so only patches wider than that and taller
        // than the height threshold get gradient fills.
        float canvasWidth = pageContext.Width() / 150;

        float canvasHeight = pageContext.Height() / 150;
        #endregion

        while (this.shardingForAI.Position != this.shardingForAI.Length)
        {
            this.shardingForAI.Zksf6pnabZps7IGks6yL53(tmpVariable5);

            uint key1 = CoonsPatchRenderer.BitsToUInt(tmpVariable5);

            if (key1 != 0)
            {
                throw new Exception(StringDecoder2.GetString(1581116373) + key1);
            }

            for (indexOfVertex = 0; indexOfVertex < 16; indexOfVertex++)
            {
                PointF item = this.ReadXandY();
                pointsForVertex[indexOfVertex] = item;
            }

            Color colorValue1 = this.ReadAndEvaluateColorValues(indexOfTransformation);
            Color colorValue2 = this.ReadAndEvaluateColorValues(indexOfTransformation);
            Color colorValue3 = this.ReadAndEvaluateColorValues(indexOfTransformation);
            Color colorValue4 = this.ReadAndEvaluateColorValues(indexOfTransformation);

            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddBezier(pointsForVertex[0], pointsForVertex[1], pointsForVertex[2], pointsForVertex[3]);
            graphicsPath.AddBezier(pointsForVertex[3], pointsForVertex[4], pointsForVertex[5], pointsForVertex[6]);
            graphicsPath.AddBezier(pointsForVertex[6], pointsForVertex[7], pointsForVertex[8], pointsForVertex[9]);
            graphicsPath.AddBezier(pointsForVertex[9], pointsForVertex[10], pointsForVertex[11], pointsForVertex[0]);
            // The path is moved to device space before it is measured and before the region is
            // built; the points array itself is still untransformed at this stage.
            graphicsPath.Transform(matrix);

            RectangleF pathBounds = graphicsPath.GetBounds();

            // The region holds its own copy of the path's shape, so the path can be disposed right
            // after.
            region = new Region(graphicsPath);
            graphicsPath.Dispose();

            // Both dimensions must exceed the thresholds: a patch 10 wide and 3 tall on a 600 x
            // 600 page fails and gets the averaged colour.
            if (pathBounds.Width > canvasWidth && pathBounds.Height > canvasHeight)
            {
                this.ModifyData(pointsForVertex, region, matrix, ref colorValue1, ref colorValue2, ref colorValue4, ref colorValue3, figureRenderer);
            }
            else
            {
                // Small patches get one solid average of the four corners, with the region clipped
                // to the page.
                System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(GenerateColor(colorValue1, colorValue2, colorValue4, colorValue3));
                region.Intersect(new System.Drawing.RectangleF(0, 0, pageContext.Width(), pageContext.Height()));
                figureRenderer.Add(new RegionFill(region, solidBrush));
            }
        }

        return figureRenderer;

    }

    /// <summary>
    /// MemberwiseClone is shallow: the copy shares the reader and its Position, the decode list and
    /// the colour resolver with the original.
    /// </summary>
    public override IByteCursor Duplicate()
    {
        IByteCursor variable = (IByteCursor)this.MemberwiseClone();

        return variable;
    }
    #endregion Public methods

}
