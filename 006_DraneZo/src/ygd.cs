using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// The matrix class
/// </summary>
internal sealed class TransformMatrix3 : IMatrix
{
    /// <summary>
    /// The current matrix
    /// </summary>
    private Matrix gdiMatrix;

    /// <summary>
    /// Initializes a new instance of the Matrix class with the identity elements.
    /// </summary>
    public TransformMatrix3()
    {
        this.gdiMatrix = new System.Drawing.Drawing2D.Matrix();
    }

    /// <summary>
    /// Initializes a new instance of the Matrix class that wraps the given matrix.
    /// </summary>
    public TransformMatrix3(Matrix matrix)
    {
        // The matrix is stored without copying. Later changes made through this object, such as
        // Invert, Rotate or Multiply, also show in the caller's Matrix until a setter replaces it.
        this.gdiMatrix = matrix;
    }

    /// <summary>
    /// Initializes a new instance of the Matrix class with the given elements.
    /// </summary>
    public TransformMatrix3(
        float m0,
        float m1,
        float m2,
        float m3,
        float m4,
        float m5)
    {
        this.gdiMatrix = new Matrix(m0, m1, m2, m3, m4, m5);
    }

    /// <summary>
    /// Gets the wrapped matrix.
    /// </summary>
    /// <returns>The wrapped matrix.</returns>
    internal Matrix GetMatrix() => this.gdiMatrix;

    /// <summary>
    /// Gets a value that shows whether this Matrix is the identity matrix.
    /// </summary>
    /// <value>True if this is the identity matrix; otherwise, false.</value>
    public bool IsIdentity => this.gdiMatrix.IsIdentity;

    /// <summary>
    /// Gets a value that shows whether this Matrix is invertible.
    /// </summary>
    /// <value>True if is invertible; otherwise, false.</value>
    public bool IsInvertible => this.gdiMatrix.IsInvertible;

    /// <summary>
    /// Gets the horizontal scaling factor.
    /// </summary>
    /// <returns>The horizontal scaling factor.</returns>
    public float GetA() => this.gdiMatrix.Elements[0];

    /// <summary>
    /// Sets the horizontal scaling factor.
    /// </summary>
    /// <param name="value">The horizontal scaling factor.</param>
    public void SetA(float value)
    {
        // Elements returns a copy, so a single element cannot be changed in place. A new Matrix is
        // built with the other five values kept. Afterwards, a reference obtained earlier from
        // GetMatrix no longer reflects this object.
        float[] elements = this.gdiMatrix.Elements;
        this.gdiMatrix = new Matrix(value, elements[1], elements[2], elements[3], elements[4], elements[5]);
    }

    /// <summary>
    /// Gets the vertical shearing factor.
    /// </summary>
    /// <returns>The vertical shearing factor.</returns>
    public float GetB() => this.gdiMatrix.Elements[1];

    /// <summary>
    /// Sets the vertical shearing factor.
    /// </summary>
    /// <param name="value">The vertical shearing factor.</param>
    public void SetB(float value)
    {
        float[] elements = this.gdiMatrix.Elements;
        this.gdiMatrix = new Matrix(elements[0], value, elements[2], elements[3], elements[4], elements[5]);
    }

    /// <summary>
    /// Gets the horizontal shearing factor.
    /// </summary>
    /// <returns>The horizontal shearing factor.</returns>
    public float GetC() => this.gdiMatrix.Elements[2];

    /// <summary>
    /// Sets the horizontal shearing factor.
    /// </summary>
    /// <param name="value">The horizontal shearing factor.</param>
    public void SetC(float value)
    {
        float[] elements = this.gdiMatrix.Elements;
        this.gdiMatrix = new Matrix(elements[0], elements[1], value, elements[3], elements[4], elements[5]);
    }

    /// <summary>
    /// Gets the vertical scaling factor.
    /// </summary>
    /// <returns>The vertical scaling factor.</returns>
    public float GetD() => this.gdiMatrix.Elements[3];

    /// <summary>
    /// Sets the vertical scaling factor.
    /// </summary>
    /// <param name="value">The vertical scaling factor.</param>
    public void SetD(float value)
    {
        float[] elements = this.gdiMatrix.Elements;
        this.gdiMatrix = new Matrix(elements[0], elements[1], elements[2], value, elements[4], elements[5]);
    }

