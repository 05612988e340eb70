/*
 * Turns a grid of height samples into per-pixel surface normals, and supplies several small
 * adapters for a rendering pipeline. TerrainNormals copies one channel of a surface region into a
 * flat height array. It then sweeps that array row by row with a sliding 3x3 window, choosing a
 * different gradient kernel for corners, edges and interior pixels. SvgImageTransformer maps an
 * SVG element's view box onto the box of its render context. Clock wraps a Mutex and exposes its
 * field and its two methods through numeric ids, so callers can reach them by id.
 */
using System;
using System.Drawing;
using System.Threading;

/// <summary>
/// Each result entry holds four floats: the normalised x slope term, the normalised y slope term,
/// the normalised z term, and the raw height times the constructor's scale. The heights field is
/// replaced on every ComputeNormals call, so an instance keeps only the latest call's samples.
/// </summary>
internal sealed class TerrainNormals
{
    /// <summary>
    /// Multiplies the stored height written into slot 3 of every normal.
    /// </summary>
    private float surfaceScale;

    /// <summary>
    /// scale times factorX; every x-gradient weight is derived from it. For example, scale 2 and
    /// factorX 0.5 give 1.
    /// </summary>
    private float scaleX;

    private float scaleY;

    private float unitX;

    private float unitY;

    /// <summary>
    /// Row-major samples at index column + row * width, filled by ComputeNormals before any
    /// GetHeight call.
    /// </summary>
    private float[] heights;

    internal TerrainNormals(float scale, float factorX, float factorY)
    {
        this.scaleX = scale * factorX;
        this.scaleY = scale * factorY;
        this.surfaceScale = scale;
        this.unitX = factorX;
        this.unitY = factorY;
    }

    /// <summary>
    /// Does no bounds handling; the edge branches below pick kernels whose neighbour reads stay
    /// inside the grid.
    /// </summary>
    private float GetHeight(int index)
    {
        return heights[index];
    }

