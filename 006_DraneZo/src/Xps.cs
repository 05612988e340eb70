/*
 * Holds three separate pieces of rendering code. LayerTransformStage drains numbered SizedItem
 * layers from a QueuedPool, transforms each one according to the EngineKind fixed at construction,
 * and writes the results into a BoundedCache, which it closes when done. The collection and
 * entries must both be set through their setters before Refresh runs. TransformAll applies the
 * same per-layer transform directly to a list, optionally with page and load options. CubicBezier
 * evaluates, bounds, splits and measures one cubic curve from its four public points, and
 * ColourSpecification is a small record of colour settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using aspose = DraneZo;
using osys = System;

internal sealed partial class LayerTransformStage : ICollectionHolder<SizedItem>, IBufferPool<SizedItem>
{
    /// <summary>
    /// Set once in the constructor. Transform switches on it and accepts only none and svg; any
    /// other value makes Transform throw.
    /// </summary>
    private EngineKind engineKind;

    /// <summary>
    /// Source of layers for Refresh. It stays null until SetCollection is called, and Refresh
    /// throws while it is null.
    /// </summary>
    private QueuedPool<SizedItem> collection;

    /// <summary>
    /// Destination for transformed layers and receiver of errors. Refresh writes to it, forwards
    /// exceptions to it and closes it on every exit.
    /// </summary>
    private BoundedCache<SizedItem> entries;

    internal LayerTransformStage(EngineKind engineKind)
    {
        this.engineKind = engineKind;
    }

    public QueuedPool<SizedItem> GetCollection()
    {
        return collection;
    }

    public void SetCollection(QueuedPool<SizedItem> value)
    {
        collection = value;
    }

    public BoundedCache<SizedItem> GetEntries()
    {
        return entries;
    }

    public void SetEntries(BoundedCache<SizedItem> value)
    {
        entries = value;
    }

    public int Order()
    {
        return int.MaxValue;
    }

    public void OnPageSaved(int trackIndex)
    {
    }

    /// <summary>
    /// Checks both endpoints, then pulls pairs until the pool yields the end marker, which is key
    /// -1 or a null value. Each value is transformed and written under an AnnotationId built from
    /// its key. Page and options are passed as null here, so the svg branch always keeps each
    /// layer's own size and height.
    /// </summary>
    public void Refresh()
    {
        if (collection == null)
        {
            throw new osys.ArgumentException(StringDecoder2.GetString(1581224717));
        }
        if (entries == null)
        {
            throw new osys.ArgumentException(StringDecoder2.GetString(1581224749));
        }
        // Any exception from the pool, the transform or the cache goes to entries.OnError instead
        // of reaching the caller. The finally block still closes the cache and logs the end entry.
        try
        {
            string startEntry = StringDecoder2.GetString(1580695570);
            TraceLog.WriteEntry(startEntry, this);
            while (true)
            {
                osys.Collections.Generic.KeyValuePair<int, SizedItem> keyValuePair = collection.TakeNext();
                // Either condition ends the loop, so an item whose key is -1 also stops
                // processing.
                if (keyValuePair.Key == -1 || keyValuePair.Value == null)
                {
                    break;
                }
                // The transform runs before Write, so a transform that throws skips the write and
                // lands in the catch block.
                entries.Write(new AnnotationId(keyValuePair.Key), Transform(keyValuePair.Value, engineKind, null, null), osys.String.Format(StringDecoder2.GetString(1581165451), keyValuePair.Key), this);
            }
        }
        catch (osys.Exception ex)
        {
            entries.OnError(ex);
        }
        finally
        {
            entries.Close();
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
        }
    }

    /// <summary>
    /// Maps one layer through the given engine kind. For svg, the size and matrix come from the
    /// PageInfo of SvgLoadOptions when present. Otherwise the layer keeps its size, and the matrix
    /// has a y scale of -1 with a vertical offset equal to the page height, or to the layer height
    /// when page is null.
    /// </summary>
    private SizedItem Transform(SizedItem root_layer, EngineKind image_directive, aspose.Page page, aspose.LoadOptions options)
    {
        switch (image_directive)
        {
        case EngineKind.none:
            return root_layer;
        case EngineKind.svg:
        {
            // Null options, or options of another type, leave this null and select the fallback
            // branch below.
            aspose.SvgLoadOptions svgLoadOptions = options as aspose.SvgLoadOptions;
            TransformMatrix4 matrix;
            SizeF sizeF;
            if (svgLoadOptions != null && svgLoadOptions.PageInfo != null)
            {
                matrix = CreatePageTransform(svgLoadOptions.PageInfo, root_layer.GetSize(), out sizeF);
            }
            else
            {
                sizeF = root_layer.GetSize();
                matrix = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, page == null ? root_layer.GetHeight() : (float)page.PageInfo.Height);
            }
            return ApplyTransform(root_layer, sizeF, matrix);
        }
        default:
            throw new draneZoException(StringDecoder2.GetString(1581165503));
        }
    }

    /// <summary>
    /// Applies Transform with this stage's engine kind to each input in order and returns a new
    /// list of the same length; an empty input gives an empty list.
    /// </summary>
    internal osys.Collections.Generic.List<SizedItem> TransformAll(osys.Collections.Generic.IList<SizedItem> root_layers, aspose.Page page, aspose.LoadOptions options)
    {
        osys.Collections.Generic.List<SizedItem> list = new osys.Collections.Generic.List<SizedItem>();
        foreach (SizedItem root_layer in root_layers)
        {
            list.Add(Transform(root_layer, engineKind, page, options));
        }
        return list;
    }

    /// <summary>
    /// Each axis is resolved on its own, with page and margin values scaled by 0.75 and viewbox
    /// values used as they are. A set, nonzero page dimension fixes the size; the offset then comes
    /// from the near margin, or failing that from the far margin, and stays 0 if both are 0.
    /// Without that dimension, the size becomes the viewbox plus both margins.
    /// </summary>
    private static TransformMatrix4 CreatePageTransform(aspose.PageInfo pageInfo, SizeF viewbox, out SizeF size)
    {
        double num = 0.0;
        double num2 = 0.0;
        double num3;
        double num4;
        if (pageInfo.HasWidth() && pageInfo.Width != 0.0)
        {
            // Example: Width 800 with Margin.Left 10 gives size 600 and offset 7.5. With Left 0,
            // Right 20 and a viewbox 100 wide, the offset is 600 - 100 - 15 = 485.
            num3 = pageInfo.Width * 0.75;
            if (pageInfo.Margin.Left != 0.0)
            {
                num = pageInfo.Margin.Left * 0.75;
            }
            else if (pageInfo.Margin.Right != 0.0)
            {
                num = num3 - (double)viewbox.Width - pageInfo.Margin.Right * 0.75;
            }
        }
        else
        {
            // Example: no width, a viewbox 100 wide and margins of 10 and 20 give size 100 + 30 *
            // 0.75 = 122.5 and offset 7.5.
            num3 = (double)viewbox.Width + (pageInfo.Margin.Left + pageInfo.Margin.Right) * 0.75;
            num = pageInfo.Margin.Left * 0.75;
        }
        // Same rules as for width, with Top as the near margin and Bottom as the far one.
        if (pageInfo.HasHeight() && pageInfo.Height != 0.0)
        {
            num4 = pageInfo.Height * 0.75;
            if (pageInfo.Margin.Top != 0.0)
            {
                num2 = pageInfo.Margin.Top * 0.75;
            }
            else if (pageInfo.Margin.Bottom != 0.0)
            {
                num2 = num4 - (double)viewbox.Height - pageInfo.Margin.Bottom * 0.75;
            }
        }
        else
        {
            num4 = (double)viewbox.Height + (pageInfo.Margin.Bottom + pageInfo.Margin.Top) * 0.75;
            num2 = pageInfo.Margin.Top * 0.75;
        }
        size = new SizeF((float)num3, (float)num4);
        // Flips y using the computed height, then applies both margin offsets through Translate.
        TransformMatrix4 matrix = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, (float)num4);
        matrix.Translate((float)num, (float)num2);
        return matrix;
    }
}

/// <summary>Represents cubic bezier curve</summary>
internal sealed partial class CubicBezier : CurveMath
{
    /// <summary>
    /// Static, so it is shared by every CubicBezier. It is incremented once per call of the
    /// recursive GetLength.
    /// </summary>
    private static int lengthEvaluations;

    /// <summary>
    /// GetPoint makes P0 and P3 the end points and P1 and P2 the control points. The fields are
    /// mutable, and Split and the length code write into them directly.
    /// </summary>
    public PointF P0;

    public PointF P1;

    public PointF P2;

    public PointF P3;

    public CubicBezier(PointF p0, PointF p1, PointF p2, PointF p3)
    {
        P0 = p0;
        P1 = p1;
        P2 = p2;
        P3 = p3;
    }

    public CubicBezier(float x0, float y0, float x1, float y1, float x2, float y2, float x3, float y3)
    {
        P0 = new PointF(x0, y0);
        P1 = new PointF(x1, y1);
        P2 = new PointF(x2, y2);
        P3 = new PointF(x3, y3);
    }

    public osys.Object Clone()
    {
        return new CubicBezier(new PointF(P0.X, P0.Y), new PointF(P1.X, P1.Y), new PointF(P2.X, P2.Y), new PointF(P3.X, P3.Y));
    }

    /// <summary>
    /// Traces the same curve from P3 back to P0, so its point at t equals this curve's point at 1 -
    /// t.
    /// </summary>
    public GeometryBase Reverse()
    {
        return new CubicBezier(new PointF(P3.X, P3.Y), new PointF(P2.X, P2.Y), new PointF(P1.X, P1.Y), new PointF(P0.X, P0.Y));
    }

    /// <summary>
    /// Writes the minimum of one coordinate over t in [0,1] to result[0] and the maximum to
    /// result[1], so result needs two slots. It starts from the end values and then checks interior
    /// roots of the derivative, where the only turning points can be.
    /// </summary>
    internal static void GetExtremes(float p0, float p1, float p2, float p3, float[] result)
    {
        if (p3 > p0)
        {
            result[0] = p0;
            result[1] = p3;
        }
        else
        {
            result[0] = p3;
            result[1] = p0;
        }
        float value = 3f * (p1 - p0);
        float num = 6f * (p2 - p1);
        float value2 = 3f * (p3 - p2);
        // The coefficients expand the derivative into a t² + b t + c. Example: p = 0, 1, 1, 0
        // gives a = 0, b = -6 and c = 3, so the single root is t = 0.5 and the maximum becomes
        // 0.75.
        foreach (float num2 in GetDerivativeRoots(value2 - num + value, num - 2f * value, value))
        {
            // Roots at exactly 0 or 1 are skipped because the end values are already counted.
            if (num2 > 0f && num2 < 1f)
            {
                float num3 = (1f - num2) *
                         (1f - num2) * (1f - num2) * p0 + 3f * num2 * (1f - num2) * (1f - num2) * p1 + 3f * num2 * num2 *
                         (1f - num2) * p2 + num2 * num2 * num2 * p3;
                if (num3 < result[0])
                {
                    result[0] = num3;
                }
                else if (num3 > result[1])
                {
                    result[1] = num3;
                }
            }
        }
    }

    /// <summary>
    /// Solves the equation in floats. It is treated as linear when a is 0. It returns no roots when
    /// a and b are both 0 or the discriminant is negative, and two equal roots when the
    /// discriminant is 0.
    /// </summary>
    private static float[] GetDerivativeRoots(float a, float b, float c)
    {
        if (a == 0f)
        {
            return b == 0f ? new float[0] : new float[] { -c / b };
        }
        float d = b * b - 4f * a * c;
        if (d < 0f)
        {
            return new float[0];
        }
        float s = (float)Math.Sqrt((double)d);
        return new float[] { (-b + s) / (2f * a), (-b - s) / (2f * a) };
    }

    public float GetMinX()
    {
        float[] array = new float[2];
        GetExtremes(P0.X, P1.X, P2.X, P3.X, array);
        return array[0];
    }

    public float GetMaxX()
    {
        float[] array = new float[2];
        GetExtremes(P0.X, P1.X, P2.X, P3.X, array);
        return array[1];
    }

    public float GetMinY()
    {
        float[] array = new float[2];
        GetExtremes(P0.Y, P1.Y, P2.Y, P3.Y, array);
        return array[0];
    }

    public float GetMaxY()
    {
        float[] array = new float[2];
        GetExtremes(P0.Y, P1.Y, P2.Y, P3.Y, array);
        return array[1];
    }

    /// <summary>
    /// Spans the curve's real extent rather than its control polygon, so it can be smaller than the
    /// box around all four points. With x = 0, 1, 1, 0 the width is 0.75, not 1.
    /// </summary>
    public RectangleF GetBounds()
    {
        float[] array = new float[2];
        GetExtremes(P0.X, P1.X, P2.X, P3.X, array);
        float[] array2 = new float[2];
        GetExtremes(P0.Y, P1.Y, P2.Y, P3.Y, array2);
        return new RectangleF(array[0], array2[0], array[1] - array[0], array2[1] - array2[0]);
    }

    public PointF GetDerivative(float t)
    {
        float x = 3f * ((P1.X - P0.X) * (1f - t) * (1f - t) + 2f * (P2.X - P1.X) * (1f - t) * t + (P3.X - P2.X) * t * t);
        float y = 3f * ((P1.Y - P0.Y) * (1f - t) * (1f - t) + 2f * (P2.Y - P1.Y) * (1f - t) * t + (P3.Y - P2.Y) * t * t);
        return new PointF(x, y);
    }

    /// <summary>
    /// t = 0 gives P0 and t = 1 gives P3. Values outside [0,1] extrapolate without any check.
    /// </summary>
    public PointF GetPoint(float t)
    {
        float x = (1f - t) * (1f - t) * (1f - t) * P0.X + 3f * (t * (1f - t) * (1f - t) * P1.X + t * t * (1f - t) * P2.X) + t * t * t * P3.X;
        float y = (1f - t) * (1f - t) * (1f - t) * P0.Y + 3f * (t * (1f - t) * (1f - t) * P1.Y + t * t * (1f - t) * P2.Y) + t * t * t * P3.Y;
        return new PointF(x, y);
    }

    /// <summary>
    /// An argument that is not a CubicBezier becomes null and that half is skipped; when both are,
    /// nothing is written.
    /// </summary>
    public void Split(GeometryBase left, GeometryBase right)
    {
        CubicBezier leftCurve = left as CubicBezier;
        CubicBezier rightCurve = right as CubicBezier;
        this.Split(leftCurve, rightCurve);
    }

    public void Split(float t, GeometryBase left, GeometryBase right)
    {
        CubicBezier leftCurve = left as CubicBezier;
        CubicBezier rightCurve = right as CubicBezier;
        this.Split(t, leftCurve, rightCurve);
    }

    /// <summary>
    /// Halves at t = 0.5, overwriting the points of the given objects. num and num2 form the curve
    /// point (P0 + 3P1 + 3P2 + P3) / 8, and num3 and num4 are one sixth of the derivative there.
    /// These set the inner controls on either side of the shared midpoint.
    /// </summary>
    public void Split(CubicBezier left, CubicBezier right)
    {
        if (left == null && right == null)
        {
            return;
        }
        float num = (this.P0.X + 3f * (this.P1.X + this.P2.X) + this.P3.X) * 0.125f;
        float num2 = (this.P0.Y + 3f * (this.P1.Y + this.P2.Y) + this.P3.Y) * 0.125f;
        float num3 = (this.P1.X - this.P0.X + 2f * (this.P2.X - this.P1.X) + (this.P3.X - this.P2.X)) * 0.125f;
        float num4 = (this.P1.Y - this.P0.Y + 2f * (this.P2.Y - this.P1.Y) + (this.P3.Y - this.P2.Y)) * 0.125f;
        if (left != null)
        {
            left.P0.X = this.P0.X;
            left.P0.Y = this.P0.Y;
            left.P1.X = (this.P1.X + this.P0.X) * 0.5f;
            left.P1.Y = (this.P1.Y + this.P0.Y) * 0.5f;
            left.P2.X = num - num3;
            left.P2.Y = num2 - num4;
            left.P3.X = num;
            left.P3.Y = num2;
        }
        if (right != null)
        {
            right.P0.X = num;
            right.P0.Y = num2;
            right.P1.X = num + num3;
            right.P1.Y = num2 + num4;
            right.P2.X = (this.P3.X + this.P2.X) * 0.5f;
            right.P2.Y = (this.P3.Y + this.P2.Y) * 0.5f;
            right.P3.X = this.P3.X;
            right.P3.Y = this.P3.Y;
        }
    }

    /// <summary>
    /// Splits at any t using the point and derivative at t. The inner controls lie a third of the
    /// derivative away from the split point, scaled by t on the left and 1 - t on the right. At t =
    /// 0.5 this matches the parameterless Split.
    /// </summary>
    public void Split(float t, CubicBezier left, CubicBezier right)
    {
        if (left == null && right == null)
        {
            return;
        }
        PointF pointF = this.GetPoint(t);
        PointF pointF2 = this.GetDerivative(t);
        if (left != null)
        {
            left.P0.X = this.P0.X;
            left.P0.Y = this.P0.Y;
            left.P1.X = this.P0.X + (this.P1.X - this.P0.X) * t;
            left.P1.Y = this.P0.Y + (this.P1.Y - this.P0.Y) * t;
            left.P2.X = pointF.X - pointF2.X * t / 3f;
            left.P2.Y = pointF.Y - pointF2.Y * t / 3f;
            left.P3.X = pointF.X;
            left.P3.Y = pointF.Y;
        }
        if (right != null)
        {
            right.P0.X = pointF.X;
            right.P0.Y = pointF.Y;
            right.P1.X = pointF.X + pointF2.X * (1f - t) / 3f;
            right.P1.Y = pointF.Y + pointF2.Y * (1f - t) / 3f;
            right.P2.X = this.P2.X + (this.P3.X - this.P2.X) * t;
            right.P2.Y = this.P2.Y + (this.P3.Y - this.P2.Y) * t;
            right.P3.X = this.P3.X;
            right.P3.Y = this.P3.Y;
        }
    }

    /// <summary>
    /// Returns a new curve covering t1 to t2, reparameterised to run from 0 to 1. Its inner
    /// controls are offset along the end derivatives by (t2 - t1) / 3.
    /// </summary>
    public GeometryBase GetSegment(float t1, float t2)
    {
        float num = t2 - t1;
        PointF pointF = this.GetPoint(t1);
        PointF pointF2 = this.GetDerivative(t1);
        PointF pointF3 = new PointF(pointF.X + num * pointF2.X / 3f, pointF.Y + num * pointF2.Y / 3f);
        PointF pointF4 = this.GetPoint(t2);
        PointF pointF5 = this.GetDerivative(t2);
        PointF pointF6 = new PointF(pointF4.X - num * pointF5.X / 3f, pointF4.Y - num * pointF5.Y / 3f);
        return new CubicBezier(pointF, pointF3, pointF6, pointF4);
    }

    public float GetLength()
    {
        return this.GetLength(1e-06f);
    }

    /// <summary>
    /// Turns the relative error into an absolute tolerance: error times the control polygon length.
    /// Example: points (0,0), (1,0), (2,0), (3,0) have legs 1, 1 and 1, giving a tolerance of 3e-6.
    /// </summary>
    public float GetLength(float error)
    {
        float num = this.P1.X - this.P0.X;
        float num4 = this.P1.Y - this.P0.Y;
        float length = (float)Math.Sqrt((double)(num * num + num4 * num4));
        float num5 = this.P3.X - this.P2.X;
        float num6 = this.P3.Y - this.P2.Y;
        float num7 = (float)Math.Sqrt((double)(num5 * num5 + num6 * num6));
        float num8 = this.P2.X - this.P1.X;
        num4 = this.P2.Y - this.P1.Y;
        float num9 = (float)Math.Sqrt((double)(num8 * num8 + num4 * num4));
        float length2 = error * (length + num7 + num9);
        return this.GetLength(length, num7, length2);
    }

    /// <summary>
    /// t1 and t2 are the first and last leg lengths, and length is the absolute tolerance. The arc
    /// length lies between the chord and the control polygon. When the polygon is below tolerance
    /// or within tolerance of the chord, their average is returned; in the straight example both
    /// are 3, so the result is 3. Otherwise the curve is halved and each half is measured.
    /// </summary>
    internal float GetLength(float t1, float t2, float length)
    {
        lengthEvaluations++;
        float num4 = this.P2.X - this.P1.X;
        float num5 = this.P2.Y - this.P1.Y;
        float num = (float)Math.Sqrt((double)(num4 * num4 + num5 * num5));
        float num6 = this.P3.X - this.P0.X;
        float num3 = this.P3.Y - this.P0.Y;
        float num7 = (float)Math.Sqrt((double)(num6 * num6 + num3 * num3));
        float num2 = t1 + t2 + num;
        if (num2 < length)
        {
            return (num2 + num7) / 2f;
        }
        if (num2 - num7 < length)
        {
            return (num2 + num7) / 2f;
        }
        // One scratch curve holds the left half and is measured, then is overwritten with the
        // right half, so the left length must be taken first.
        CubicBezier part = new CubicBezier();
        float x = (this.P0.X + 3f * (this.P1.X + this.P2.X) + this.P3.X) * 0.125f;
        float y = (this.P0.Y + 3f * (this.P1.Y + this.P2.Y) + this.P3.Y) * 0.125f;
        float num8 = (num4 + num6) * 0.125f;
        float num9 = (num5 + num3) * 0.125f;
        part.P0.X = this.P0.X;
        part.P0.Y = this.P0.Y;
        part.P1.X = (this.P1.X + this.P0.X) * 0.5f;
        part.P1.Y = (this.P1.Y + this.P0.Y) * 0.5f;
        part.P2.X = x - num8;
        part.P2.Y = y - num9;
        part.P3.X = x;
        part.P3.Y = y;
        float leftLength = part.MeasureWithin(length);
        part.P0.X = x;
        part.P0.Y = y;
        part.P1.X = x + num8;
        part.P1.Y = y + num9;
        part.P2.X = (this.P3.X + this.P2.X) * 0.5f;
        part.P2.Y = (this.P3.Y + this.P2.Y) * 0.5f;
        part.P3.X = this.P3.X;
        part.P3.Y = this.P3.Y;
        return leftLength + part.MeasureWithin(length);
    }

    /// <summary>
    /// Supplies this curve's first and last leg lengths to the recursive GetLength.
    /// </summary>
    private float MeasureWithin(float tolerance)
    {
        float a = (float)Math.Sqrt((double)((P1.X - P0.X) * (P1.X - P0.X) + (P1.Y - P0.Y) * (P1.Y - P0.Y)));
        float b = (float)Math.Sqrt((double)((P3.X - P2.X) * (P3.X - P2.X) + (P3.Y - P2.Y) * (P3.Y - P2.Y)));
        return GetLength(a, b, tolerance);
    }
}

internal sealed class ColourSpecification
{
    public uint ColourSpace;

    public int Precedence;

    public StateContainer State;

    /// <summary>
    /// State is a fresh StateContainer, so it is never null after construction.
    /// </summary>
    public ColourSpecification()
    {
        ColourSpace = 0u;
        Precedence = 0;
        State = new StateContainer();
    }
}