    /// <summary>
    /// Gets the horizontal translation factor.
    /// </summary>
    /// <returns>The horizontal translation factor.</returns>
    public float GetE() => this.gdiMatrix.Elements[4];

    /// <summary>
    /// Sets the horizontal translation factor.
    /// </summary>
    /// <param name="value">The horizontal translation factor.</param>
    public void SetE(float value)
    {
        float[] elements = this.gdiMatrix.Elements;
        this.gdiMatrix = new Matrix(elements[0], elements[1], elements[2], elements[3], value, elements[5]);
    }

    /// <summary>
    /// Gets the vertical translation factor.
    /// </summary>
    /// <returns>The vertical translation factor.</returns>
    public float GetF() => this.gdiMatrix.Elements[5];

    /// <summary>
    /// Sets the vertical translation factor.
    /// </summary>
    /// <param name="value">The vertical translation factor.</param>
    public void SetF(float value)
    {
        float[] elements = this.gdiMatrix.Elements;
        this.gdiMatrix = new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], value);
    }

    /// <summary>
    /// Inverts this Matrix.
    /// </summary>
    public void Invert() => this.gdiMatrix.Invert();

    /// <summary>
    /// Gets the elements of this Matrix.
    /// </summary>
    /// <returns>The elements of the current matrix.</returns>
    public float[] ToArray() => this.gdiMatrix.Elements;

    /// <summary>
    /// Multiplies the vector represented by the specified PointF by this Matrix.
    /// </summary>
    /// <param name="pointf">The point to transform.</param>
    /// <returns>The point multiplied by this matrix.</returns>
    public PointF TransformPoint(PointF pointf)
    {
        // GDI+ transforms only arrays, and it does so in place, so the point is wrapped in a
        // one-element array and read back.
        PointF[] pointFs = new[] { pointf };
        this.gdiMatrix.TransformPoints(pointFs);
        return pointFs[0];
    }

    /// <summary>
    /// Multiplies each vector in an array by the matrix.
    /// </summary>
    /// <param name="pointFs">The PointF objects to transform.</param>
    public void TransformPoints(PointF[] pointFs) => this.gdiMatrix.TransformPoints(pointFs);

    /// <summary>
    /// Transforms a rectangle.
    /// </summary>
    /// <param name="rectf">The RectangleF structure to transform.</param>
    /// <returns>The transformed rectangle.</returns>
    public RectangleF TransformRectangle(RectangleF rectf)
    {
        // An identity matrix returns the input rectangle unchanged, with no point transformation.
        if (this.IsIdentity)
        {
            return rectf;
        }

        // All four corners are transformed because a rotation or shear can move any corner to an
        // extreme. The result is the axis-aligned box around them. For example, a 90 degree
        // rotation maps (0,0,10,5) to the corners (0,0), (0,10), (-5,10) and (-5,0), which gives
        // the box (-5,0,5,10).
        var pts = new[]
                  {
                      new PointF(rectf.Left, rectf.Top),
                      new PointF(rectf.Right, rectf.Top),
                      new PointF(rectf.Right, rectf.Bottom),
                      new PointF(rectf.Left, rectf.Bottom)
                  };
        this.TransformPoints(pts);

        int i;
        // The minimum and maximum start at the first corner, and the loop compares only the other
        // three.
        double x1 = pts[0].X, x2 = pts[0].X, y1 = pts[0].Y, y2 = pts[0].Y;
        for (i = 1; i < 4; ++i)
        {
            double x = pts[i].X, y = pts[i].Y;
            if (x < x1)
            {
                x1 = x;
            }
            if (x > x2)
            {
                x2 = x;
            }
            if (y < y1)
            {
                y1 = y;
            }
            if (y > y2)
            {
                y2 = y;
            }
        }

        var x0 = (float)x1;
        var y0 = (float)y1;
        var w = (float)(x2 - x1);
        var h = (float)(y2 - y1);
        // Width and height are kept non-negative before the RectangleF is built.
        if (w < 0.0F)
        {
            w = 0.0F;
        }
        if (h < 0.0F)
        {
            h = 0.0F;
        }
        return new RectangleF(x0, y0, w, h);
    }

    /// <summary>
    /// Applies the specified scale vector to this Matrix in the given order.
    /// </summary>
    /// <param name="scaleX">Scale factor in the x direction.</param>
    /// <param name="scaleY">Scale factor in the y direction.</param>
    /// <param name="order">
    /// The order that specifies whether to prepend or append the transformation.
    /// </param>
    public void Translate(float scaleX, float scaleY, MatrixOrder2 order) =>
        this.gdiMatrix.Scale(scaleX, scaleY, GdiConverters.ConvertToMatrixOrder(order));

    /// <summary>
    /// Applies the specified scale vector to this Matrix by prepending it to the object's transformation matrix.
    /// </summary>
    /// <param name="scaleX">Scale factor in the x direction.</param>
    /// <param name="scaleY">Scale factor in the y direction.</param>
    public void Translate(float scaleX, float scaleY) => this.gdiMatrix.Scale(scaleX, scaleY);

    /// <summary>
    /// Applies the specified translation vector to this Matrix in the given order.
    /// </summary>
    /// <param name="translateX">Translation factor in the x direction.</param>
    /// <param name="translateY">Translation factor in the y direction.</param>
    /// <param name="order">
    /// The order that specifies whether to prepend or append the transformation.
    /// </param>
    public void Scale(float translateX, float translateY, MatrixOrder2 order)
    {
        this.gdiMatrix.Translate(translateX, translateY, GdiConverters.ConvertToMatrixOrder(order));
    }

    /// <summary>
    /// Prepends to this matrix the specified translation vector.
    /// </summary>
    /// <param name="translateX">The x translation factor.</param>
    /// <param name="translateY">The y translation factor.</param>
    public void Scale(float translateX, float translateY) =>
        this.gdiMatrix.Translate(translateX, translateY);

    /// <summary>
    /// Multiplies the specified matrix by this matrix.
    /// </summary>
    /// <param name="matrix">Matrix object by which to multiply this current Matrix.</param>
    /// <param name="order">
    /// The order that specifies whether to prepend or append the transformation.
    /// </param>
    public void Multiply(IMatrix matrix, MatrixOrder2 order) =>
        this.gdiMatrix.Multiply(GdiConverters.ConvertToMatrix(matrix), GdiConverters.ConvertToMatrixOrder(order));

    /// <summary>
    /// Multiplies the specified matrix by this matrix.
    /// </summary>
    /// <param name="matrix">Matrix object by which to multiply this current Matrix.</param>
    public void Multiply(IMatrix matrix) => this.gdiMatrix.Multiply(GdiConverters.ConvertToMatrix(matrix));

    /// <summary>
    /// Sets the shear.
    /// </summary>
    /// <param name="dx">The dx value.</param>
    /// <param name="dy">The dy value.</param>
    public void Shear(float dx, float dy)
    {
        // The angles arrive in degrees and become shear factors through their tangent, so dx = 45
        // gives 1.0 and 0 gives 0. Values near 90 degrees produce very large factors.
        var a = (float)Math.Tan(dx * Math.PI / 180);
        var b = (float)Math.Tan(dy * Math.PI / 180);
        var matrix = new Matrix();
        // The rotation is about the origin, and Multiply without an order prepends it, so it acts
        // before the existing transform.
        matrix.RotateAt(dy, new PointF(0, 0));
        this.gdiMatrix.Multiply(matrix);
        this.gdiMatrix.Shear(a, 0);
        this.gdiMatrix.Shear(0, b);
        matrix.Reset();
        matrix.RotateAt(-dy, new PointF(0, 0));
        this.gdiMatrix.Multiply(matrix);
        matrix.Dispose();
    }

    /// <summary>
    /// Applies the specified rotation in the given order.
    /// </summary>
    /// <param name="angle">Rotation angle in degrees.</param>
    /// <param name="order">
    /// The order that specifies whether to prepend or append the transformation.
    /// </param>
    public void Rotate(float angle, MatrixOrder2 order) => this.gdiMatrix.Rotate(angle, GdiConverters.ConvertToMatrixOrder(order));

    /// <summary>
    /// Applies the specified rotation to this matrix.
    /// </summary>
    /// <param name="angle">Rotation angle in degrees.</param>
    public void Rotate(float angle) => this.gdiMatrix.Rotate(angle);

    /// <summary>
    /// Applies the specified rotation around the specified point in the given order.
    /// </summary>
    /// <param name="angle">Rotation angle in degrees.</param>
    /// <param name="point">
    /// The PointF structure that specifies the center of rotation.
    /// </param>
    /// <param name="order">
    /// The order that specifies whether to prepend or append the transformation.
    /// </param>
    public void RotateAt(float angle, PointF point, MatrixOrder2 order) =>
        this.gdiMatrix.RotateAt(angle, point, GdiConverters.ConvertToMatrixOrder(order));

    /// <summary>
    /// Applies the specified rotation around the specified point.
    /// </summary>
    /// <param name="angle">Rotation angle in degrees.</param>
    /// <param name="point">
    /// The PointF structure that specifies the center of rotation.
    /// </param>
    public void RotateAt(float angle, PointF point) => this.gdiMatrix.RotateAt(angle, point);

    /// <summary>
    /// Reset this matrix to the identity matrix.
    /// </summary>
    public void Reset() => this.gdiMatrix.Reset();

    /// <summary>
    /// Clones this Matrix object.
    /// </summary>
    /// <returns>The new cloned Matrix object.</returns>
    public IMatrix Clone()
    {
        // The clone is built from the six element values, so it owns its own Matrix and later
        // changes to either object do not affect the other.
        float a = this.GetA(), b = this.GetB(), c = this.GetC(), d = this.GetD(), e = this.GetE(), f = this.GetF();
        return new TransformMatrix3(a, b, c, d, e, f);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    public override int GetHashCode() => this.gdiMatrix.GetHashCode();

    /// <summary>
    /// Determines whether the specified <see cref="Matrix"/> object is equal to this one.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        // Only another TransformMatrix3 can be equal. Any other IMatrix, or null, gives false.
        if (!(obj is TransformMatrix3))
        {
            return false;
        }

        var matrix = (TransformMatrix3)obj;
        return AreEqual(this, matrix);
    }

    /// <summary>
    /// Determines whether the two matrices are equal.
    /// </summary>
    /// <param name="matrix1">The first matrix to compare.</param>
    /// <param name="matrix2">The second matrix to compare.</param>
    /// <returns>True if the matrices are equal; otherwise, false.</returns>
    public static bool AreEqual(TransformMatrix3 matrix1, TransformMatrix3 matrix2)
    {
        // This check runs first so that two nulls, or the same instance, compare equal without
        // touching gdiMatrix.
        if (ReferenceEquals(matrix1, matrix2))
        {
            return true;
        }
        // The casts to object keep this null test from calling the overloaded == operator, which
        // would recurse back into AreEqual.
        if (((object)matrix1 == null) || ((object)matrix2 == null))
        {
            return false;
        }
        // The wrapped GDI+ matrices are compared by their elements.
        return matrix1.gdiMatrix.Equals(matrix2.gdiMatrix);
    }

    /// <summary>
    /// Converts a Matrix to String.
    /// </summary>
    /// <returns>The string that represents this Matrix.</returns>
    public override string ToString()
    {
        float[] elements = this.gdiMatrix.Elements;
        // The doubled braces print literal braces around the elements. F formats each element with
        // the current culture's default decimal digits.
        return string.Format(
            "Matrix {{A={0:F}, B={1:F}, C={2:F}, D={3:F}, E={4:F}, F={5:F}}}",
            elements[0],
            elements[1],
            elements[2],
            elements[3],
            elements[4],
            elements[5]);
    }

    /// <summary>
    /// Converts this Matrix object to System.Drawing.Drawing2D.Matrix object.
    /// </summary>
    /// <returns>The System.Drawing.Drawing2D.Matrix.</returns>
    public object Clone4() => GdiConverters.ConvertToMatrix(this);

    /// <summary>
    /// Compares two Matrix objects to determine if they are identical.
    /// </summary>
    /// <param name="matrix1">The first matrix.</param>
    /// <param name="matrix2">The second matrix.</param>
    /// <returns>True if the matrices are equal; otherwise, false.</returns>
    public static bool operator ==(TransformMatrix3 matrix1, TransformMatrix3 matrix2) => AreEqual(matrix1, matrix2);

    /// <summary>
    /// Compares two Matrix objects to determine if they are not identical.
    /// </summary>
    /// <param name="matrix1">The first matrix.</param>
    /// <param name="matrix2">The second matrix.</param>
    /// <returns>True if the matrices differ; otherwise, false.</returns>
    public static bool operator !=(TransformMatrix3 matrix1, TransformMatrix3 matrix2) => !AreEqual(matrix1, matrix2);
}