    /// <summary>
    /// Fills heights first, then allocates the result and computes normals in four phases: a
    /// one-row special case, the top row, the middle rows and the bottom row. Each phase handles
    /// its first column, interior columns and last column separately.
    /// </summary>
    public float[][][] ComputeNormals(ImageSurface surface, Dimensions2 dimensions, CancellationToken cancellationToken)
    {
        int width = dimensions.catf();
        int height = dimensions.cath();
        // The width reported by catf() is also the row stride used to place each sample.
        heights = new float[dimensions.catf() * dimensions.cath()];
        int sourceX = dimensions.catb();
        int columnIndex = 0;
        // The outer loop walks source columns from catb() to casx() and the inner loop walks rows
        // from catc() to casy(). columnIndex and rowIndex rebase them to zero. Cancellation is
        // checked once per column.
        while (sourceX < dimensions.casx())
        {
            cancellationToken.ThrowIfCancellationRequested();
            int sourceY = dimensions.catc();
            int rowIndex = 0;
            while (sourceY < dimensions.casy())
            {
                // Only the fourth out value is kept as the height; the other three are discarded.
                surface.cubb(sourceX, sourceY, out var _, out var _, out var _, out heights[columnIndex + rowIndex * dimensions.catf()]);
                sourceY++;
                rowIndex++;
            }
            sourceX++;
            columnIndex++;
        }

        int left = 0;
        int top = 0;
        // A jagged array indexed [row][column]. Every entry is a zeroed four-float array, and the
        // one-row case relies on that zero for its y term.
        float[][][] normals = new float[height][][];
        for (int r = 0; r < height; r++)
        {
            normals[r] = new float[width][];
            cancellationToken.ThrowIfCancellationRequested();
            for (int c = 0; c < width; c++)
            {
                normals[r][c] = new float[4];
            }
        }

        // bounds starts at the origin and matches the grid, so lastX is width - 1, lastY is height
        // - 1 and offset is zero.
        Rectangle bounds = new Rectangle(left, top, width, height);
        // index ± stride reaches the pixel above or below. index - stridePrev and index +
        // strideNext reach the upper-right and lower-right pixels, and index - strideNext reaches
        // the upper-left one.
        int stride = width;
        int strideNext = stride + 1;
        int stridePrev = stride - 1;
        float topLeft = 0f;
        float topCenter = 0f;
        float topRight = 0f;
        float centerLeft = 0f;
        float center = 0f;
        float centerRight = 0f;
        float bottomLeft = 0f;
        float bottomCenter = 0f;
        float bottomRight = 0f;
        float norm;
        // Interior pixels use quarter weights. Edge pixels use a half or a third, and corners use
        // two thirds, to offset the neighbour rows or columns the kernel cannot sum there.
        float quarterX = scaleX / 4f;
        float quarterY = scaleY / 4f;
        float halfX = scaleX / 2f;
        float halfY = scaleY / 2f;
        float thirdX = scaleX / 3f;
        float thirdY = scaleY / 3f;
        float twoThirdsX = scaleX * 2f / 3f;
        float twoThirdsY = scaleY * 2f / 3f;
        // An empty grid returns the empty result before any height is read.
        if (width <= 0 || height <= 0)
        {
            return normals;
        }

        int lastX = Math.Min(bounds.X + bounds.Width - 1, left + width);
        int lastY = Math.Min(bounds.Y + bounds.Height - 1, top + height);
        int offset = 0;
        int y = top;
        if (y < bounds.Y)
        {
            y = bounds.Y;
        }

        if (y == bounds.Y)
        {
            // With one row there is no vertical neighbour, so only an x slope is computed. The
            // ends use one-sided differences doubled, and the columns between use a central
            // difference; the y term stays zero.
            if (y == lastY)
            {
                float[][] lineNormals = normals[y - top];
                int column = left;
                if (column < bounds.X)
                {
                    column = bounds.X;
                }

                int position = offset + (column - bounds.X) + stride * (y - bounds.Y);
                center = GetHeight(position);
                if (column != bounds.X)
                {
                    centerLeft = GetHeight(position - 1);
                }
                else if (column < lastX)
                {
                    centerRight = GetHeight(position + 1);
                    float[] normal = lineNormals[column - left];
                    // For heights 3 then 5 and scaleX 1, this gives 2 * (3 - 5) = -4 and norm =
                    // 1/sqrt(17). The result is x ≈ -0.97 and z ≈ 0.24.
                    normal[0] = 2f * scaleX * (center - centerRight);
                    norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + 1f));
                    normal[0] *= norm;
                    normal[1] = 0f;
                    normal[2] = norm;
                    normal[3] = center * surfaceScale;
                    // The window shifts left so the loop below only has to read the new right
                    // neighbour.
                    position++;
                    column++;
                    centerLeft = center;
                    center = centerRight;
                }
                else
                {
                    centerLeft = center;
                }

                while (column < lastX)
                {
                    centerRight = GetHeight(position + 1);
                    float[] normal = lineNormals[column - left];
                    normal[0] = scaleX * (centerLeft - centerRight);
                    norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + 1f));
                    normal[0] *= norm;
                    normal[1] = 0f;
                    normal[2] = norm;
                    normal[3] = center * surfaceScale;
                    position++;
                    centerLeft = center;
                    center = centerRight;
                    column++;
                }

                // Also runs when width is 1 and the loop never ran: centerLeft then equals center,
                // so the x term is zero and z is 1.
                if (column < left + width && column == bounds.X + bounds.Width - 1)
                {
                    float[] normal = lineNormals[column - left];
                    normal[0] = 2f * scaleX * (centerLeft - center);
                    norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                    normal[0] *= norm;
                    normal[1] *= norm;
                    normal[2] = norm;
                    normal[3] = center * surfaceScale;
                }

                return normals;
            }

            // From here on, height is at least 2, since the one-row case has already returned.
            float[][] rowNormals = normals[y - top];
            int index = offset + stride * (y - bounds.Y);
            int x = left;
            if (x < bounds.X)
            {
                x = bounds.X;
            }

            index += x - bounds.X;
            center = GetHeight(index);
            bottomCenter = GetHeight(index + stride);
            if (x != bounds.X)
            {
                centerLeft = GetHeight(index - 1);
                bottomLeft = GetHeight(index + stridePrev);
            }
            else if (x < lastX)
            {
                // The top-left corner sees only itself, its right neighbour, the pixel below and
                // the pixel below-right, so it takes 2x2 differences weighted by two thirds.
                centerRight = GetHeight(index + 1);
                bottomRight = GetHeight(index + strideNext);
                float[] normal = rowNormals[x - left];
                normal[0] = -twoThirdsX * (2f * centerRight + bottomRight - 2f * center - bottomCenter);
                normal[1] = -twoThirdsY * (2f * bottomCenter + bottomRight - 2f * center - centerRight);
                norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                normal[0] *= norm;
                normal[1] *= norm;
                normal[2] = norm;
                normal[3] = center * surfaceScale;
                index++;
                x++;
                centerLeft = center;
                bottomLeft = bottomCenter;
                center = centerRight;
                bottomCenter = bottomRight;
            }
            else
            {
                centerLeft = center;
                bottomLeft = bottomCenter;
            }

            // Along the top edge, the x term is a two-row Sobel difference and the y term compares
            // the row below against this row.
            while (x < lastX)
            {
                centerRight = GetHeight(index + 1);
                bottomRight = GetHeight(index + strideNext);
                float[] normal = rowNormals[x - left];
                normal[0] = -thirdX * (2f * centerRight + bottomRight - (2f * centerLeft + bottomLeft));
                normal[1] = -halfY * (bottomLeft + 2f * bottomCenter + bottomRight - (centerLeft + 2f * center + centerRight));
                norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                normal[0] *= norm;
                normal[1] *= norm;
                normal[2] = norm;
                normal[3] = center * surfaceScale;
                index++;
                centerLeft = center;
                bottomLeft = bottomCenter;
                center = centerRight;
                bottomCenter = bottomRight;
                x++;
            }

            // With width 1 this corner sees only the pixel below. The x term becomes zero, and y
            // reduces to -2 * scaleY * (below - center).
            if (x < left + width && x == bounds.X + bounds.Width - 1)
            {
                float[] normal = rowNormals[x - left];
                normal[0] = -twoThirdsX * (2f * center + bottomCenter - (2f * centerLeft + bottomLeft));
                normal[1] = -twoThirdsY * (2f * bottomCenter + bottomLeft - (2f * center + centerLeft));
                norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                normal[0] *= norm;
                normal[1] *= norm;
                normal[2] = norm;
                normal[3] = center * surfaceScale;
            }

            y++;
        }

        // Middle rows have neighbours above and below; cancellation is checked once per row.
        while (y < lastY)
        {
            cancellationToken.ThrowIfCancellationRequested();
            float[][] rowNormals = normals[y - top];
            int index = offset + stride * (y - bounds.Y);
            int x = left;
            if (x < bounds.X)
            {
                x = bounds.X;
            }

            index += x - bounds.X;
            // Only the centre column is read here; the left column is filled by the branch below
            // before the loop starts.
            topCenter = GetHeight(index - stride);
            center = GetHeight(index);
            bottomCenter = GetHeight(index + stride);
            if (x != bounds.X)
            {
                topLeft = GetHeight(index - strideNext);
                centerLeft = GetHeight(index - 1);
                bottomLeft = GetHeight(index + stridePrev);
            }
            else if (x < lastX)
            {
                // The left edge lacks a left column, so x compares the right column with this
                // column at half weight, and y takes a two-column difference at a third.
                centerRight = GetHeight(index + 1);
                topRight = GetHeight(index - stridePrev);
                bottomRight = GetHeight(index + strideNext);
                float[] normal = rowNormals[x - left];
                normal[0] = -halfX * (topRight + 2f * centerRight + bottomRight - (topCenter + 2f * center + bottomCenter));
                normal[1] = -thirdY * (2f * bottomCenter + bottomRight - (2f * topCenter + topRight));
                norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                normal[0] *= norm;
                normal[1] *= norm;
                normal[2] = norm;
                normal[3] = center * surfaceScale;
                index++;
                x++;
                topLeft = topCenter;
                centerLeft = center;
                bottomLeft = bottomCenter;
                topCenter = topRight;
                center = centerRight;
                bottomCenter = bottomRight;
            }
            else
            {
                topLeft = topCenter;
                centerLeft = center;
                bottomLeft = bottomCenter;
            }

            // Full 3x3 Sobel kernel at quarter weight. For heights that rise by 1 per column with
            // scaleX 1, Gx = 8, so x = -2 before normalising. norm is then 1/sqrt(5), giving x ≈
            // -0.89 and z ≈ 0.45.
            while (x < lastX)
            {
                // Each step fetches only the three right-column samples; the other six come from
                // the shifted window.
                topRight = GetHeight(index - stridePrev);
                centerRight = GetHeight(index + 1);
                bottomRight = GetHeight(index + strideNext);
                float[] normal = rowNormals[x - left];
                normal[0] = -quarterX * (topRight + 2f * centerRight + bottomRight - (topLeft + 2f * centerLeft + bottomLeft));
                normal[1] = -quarterY * (bottomLeft + 2f * bottomCenter + bottomRight - (topLeft + 2f * topCenter + topRight));
                norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                normal[0] *= norm;
                normal[1] *= norm;
                normal[2] = norm;
                normal[3] = center * surfaceScale;
                index++;
                topLeft = topCenter;
                centerLeft = center;
                bottomLeft = bottomCenter;
                topCenter = topRight;
                center = centerRight;
                bottomCenter = bottomRight;
                x++;
            }

            // Mirrors the left-edge kernel, using the left column and this column.
            if (x < left + width && x == bounds.X + bounds.Width - 1)
            {
                float[] normal = rowNormals[x - left];
                normal[0] = -halfX * (topCenter + 2f * center + bottomCenter - (topLeft + 2f * centerLeft + bottomLeft));
                normal[1] = -thirdY * (bottomLeft + 2f * bottomCenter - (topLeft + 2f * topCenter));
                norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                normal[0] *= norm;
                normal[1] *= norm;
                normal[2] = norm;
                normal[3] = center * surfaceScale;
            }

            y++;
        }

        // Runs only when height is at least 2. It mirrors the top row, with the row above in place
        // of the row below, so the y terms compare this row against the one above.
        if (y < top + height && y == bounds.Y + bounds.Height - 1)
        {
            float[][] rowNormals = normals[y - top];
            int index = offset + stride * (y - bounds.Y);
            int x = left;
            if (x < bounds.X)
            {
                x = bounds.X;
            }

            index += x - bounds.X;
            center = GetHeight(index);
            topCenter = GetHeight(index - stride);
            if (x != bounds.X)
            {
                topLeft = GetHeight(index - strideNext);
                centerLeft = GetHeight(index - 1);
            }
            else if (x < lastX)
            {
                centerRight = GetHeight(index + 1);
                topRight = GetHeight(index - stridePrev);
                float[] normal = rowNormals[x - left];
                normal[0] = -twoThirdsX * (2f * centerRight + topRight - 2f * center - topCenter);
                normal[1] = -twoThirdsY * (2f * center + centerRight - 2f * topCenter - topRight);
                norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                normal[0] *= norm;
                normal[1] *= norm;
                normal[2] = norm;
                normal[3] = center * surfaceScale;
                index++;
                x++;
                centerLeft = center;
                topLeft = topCenter;
                center = centerRight;
                topCenter = topRight;
            }
            else
            {
                centerLeft = center;
                topLeft = topCenter;
            }

            while (x < lastX)
            {
                centerRight = GetHeight(index + 1);
                topRight = GetHeight(index - stridePrev);
                float[] normal = rowNormals[x - left];
                // The x term is a two-row Sobel difference over this row and the row above; the y
                // term is a half-weight difference of this row minus the row above.
                normal[0] = -thirdX * (2f * centerRight + topRight - (2f * centerLeft + topLeft));
                normal[1] = -halfY * (centerLeft + 2f * center + centerRight - (topLeft + 2f * topCenter + topRight));
                norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                normal[0] *= norm;
                normal[1] *= norm;
                normal[2] = norm;
                normal[3] = center * surfaceScale;
                index++;
                centerLeft = center;
                topLeft = topCenter;
                center = centerRight;
                topCenter = topRight;
                x++;
            }

            if (x < left + width && x == bounds.X + bounds.Width - 1)
            {
                float[] normal = rowNormals[x - left];
                normal[0] = -twoThirdsX * (2f * center + topCenter - (2f * centerLeft + topLeft));
                normal[1] = -twoThirdsY * (2f * center + centerLeft - (2f * topCenter + topLeft));
                norm = (float)(1.0 / Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + 1f));
                normal[0] *= norm;
                normal[1] *= norm;
                normal[2] = norm;
                normal[3] = center * surfaceScale;
            }
        }

        return normals;
    }
}

