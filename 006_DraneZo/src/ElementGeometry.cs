/*
 * Holds an element's position, size, flip flags and rotation, and builds affine transforms from
 * them. GetFullTransform first applies the plain translation to (x, y) and then appends the
 * orientation transform. That orientation step flips and rotates the element about its own center,
 * so the center stays in place. Scale also works about the center, while Translate and the setters
 * change fields directly.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal class ElementGeometry
{
    private bool flippedX;
    private double height;
    private bool flippedY;
    private double width;
    private double x;
    private double y;
    private Angle2 rotation = new Angle2();

    public ElementGeometry()
    {
    }

    public SizeF GetSize() => new SizeF((float)GetWidth(), (float)GetHeight());

    public virtual TransformMatrix4 GetBaseTransform()
        => new TransformMatrix4(1f, 0f, 0f, 1f, (float)GetX(), (float)GetY());

    /// <summary>
    /// The orientation transform is appended, so it is applied after the translation to the
    /// element's location.
    /// </summary>
    public virtual TransformMatrix4 GetFullTransform()
    {
        TransformMatrix4 transform = GetBaseTransform();
        TransformMatrix4 orientation = GetOrientationTransform();
        transform.Multiply(orientation, MatrixOrder.Append);
        return transform;
    }

    /// <summary>
    /// Moves the center to the origin, applies the flips as -1 scales, rotates, and then moves the
    /// center back.
    /// </summary>
    public virtual TransformMatrix4 GetOrientationTransform()
    {
        PointF center = GetCenter();
        var transform = new TransformMatrix4();
        transform.Translate(-center.X, -center.Y, MatrixOrder.Append);
        float scaleX = IsFlippedX() ? -1f : 1f;
        float scaleY = IsFlippedY() ? -1f : 1f;
        transform.Scale(scaleX, scaleY, MatrixOrder.Append);
        transform.Rotate((float)GetRotation().GetCosine(), MatrixOrder.Append);
        transform.Translate(center.X, center.Y, MatrixOrder.Append);
        return transform;
    }

    /// <summary>
    /// Only the location is transformed; width and height are multiplied separately. Example: x 0
    /// and width 10 give center 5. With scaleX 2, x becomes (0 - 5) * 2 + 5 = -5 and width becomes
    /// 20, so the center stays at 5.
    /// </summary>
    public virtual void Scale(double scaleX, double scaleY)
    {
        var transform = new TransformMatrix4();
        PointF center = GetCenter();
        transform.Translate(-center.X, -center.Y, MatrixOrder.Append);
        transform.Scale((float)scaleX, (float)scaleY, MatrixOrder.Append);
        transform.Translate(center.X, center.Y, MatrixOrder.Append);
        SetLocation(transform.TransformPoint(GetLocation()));
        width *= scaleX;
        height *= scaleY;
    }

    /// <summary>
    /// Changes only the location; size, flips and rotation are untouched.
    /// </summary>
    public virtual void Translate(float dx, float dy)
    {
        x += dx;
        y += dy;
    }

    public virtual ElementGeometry Clone()
    {
        var clone = new ElementGeometry();
        CopyTo(clone);
        return clone;
    }

    /// <summary>
    /// Protected so that subclasses can fill their own clones with the base fields.
    /// </summary>
    protected void CopyTo(ElementGeometry target)
    {
        target.flippedX = flippedX;
        target.height = height;
        target.rotation = rotation;
        target.flippedY = flippedY;
        target.width = width;
        target.x = x;
        target.y = y;
    }

    public bool IsFlippedX() => flippedX;

    public void SetFlippedX(bool value) => flippedX = value;

    public bool IsFlippedY() => flippedY;

    public void SetFlippedY(bool value) => flippedY = value;

    public Angle2 GetRotation() => rotation;

    public void SetRotation(Angle2 value) => rotation = value;

    public double GetWidth() => width;

    public void SetWidth(double value) => width = value;

    public double GetHeight() => height;

    public void SetHeight(double value) => height = value;

    public double GetX() => x;

    public void SetX(double value) => x = value;

    public double GetY() => y;

    public void SetY(double value) => y = value;

    public PointF GetLocation() => new PointF((float)GetX(), (float)GetY());

    public void SetLocation(PointF location)
    {
        SetX(location.X);
        SetY(location.Y);
    }

    public RectangleF GetBounds()
        => new RectangleF((float)GetX(), (float)GetY(), (float)GetWidth(), (float)GetHeight());

    public virtual PointF GetHalfSize()
        => new PointF((float)(GetWidth() / 2d), (float)(GetHeight() / 2d));

    /// <summary>
    /// Example: x 10 and width 4 give a center x of 12.
    /// </summary>
    public virtual PointF GetCenter()
        => new PointF((float)(GetX() + GetWidth() / 2d), (float)(GetY() + GetHeight() / 2d));

    public virtual float GetScaleX() => 1f;

    public virtual float GetScaleY() => 1f;

    public virtual double GetLeft() => GetX();

    public virtual double GetTop() => GetY();
}