/// <summary>
/// Builds outline paths from a sequence of points.
/// </summary>
internal sealed class OutlineBuilder2
{
    /// <summary>
    /// The current point.
    /// </summary>
    private Item2 currentPoint;

    /// <summary>
    /// The points of the path.
    /// </summary>
    private readonly viq points;

    /// <summary>
    /// Initializes a new instance of the <see cref="OutlineBuilder2"/> class.
    /// </summary>
    /// <param name="distanceBetweenPoints">The distanceBetweenPoints<see cref="int"/>.</param>
    internal OutlineBuilder2(int distanceBetweenPoints)
    {
        // The builder is sized as 1024 divided by the point spacing, so a distance of 4 gives 256.
        // The division is done in float, so a distance of 0 yields infinity rather than throwing.
        this.points = new viq(1024.0f / distanceBetweenPoints);
    }

    /// <summary>
    /// Gets the points of the path.
    /// </summary>
    /// <returns>The points of the path.</returns>
    internal viq GetSegments() => this.points;

    /// <summary>
    /// Builds the outline path from the collected points.
    /// </summary>
    /// <returns>The built path, or null if it is empty.</returns>
    public PathElement BuildOutline()
    {
        // The first point becomes the current point and is marked with cocp(true). On an empty
        // collection the current point stays as it was.
        if (this.points.fnjm() > 0)
        {
            this.currentPoint = this.points[0];

            this.currentPoint.cocp(true);
        }

        Item2 prevPoint = this.currentPoint;

        var curPath = new PathElement();

        var pd = new PathBuilder7();
        if (this.currentPoint != null)
        {
            // Y is negated in every emitted coordinate, which flips the vertical axis of the
            // source points.
            pd.__n0e5adb02bc38ca699b6bf8d1(new BitmapElement(new[] { this.currentPoint.cock(), -this.currentPoint.cocl() }));
        }

        for (int i = 1; i <= this.points.fnjm(); i++)
        {
            // At the final index, or when prevPoint.cocn() is true, the point used is the previous
            // current point returned by SwapCurrentPoint. points[i] then becomes the new current
            // point. A null points[i] leaves the current point unchanged.
            Item2 curPoint = i >= this.points.fnjm() || prevPoint.cocn() ? this.SwapCurrentPoint(this.points[i]) : this.points[i];
            // Points flagged by cocm or coco are emitted as a single coordinate pair rather than a
            // curve.
            if (curPoint.cocm() || curPoint.coco())
            {
                pd.__n0e5adb02bc38ca699b6bf8d1(new BitmapElement(new[] { curPoint.cock(), -curPoint.cocl() }));
            }
            else
            {
                var nextPoint = i + 1 >= this.points.fnjm() || curPoint.cocn() ? this.SwapCurrentPoint(this.points[i + 1]) : this.points[i + 1];
                if (nextPoint.cocm())
                {
                    // When the next point is flagged by cocm, one quadratic runs from prevPoint
                    // through curPoint to nextPoint. That consumes two points, so i is advanced an
                    // extra step.
                    pd.__n0e5adb02bc38ca699b6bf8d1(new QuadShape(
                        new PointF((float)prevPoint.cock(), (float)-prevPoint.cocl()),
                        new PointF(
                            (float)curPoint.cock(),
                            (float)-curPoint.cocl()),
                        new PointF(
                            (float)nextPoint.cock(),
                            (float)-nextPoint.cocl())));
                    prevPoint = curPoint;
                    curPoint = nextPoint;
                    ++i;
                }
                else
                {
                    // Otherwise a point halfway between curPoint and nextPoint is synthesized as
                    // the curve's end, and the next curve starts from it. For example, cur (10,20)
                    // and next (16,26) give halfX 3 and halfY 3, and the values 13 and 23 are
                    // passed for the new point.
                    int halfX = StreamCopier.beqr((nextPoint.cock() - curPoint.cock()) / 2f);
                    int halfY = StreamCopier.beqr((nextPoint.cocl() - curPoint.cocl()) / 2f);
                    var mp = new Item2(halfX, halfY, curPoint.cock() + halfX, curPoint.cocl() + halfY, true, false);

                    pd.__n0e5adb02bc38ca699b6bf8d1(new QuadShape(
                        new PointF((float)prevPoint.cock(), (float)-prevPoint.cocl()),
                        new PointF(
                            (float)curPoint.cock(),
                            (float)-curPoint.cocl()),
                        new PointF((float)mp.cock(), (float)-mp.cocl())));

                    prevPoint = curPoint;
                    curPoint = mp;
                }
            }

            // A figure is closed after any point for which cocn() is true. ClosePath hands back a
            // fresh builder, so pd must be reassigned. curPoint restarts from points[i] while i is
            // still within the collection.
            if (prevPoint.cocn())
            {
                pd = ClosePath(pd, curPath);

                if (i < this.points.fnjm())
                {
                    curPoint = this.points[i];
                }
            }

            prevPoint = curPoint;
        }

        // The figure is finished by returning to the stored current point before the last close.
        if (this.currentPoint != null)
        {
            pd.__n0e5adb02bc38ca699b6bf8d1(new BitmapElement(new[]
                                                      {
                                                          this.currentPoint.cock(),
                                                          -this.currentPoint.cocl()
                                                      }));
        }

        // The fresh builder returned here is not needed, because no more segments follow.
        ClosePath(pd, curPath);

        // The result of ctbi() is read before ctbj(null) runs. When it is null the method returns
        // null rather than an empty path.
        bool isEmptyPath = curPath.ctbi() == null;

        curPath.ctbj(null);

        if (!isEmptyPath)
        {
            return curPath;
        }

        return null;
    }