internal sealed class TagProvider : TertiaryChild
{
    public override QualifiedName2[] GetTables()
    {
        // The single entry pairs a StringTable5 string with the text form of GetLevel().
        QualifiedName2[] obj = new QualifiedName2[1]
        {
            new QualifiedName2(StringTable5.Lookup(-844727135), GetLevel().ToString())
        };
        return obj;
    }

    public override ChildNode[] GetGlyphs()
    {
        // Returns a new empty array on every call.
        return new ChildNode[0];
    }
}

internal sealed class SvgImageTransformer : ILayoutBuilder
{
    public IMatrix BuildLayout(IRenderingSession session, IRenderContext3 context)
    {
        // The cast throws InvalidCastException if the context's element is not an SvgSvgElement.
        SvgSvgElement svg = (SvgSvgElement)context.__n6bec40015defe97b261752b5();
        // Viewport rectangle: two box values converted with ckui(Unit.fjbd) give its position, and
        // the resolved width and height give its size.
        AnimatedRect viewport = GeometryHelper.bdis((float)context.GetBox().__nb1158a40d81e2e88040d0e03().ckui(Unit.fjbd), (float)context.GetBox().__n292a6364513e561b2c65ed80().ckui(Unit.fjbd), ResolveWidth(context), ResolveHeight(context));
        // Each animated view box value passes through NumberRounder.cnlh. TransformBuilder.bzis
        // combines the view box with the viewport and the element's preserveAspectRatio, and
        // MatrixHelper.eumr turns that into the returned matrix.
        return AffineMatrix2.MatrixHelper.eumr(TransformBuilder.bzis(GeometryHelper.bdis(NumberRounder.cnlh(svg.ViewBox.AnimVal.X), NumberRounder.cnlh(svg.ViewBox.AnimVal.Y), NumberRounder.cnlh(svg.ViewBox.AnimVal.Width), NumberRounder.cnlh(svg.ViewBox.AnimVal.Height)), viewport, svg.PreserveAspectRatio.AnimVal));
    }

