/*
 * Wraps a GDI+ Matrix behind IPathBuilder4, with the six elements m11, m12, m21, m22, dx and dy
 * read and written through GetX, GetY, GetWidth, GetHeight, GetRadius and GetAngle. LineTo scales,
 * CurveTo translates, AppendPath multiplies, Scale rotates about a point and Close resets. These
 * all change the wrapped matrix in place. The element setters instead swap in a new Matrix.
 * Equality and the hash both depend on the six elements.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

internal sealed class MatrixWrapper3 : IPathBuilder4
{
    /// <summary>
    /// Element setters replace this with a new instance, so a Matrix taken earlier from GetMatrix
    /// does not see later Set calls, though it does see in-place operations made before such a
    /// replacement.
    /// </summary>
    private System.Drawing.Drawing2D.Matrix matrixInstance;

    public MatrixWrapper3()
    {
        this.matrixInstance = new System.Drawing.Drawing2D.Matrix();
    }

    /// <summary>
    /// Keeps the caller's matrix by reference, so later changes through either side are shared.
    /// </summary>
    public MatrixWrapper3(System.Drawing.Drawing2D.Matrix matrix)
    {
        matrixInstance = matrix;
    }

    public MatrixWrapper3(IPathBuilder4 matrix)
    {
        if (matrix != null)
        {
            // Copies the other builder's six elements in order into a new Matrix of its own.
            matrixInstance = new System.Drawing.Drawing2D.Matrix(matrix.GetX(), matrix.GetY(), matrix.GetWidth(), matrix.GetHeight(), matrix.GetRadius(), matrix.GetAngle());
        }
    }

    public MatrixWrapper3(float m11, float m12, float m21, float m22, float offsetX, float offsetY)
    {
        matrixInstance = new System.Drawing.Drawing2D.Matrix(m11, m12, m21, m22, offsetX, offsetY);
    }

    public System.Drawing.Drawing2D.Matrix GetMatrix()
    {
        return matrixInstance;
    }

    public void Invert()
    {
        matrixInstance.Invert();
    }

    public float[] GetDashes()
    {
        // Returns the six elements in the order m11, m12, m21, m22, dx, dy.
        return matrixInstance.Elements;
    }
    public PointF TransformPoint(PointF point)
    {
        // TransformPoints works on arrays in place, so the single point is wrapped in one and read
        // back out.
        PointF[] points = new PointF[] { point };
        matrixInstance.TransformPoints(points);
        return points[0];
    }

    public void AddPoints(PointF[] points)
    {
        // Changes the caller's array in place rather than returning new points.
        matrixInstance.TransformPoints(points);
    }

    public RectangleF TransformBounds(RectangleF rect)
    {
        // An identity matrix returns the rectangle unchanged. Otherwise all four corners are
        // transformed and their bounding box is taken. Example: a 90 degree rotation maps rect
        // (0,0,2,1) to corners (0,0),(0,2),(-1,2),(-1,0), giving X=-1, Y=0, Width=1, Height=2.
        if (IsOpen()) return rect;
        PointF[] points = new PointF[] { new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Bottom), new PointF(rect.Left, rect.Bottom) };
        AddPoints(points);
        rect.X = Math.Min(Math.Min(points[0].X, points[1].X), Math.Min(points[2].X, points[3].X));
        rect.Y = Math.Min(Math.Min(points[0].Y, points[1].Y), Math.Min(points[2].Y, points[3].Y));
        // Width and Height subtract the new X and Y, so X and Y must be assigned first.
        rect.Width = Math.Max(Math.Max(points[0].X, points[1].X), Math.Max(points[2].X, points[3].X)) - rect.X;
        rect.Height = Math.Max(Math.Max(points[0].Y, points[1].Y), Math.Max(points[2].Y, points[3].Y)) - rect.Y;
        return rect;
    }

    /// <summary>
    /// Scales by scaleX and scaleY; the overload without an order uses the Matrix default order.
    /// </summary>
    public void LineTo(float scaleX, float scaleY, MatrixOrderKind order)
    {
        matrixInstance.Scale(scaleX, scaleY, CommonHelpers.ToMatrixOrder(order));
    }

    public void LineTo(float scaleX, float scaleY)
    {
        matrixInstance.Scale(scaleX, scaleY);
    }

    /// <summary>
    /// Translates by offsetX and offsetY, with the order mapped the same way as in LineTo.
    /// </summary>
    public void CurveTo(float offsetX, float offsetY, MatrixOrderKind order)
    {
        matrixInstance.Translate(offsetX, offsetY, CommonHelpers.ToMatrixOrder(order));
    }

    public void CurveTo(float offsetX, float offsetY)
    {
        matrixInstance.Translate(offsetX, offsetY);
    }

    public void AppendPath(IPathBuilder4 matrix, MatrixOrderKind order)
    {
        // The other builder is first converted to a Matrix by CommonHelpers.ToMatrix.
        matrixInstance.Multiply(CommonHelpers.ToMatrix(matrix), CommonHelpers.ToMatrixOrder(order));
    }

    public void AppendPath(IPathBuilder4 matrix)
    {
        matrixInstance.Multiply(CommonHelpers.ToMatrix(matrix));
    }

    public void Shear(float skewX, float skewY)
    {
        // Skew angles are given in degrees and turned into tangents. Example: skewX=45 and skewY=0
        // give tanX=1 and tanY=0, so both rotations are zero and the net effect is Shear(1,0).
        float tanX = (float)Math.Tan(skewX * Math.PI / 180d);
        float tanY = (float)Math.Tan(skewY * Math.PI / 180d);
        // first step
        System.Drawing.Drawing2D.Matrix r = new System.Drawing.Drawing2D.Matrix();
        r.RotateAt(skewY, new PointF(0, 0));
        matrixInstance.Multiply(r);
        // second step
        matrixInstance.Shear(tanX, 0);
        matrixInstance.Shear(0, tanY);

        //third step
        r.Reset();
        r.RotateAt(-skewY, new PointF(0, 0));
        matrixInstance.Multiply(r);
        // The helper matrix holds a GDI+ handle and is used only here, so it is released once both
        // rotations have been applied.
        r.Dispose();
    }

    public void Rotate(float angle, MatrixOrderKind order)
    {
        matrixInstance.Rotate(angle, CommonHelpers.ToMatrixOrder(order));
    }

    public void Rotate(float angle)
    {
        matrixInstance.Rotate(angle);
    }

    /// <summary>
    /// Rotates by angle degrees about centerOfRotation.
    /// </summary>
    public void Scale(float angle, PointF centerOfRotation, MatrixOrderKind order)
    {
        matrixInstance.RotateAt(angle, centerOfRotation, CommonHelpers.ToMatrixOrder(order));
    }

    public void Scale(float angle, PointF centerOfRotation)
    {
        matrixInstance.RotateAt(angle, centerOfRotation);
    }

    /// <summary>
    /// Resets to identity, after which IsOpen returns true and TransformBounds passes rectangles
    /// through unchanged.
    /// </summary>
    public void Close()
    {
        matrixInstance.Reset();
    }

    public IPathBuilder4 Clone()
    {
        // Builds a new Matrix from the six elements, so the clone does not share state with this
        // wrapper.
        return new MatrixWrapper3(GetX(), GetY(), GetWidth(), GetHeight(), GetRadius(), GetAngle());
    }

    #region Override methods (Object)

    /// <summary>
    /// Equals compares the matrix elements, so the hash is built from the same six elements.
    /// </summary>
    public override int GetHashCode()
    {
        float[] elements = matrixInstance.Elements;
        int hash = 17;
        foreach (float element in elements)
        {
            // The accumulation is unchecked, so overflow wraps instead of throwing.
            hash = unchecked(hash * 31 + element.GetHashCode());
        }
        return hash;
    }

    public override bool Equals(object other)
    {
        // Any object that is not a MatrixWrapper3, null included, compares unequal.
        MatrixWrapper3 economy = other as MatrixWrapper3;
        if (economy == null) return false;
        else return AreEqual(this, economy);
    }

    public static bool AreEqual(MatrixWrapper3 object1, MatrixWrapper3 object2)
    {
        // Two null references compare equal; if only one is null the result is false.
        if (System.Object.ReferenceEquals(object1, object2)) return true;
        if (object.ReferenceEquals(object1, null)) return false;
        if (object2 == null) return false;
        return object1.matrixInstance.Equals(object2.matrixInstance);
    }

    #endregion

    public Object ToMatrix()
    {
        return CommonHelpers.ToMatrix(this);
    }

    #region IPathBuilder4 members

    public bool IsOpen()
    {
        // Returns true exactly when the matrix is the identity.
        return matrixInstance.IsIdentity;
    }

    public float GetX()
    {
        return matrixInstance.Elements[0];
    }

    public void SetX(float value)
    {
        float[] elements = matrixInstance.Elements;
        // Builds a new Matrix with one element swapped. Example: SetX(2) on identity gives
        // 2,0,0,1,0,0, a doubling along x.
        matrixInstance = new System.Drawing.Drawing2D.Matrix(value, elements[1], elements[2], elements[3], elements[4], elements[5]);
    }

    public float GetY()
    {
        return matrixInstance.Elements[1];
    }

    public void SetY(float value)
    {
        float[] elements = matrixInstance.Elements;
        matrixInstance = new System.Drawing.Drawing2D.Matrix(elements[0], value, elements[2], elements[3], elements[4], elements[5]);
    }

    public float GetWidth()
    {
        return matrixInstance.Elements[2];
    }

    public void SetWidth(float value)
    {
        float[] elements = matrixInstance.Elements;
        matrixInstance = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], value, elements[3], elements[4], elements[5]);
    }

    public float GetHeight()
    {
        return matrixInstance.Elements[3];
    }

    public void SetHeight(float value)
    {
        float[] elements = matrixInstance.Elements;
        matrixInstance = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], value, elements[4], elements[5]);
    }

    public float GetRadius()
    {
        return matrixInstance.Elements[4];
    }

    public void SetRadius(float value)
    {
        float[] elements = matrixInstance.Elements;
        // Example: SetRadius(5) on identity gives 1,0,0,1,5,0, a translation by 5 along x.
        matrixInstance = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], elements[3], value, elements[5]);
    }

    public float GetAngle()
    {
        return matrixInstance.Elements[5];
    }

    public void SetAngle(float value)
    {
        float[] elements = matrixInstance.Elements;
        matrixInstance = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], value);
    }

    public bool IsInvertible()
    {
        return matrixInstance.IsInvertible;
    }

    #endregion
}