    /// <summary>
    /// Closes the current figure and adds it to the path.
    /// </summary>
    /// <param name="pd">Path data.</param>
    /// <param name="curPath">Path.</param>
    /// <returns>A new empty path builder.</returns>
    private static PathBuilder7 ClosePath(PathBuilder7 pd, PathElement curPath)
    {
        // The figure is marked with ggqa(true) before it is added to the path. ctbj receives "M"
        // only when the builder holds entries, and null otherwise.
        pd.ggqa(true);

        curPath.ctbj(pd.__n64eb089132e564ee1e3fe61e() > 0 ? "M" : null);

        curPath.__n0e5adb02bc38ca699b6bf8d1(pd);

        // A new builder is returned so that later segments never go into a figure that has already
        // been added.
        return new PathBuilder7();
    }

    /// <summary>
    /// Changes the current point.
    /// </summary>
    /// <param name="newPoint">The new current point; ignored if null.</param>
    /// <returns>Returns the previous point.</returns>
    private Item2 SwapCurrentPoint(Item2 newPoint)
    {
        // The old current point is returned even when it is null, which is the case before any
        // point has been set.
        Item2 tempPrevPoint = this.currentPoint;

        // A null newPoint leaves the current point and its cocp flag untouched.
        if (newPoint != null)
        {
            this.currentPoint = newPoint;
            this.currentPoint.cocp(true);
        }

        return tempPrevPoint;
    }
}