    /// <summary>
    /// When the box value read here is null, the lookup is repeated on a clone of the context,
    /// recursing until some clone supplies one.
    /// </summary>
    private float ResolveWidth(IRenderContext3 context)
    {
        if (context.GetBox().__n82ebfe51149e986c07e88cc6() == null)
        {
            return ResolveWidth(context.Clone());
        }
        return (float)context.GetBox().__n82ebfe51149e986c07e88cc6().ckui(Unit.fjbd);
    }

    /// <summary>
    /// Same pattern as ResolveWidth, using a different box member.
    /// </summary>
    private float ResolveHeight(IRenderContext3 context)
    {
        if (context.GetBox().__n075407b7edde781406566adf() == null)
        {
            return ResolveHeight(context.Clone());
        }
        return (float)context.GetBox().__n075407b7edde781406566adf().ckui(Unit.fjbd);
    }
}

internal sealed partial class WrappedValue : AnimatedValue<StateValue>
{
    /// <summary>
    /// Factory hook that returns a new WrappedValue holding the value and its transform, typed as
    /// object.
    /// </summary>
    internal override object CreateAnimated(StateValue value, Func<StateValue, StateValue> transform)
    {
        WrappedValue result = new WrappedValue(value, transform);

        return result;
    }

    public override string ToString()
    {
        // The text form comes from ConverterRegistry for this type.
        return ConverterRegistry.FormatValue<WrappedValue>(this);
    }
}

