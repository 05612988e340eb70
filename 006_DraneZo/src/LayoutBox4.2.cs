/*
 * A rectangle placed by an offset at its top-left, with a width and height, an angle and two flip
 * flags, turned into affine matrices on request. GetRotationMatrix mirrors and rotates about the
 * box center, and GetTransformMatrix applies the offset translation before that rotation. ScaleBy
 * resizes about the center, and CopyTo copies every field for Clone. Values are stored as doubles
 * and narrowed to float for System.Drawing types.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal class LayoutBox4
{
    private bool flipX;

    private double height;

    private Angle angle = new Angle();

    private bool flipY;

    private double width;

    private double offsetX;

    private double offsetY;

    public LayoutBox4()
    {
    }

    public SizeF GetSize()
    {
        return new SizeF((float)GetWidth(), (float)GetHeight());
    }

    public virtual TransformMatrix2 GetTranslationMatrix()
    {
        return new TransformMatrix2(1f, 0f, 0f, 1f, (float)GetOffsetX(), (float)GetOffsetY());
    }

    public virtual TransformMatrix2 GetTransformMatrix()
    {
        TransformMatrix2 translation = GetTranslationMatrix();
        TransformMatrix2 rotation = GetRotationMatrix();
        // Append places the rotation after the translation in the combined matrix.
        translation.Multiply(rotation, MatrixOrder.Append);
        return translation;
    }

    public virtual TransformMatrix2 GetRotationMatrix()
    {
        PointF center = this.GetCenter();
        TransformMatrix2 matrix = new TransformMatrix2();
        // Each step is appended in turn: move the center to the origin, mirror, rotate, move back.
        // This way flips and rotation leave the center in place.
        matrix.Translate(-center.X, -center.Y, MatrixOrder.Append);
        matrix.Scale(GetFlipX() ? -1f : 1f, GetFlipY() ? -1f : 1f, MatrixOrder.Append);
        matrix.Rotate((float)this.GetAngle().ToGradians(), MatrixOrder.Append);
        matrix.Translate(center.X, center.Y, MatrixOrder.Append);
        return matrix;
    }

    public virtual void ScaleBy(double scaleX, double scaleY)
    {
        // Scaling about the center moves the offset. For example, offset (0,0), size 10×20 and
        // factor 2 give center (5,10), a new offset of (-5,-10) and a size of 20×40, so the center
        // stays at (5,10).
        TransformMatrix2 matrix = new TransformMatrix2();
        // Read before width and height change, so the old center is the fixed point.
        PointF center = this.GetCenter();
        matrix.Translate(-center.X, -center.Y, MatrixOrder.Append);
        matrix.Scale((float)scaleX, (float)scaleY, MatrixOrder.Append);
        matrix.Translate(center.X, center.Y, MatrixOrder.Append);
        SetOffset(matrix.TransformPoint(GetOffset()));
        this.width *= scaleX;
        this.height *= scaleY;
    }

    public virtual void TranslateBy(float dx, float dy)
    {
        this.offsetX += dx;
        this.offsetY += dy;
    }

    public virtual LayoutBox4 Clone()
    {
        // Always builds a plain LayoutBox4; subclasses with more state need their own Clone, which
        // can reuse the protected CopyTo.
        LayoutBox4 copy = new LayoutBox4();
        CopyTo(copy);
        return copy;
    }

    protected void CopyTo(LayoutBox4 target)
    {
        target.flipX = this.flipX;
        target.height = this.height;
        target.angle = this.angle;
        target.flipY = this.flipY;
        target.width = this.width;
        target.offsetX = this.offsetX;
        target.offsetY = this.offsetY;
    }

    public bool GetFlipX()
    {
        return this.flipX;
    }

    public void SetFlipX(bool value)
    {
        this.flipX = value;
    }

    public bool GetFlipY()
    {
        return this.flipY;
    }

    public void SetFlipY(bool value)
    {
        this.flipY = value;
    }

    public Angle GetAngle()
    {
        return this.angle;
    }

    public void SetAngle(Angle value)
    {
        this.angle = value;
    }

    public double GetWidth()
    {
        return this.width;
    }

    public void SetWidth(double value)
    {
        this.width = value;
    }

    public double GetHeight()
    {
        return this.height;
    }

    public void SetHeight(double value)
    {
        this.height = value;
    }

    public double GetOffsetX()
    {
        return this.offsetX;
    }

    public void SetOffsetX(double value)
    {
        this.offsetX = value;
    }

    public double GetOffsetY()
    {
        return this.offsetY;
    }

    public void SetOffsetY(double value)
    {
        this.offsetY = value;
    }

    public PointF GetOffset()
    {
        return new PointF((float)GetOffsetX(), (float)GetOffsetY());
    }

    public void SetOffset(PointF point)
    {
        SetOffsetX(point.X);
        SetOffsetY(point.Y);
    }

    public RectangleF GetBounds()
    {
        // Bounds ignore angle and flips and describe the unrotated box.
        return new RectangleF((float)GetOffsetX(), (float)GetOffsetY(), (float)GetWidth(), (float)GetHeight());
    }

    public virtual PointF GetHalfSize()
    {
        return new PointF((float)(GetWidth() / 2.0), (float)(GetHeight() / 2.0));
    }

    public virtual PointF GetCenter()
    {
        // The center is the offset plus half the size; for example, offset (2,4) with size 10×6
        // gives (7,7).
        float x = (float)(GetOffsetX() + GetWidth() / 2.0);
        return new PointF(x, (float)(GetOffsetY() + GetHeight() / 2.0));
    }

    /// <summary>
    /// Virtual default of 1; the box holds no scale of its own, since ScaleBy changes width and
    /// height.
    /// </summary>
    public virtual float GetScaleX()
    {
        return 1f;
    }

    public virtual float GetScaleY()
    {
        return 1f;
    }

    public virtual double GetLeft()
    {
        return GetOffsetX();
    }

    public virtual double GetTop()
    {
        return GetOffsetY();
    }
}