/// <summary>
/// Command that sets a flag of the context options for the duration of a section.
/// </summary>
internal sealed class SetFlagCommand : CommandBase5
{
    /// <summary>
    /// Begins the section: pushes a new state and sets the flag.
    /// </summary>
    /// <param name="element">The current element.</param>
    /// <param name="context">The emit context.</param>
    /// <returns>Result of the operation.</returns>
    public override bool __ncc545c3cae41e04b0e627abe(Element6 element, EmitContext context)
    {
        // The state is pushed before the flag is set. The end handler reverses this order,
        // clearing the flag before popping, so the flag change happens inside the pushed state.
        context.PushState(GroupKind.CompatibilitySection);
        context.GetOptions().ezis(true);
        return false;
    }

    /// <summary>
    /// Ends the section: clears the flag and pops the state.
    /// </summary>
    /// <param name="element">The current element.</param>
    /// <param name="context">The emit context.</param>
    /// <returns>Result of the operation.</returns>
    public override bool __n21e458946116831068d0047b(Element6 element, EmitContext context)
    {
        // The flag is set to false, not to whatever value it had before the section began.
        context.GetOptions().ezis(false);
        context.PopAndRelease();
        return false;
    }
}

/// <summary>
/// Brush backed by a solid color, an image or a pattern.
/// </summary>
internal sealed class ImageBrush : ISessionHolder, IDisposable, IProducer<BrushBase3>
{
    /// <summary>
    /// The source brush.
    /// </summary>
    private ITypedValue sourceBrush;