internal sealed class FloatArrayReader : FactoryBase3<float[]>
{
    protected override float[] ReadValues(IRenderContext3 context, string name)
    {
        // Delegates to the inherited eckj with the same context and name.
        return eckj(context, name);
    }
}

/// <summary>
/// Id-based dispatch: 572311959 maps to the SyncLock field, 887376854 to Acquire and 1491961287 to
/// Release, for both property lookup and invocation.
/// </summary>
internal sealed class Clock : MemberAccessor
{
    /// <summary>
    /// Created unowned by the constructor; the id-based setter can replace it.
    /// </summary>
    public Mutex SyncLock;

    public Clock()
    {
        InitializeLock(this);
    }

    protected static void InitializeLock(Clock clock)
    {
        clock.SyncLock = new Mutex();
    }

    public void Acquire()
    {
        // Blocks until the mutex is free. A Mutex is owned by the acquiring thread, which can
        // enter it again, and each entry needs its own release.
        SyncLock.WaitOne();
    }

    public void Release()
    {
        // Must run on the thread that called Acquire; otherwise ReleaseMutex throws
        // ApplicationException.
        SyncLock.ReleaseMutex();
    }

    public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
    {
        // For the SyncLock id, the value is cast to Mutex, which throws InvalidCastException for
        // other types, and then echoed back.
        if (id == 572311959)
        {
            SyncLock = (Mutex)value;
            return value;
        }
        return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
    }

    public override object GetField(string name, int id, bool flagA, bool flagB, bool flagC)
    {
        int num = id;
        // The field id returns the current Mutex. The two method ids return a PropertyAccessor
        // bound to this instance and that id, and any other id falls through to the base.
        if (num != 572311959)
        {
            if (num != 887376854)
            {
                if (num == 1491961287)
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-843917219), 1491961287);
                }
            }
            else
            {
                return new PropertyAccessor(this, StringTable5.Lookup(-843919675), 887376854);
            }
        }
        else
        {
            return SyncLock;
        }
        return base.GetField(name, id, flagA, flagB, flagC);
    }

    public override object InvokeMethod(string name, int id, object[] args)
    {
        // Both method ids return null after running; any other id goes to the base.
        switch (id)
        {
            case 887376854:
                Acquire();
                break;
            default:
                if (id != 1491961287)
                {
                    return base.InvokeMethod(name, id, args);
                }
                Release();
                break;
        }
        return null;
    }

    public override void ListProperties(ElementList3<string> list)
    {
        // Adds one StringTable5 name ahead of the base class's names.
        list.Add(StringTable5.Lookup(-844379419));
        base.ListProperties(list);
    }
}