    /// <summary>
    /// The produced brush.
    /// </summary>
    private BrushBase3 image;

    /// <summary>
    /// The drawable of a pattern brush.
    /// </summary>
    private ILifecycleHooks drawable;

    /// <summary>
    /// Initializes a new instance of the <see cref="ImageBrush"/> class.
    /// </summary>
    /// <param name="brush">The source brush.</param>
    /// <param name="opacity">The opacity<see cref="double"/>.</param>
    public ImageBrush(ITypedValue brush, double opacity)
    {
        this.sourceBrush = brush;
        // oyq brushes become a ContextBinding built with the opacity. abgx brushes become a PNG
        // image. Any other brush type throws NotImplementedException.
        if (brush is oyq)
        {
            this.image = new ContextBinding(Geometry2.bhye(brush, opacity));
        }
        else if (brush is abgx)
        {
            this.image = this.CreateImage(brush, ((abgx)brush).__n92fba223ca542b81067c49b1());
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImageBrush"/> class.
    /// </summary>
    /// <param name="brush">The source brush.</param>
    /// <param name="opacity">The opacity<see cref="double"/>.</param>
    /// <param name="canvas">The canvas.</param>
    public ImageBrush(ITypedValue brush, double opacity, RenderedPage canvas)
    {
        this.sourceBrush = brush;
        if (brush is oyq)
        {
            this.image = new ContextBinding(Geometry2.bhye(brush, opacity));
        }
        else if (brush is abgx)
        {
            this.image = this.CreateImage(brush, ((abgx)brush).__n92fba223ca542b81067c49b1());
        }
        else if (brush is uhx)
        {
            this.drawable = ((uhx)brush).__n63cbac89b73aa4d9c1f4d942(canvas, opacity, true, null);
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Gets the drawable of a pattern brush.
    /// </summary>
    /// <returns>Returns the drawable.</returns>
    internal ILifecycleHooks GetDrawable() => this.drawable;

    /// <summary>
    /// Creates a PNG image brush from the given bitmap.
    /// </summary>
    /// <param name="brush">The source brush.</param>
    /// <param name="bitmap">Image of brush.</param>
    /// <returns>Returns the image brush.</returns>
    private BrushBase3 CreateImage(ITypedValue brush, System.Drawing.Image bitmap)
    {
        var png = new ImageAsset(bitmap);
        // The image asset is always encoded as PNG, whatever the format of the source bitmap.
        png.elst(System.Drawing.Imaging.ImageFormat.Png);
        // When brush is null, the asset keeps its defaults and only the PNG format is set.
        if (brush != null)
        {
            var imageBrush = brush as abgx;
            png.asns(hck.bwsr((imageBrush.gzoh() as PathProvider).__n92fba223ca542b81067c49b1()));
            // When gzog() is true the image is clamped at its edges instead of being tiled.
            if (imageBrush.gzog())
            {
                png.asnu(System.Drawing.Drawing2D.WrapMode.Clamp);
            }
        }

        return png;
    }

    /// <summary>
    /// Gets brush.
    /// </summary>
    /// <returns>Returns the image of brush.</returns>
    public BrushBase3 Produce() => this.image;

    /// <summary>
    /// Sets Brush.
    /// </summary>
    /// <param name="value">Brush.</param>
    public void SetImage(BrushBase3 value)
    {
        this.image = value;
    }

    /// <summary>
    /// Gets the source brush.
    /// </summary>
    /// <returns>Returns the source brush.</returns>
    public ITypedValue GetSession() => this.sourceBrush;

    /// <summary>
    /// Draws the brush.
    /// </summary>
    /// <param name="iMatrix">Matrix.</param>
    /// <param name="x">Brush x coordinate.</param>
    /// <param name="y">Brush y coordinate.</param>
    public void Draw(IPathContext iMatrix, float x, float y)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Releases the brush resources.
    /// </summary>
    public void Dispose()
    {
    }
}

/// <summary>
/// Holds the shared providers.
/// </summary>
internal sealed class AppServices
{
    /// <summary>
    /// The instance.
    /// </summary>
    private static AppServices instance;

    /// <summary>
    /// The handle provider.
    /// </summary>
    private IHandleProvider handleProvider;

    /// <summary>
    /// The metadata provider.
    /// </summary>
    private IMetadataProvider metadataProvider;

    /// <summary>
    /// The device factory.
    /// </summary>
    private readonly IDeviceFactory deviceFactory;

    /// <summary>
    /// Initializes static members of the <see cref="AppServices"/> class.
    /// </summary>
    static AppServices()
    {
        // The CLR runs the static constructor once, so every caller of GetInstance shares this
        // single instance.
        instance = new AppServices();
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="AppServices"/> class from being created.
    /// </summary>
    private AppServices()
    {
        // These are the defaults. The handle and metadata providers can be replaced later through
        // their setters, but the device factory is fixed for the life of the instance.
        this.handleProvider = new fsz();
        this.metadataProvider = new sol();
        this.deviceFactory = new HandlerFactory();
    }

    /// <summary>
    /// Gets the shared instance.
    /// </summary>
    /// <returns>Returns the shared instance.</returns>
    public static AppServices GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Gets the handle provider.
    /// </summary>
    /// <returns>Returns the handle provider.</returns>
    public IHandleProvider GetPcdProvider() => this.handleProvider;

    /// <summary>
    /// Sets the handle provider.
    /// </summary>
    /// <param name="value">New value for the handle provider.</param>
    public void SetPcdProvider(IHandleProvider value)
    {
        // The new value takes effect for every user of the shared instance, and null is stored as
        // given.
        this.handleProvider = value;
    }

    /// <summary>
    /// Gets the metadata provider.
    /// </summary>
    /// <returns>Returns the metadata provider.</returns>
    public IMetadataProvider GetXyzProvider() => this.metadataProvider;

    /// <summary>
    /// Sets the metadata provider.
    /// </summary>
    /// <param name="value">New value for the metadata provider.</param>
    public void SetXyzProvider(IMetadataProvider value)
    {
        // The new value takes effect for every user of the shared instance, and null is stored as
        // given.
        this.metadataProvider = value;
    }

    /// <summary>
    /// Gets the device factory.
    /// </summary>
    /// <returns>Returns the device factory.</returns>
    public IDeviceFactory GetIdyProvider() => this.deviceFactory;
}

/// <summary>
/// Resolves services by type through a delegate.
/// </summary>
internal sealed class TypeResolver2 : IServiceLocator
{
    /// <summary>
    /// The function.
    /// </summary>
    private readonly System.Func<System.Type, object> resolver;

    /// <summary>
    /// Initializes a new instance of the <see cref="TypeResolver2"/> class.
    /// </summary>
    /// <param name="objectHandle">The function that resolves a type.</param>
    public TypeResolver2(System.Func<System.Type, object> objectHandle)
    {
        // A null delegate is rejected here, so GetService never has to check for one.
        if (objectHandle == null)
        {
            throw new System.ArgumentNullException(nameof(objectHandle));
        }

        this.resolver = objectHandle;
    }

    /// <summary>
    /// Gets the object for the type by applying the function to it.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>Resulting object.</returns>
    public object GetService(System.Type type) =>
        this.resolver.Invoke(type);
}

/// <summary>
/// A pair of names.
/// </summary>
internal sealed class NamePair3 : NameBase3
{
    /// <summary>
    /// The primary name.
    /// </summary>
    private readonly string primaryName;

    /// <summary>
    /// The secondary name.
    /// </summary>
    private readonly string secondaryName;

    /// <summary>
    /// Initializes a new instance of the <see cref="NamePair3"/> class.
    /// </summary>
    /// <param name="error">The primary name.</param>
    /// <param name="resource">The secondary name.</param>
    public NamePair3(string error, string resource)
        : base(9, 1)
    {
        // Both names are stored as given, and null is not rejected.
        this.primaryName = error;
        this.secondaryName = resource;
    }

    /// <summary>
    /// Gets the secondary name.
    /// </summary>
    /// <returns>Returns the secondary name.</returns>
    public string GetSecondaryName() => this.secondaryName;

    /// <summary>
    /// Gets the primary name.
    /// </summary>
    /// <returns>Returns the primary name.</returns>
    public string GetPrimaryName() => this.primaryName;
}
