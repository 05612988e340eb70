/*
 * Keeps a reference box next to the current LayoutBox4 box: the saved size is in scaleX/scaleY and
 * the saved position in originX/originY. From these it derives matrices that map the reference box
 * onto the current one. SaveState captures the reference; until it runs the saved size is 0 and
 * the ratios fall back to 1. ScaleBy and Translate move the reference along with the box so the
 * mapping stays aligned.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TransformedRect : LayoutBox4
{
    private double scaleY;
    private double scaleX;
    private double originX;
    private double originY;

    public TransformMatrix2 BuildScaleMatrix(Double factorX, Double factorY)
    {
        TransformMatrix2 matrix = new TransformMatrix2();
        // Moves the reference center to the origin, scales there, then moves it to the pivot, so
        // the reference center lands on the pivot.
        matrix.Translate(-this.GetCenter().X, -this.GetCenter().Y, MatrixOrder.Append);
        matrix.Scale((Single) factorX, (Single) factorY, MatrixOrder.Append);
        matrix.Translate(this.GetPivot().X, this.GetPivot().Y, MatrixOrder.Append);
        return matrix;
    }

    public override TransformMatrix2 GetFullMatrix()
    {
        TransformMatrix2 matrix = this.GetBaseMatrix();
        TransformMatrix2 transform = this.GetTransform();
        // With Append, the base mapping is applied first and GetTransform's matrix after it.
        matrix.Multiply(transform, MatrixOrder.Append);
        return matrix;
    }

    public override TransformMatrix2 GetBaseMatrix()
    {
        Single heightRatio = this.HeightRatio();
        Single widthRatio = this.WidthRatio();
        // The offset sends the saved origin to the current position, e.g. saved width 100 and
        // origin 10, current width 200 and X 30: ratio 2, offset 30 - 2*10 = 10, and 2*10 + 10 =
        // 30.
        Single offsetX = (Single) (this.GetX() - (double) widthRatio * this.OriginX());
        Single offsetY = (Single) (this.GetY() - (double) heightRatio * this.OriginY());
        return new TransformMatrix2(widthRatio, 0.0F, 0.0F, heightRatio, offsetX, offsetY);
    }

    private Single HeightRatio()
    {
        // A zero current or saved size yields 1 instead of a zero or infinite scale.
        if (this.GetHeight() == 0.0 || this.ScaleY() == 0.0)
            return 1F;

        return (Single) (this.GetHeight() / this.ScaleY());
    }

    private Single WidthRatio()
    {
        if (this.GetWidth() == 0.0 || this.ScaleX() == 0.0)
            return 1F;

        return (Single) (this.GetWidth() / this.ScaleX());
    }

    public void SaveState()
    {
        // Records the current box as the reference that later ratios and offsets are measured
        // against.
        this.SetScaleX(this.GetWidth());
        this.SetScaleY(this.GetHeight());
        this.SetOriginX(this.GetX());
        this.SetOriginY(this.GetY());
    }

    public override void ScaleBy(Double factorX, Double factorY)
    {
        base.ScaleBy(factorX, factorY);
        TransformMatrix2 matrix = new TransformMatrix2();
        matrix.Translate(-this.GetPivot().X, -this.GetPivot().Y, MatrixOrder.Append);
        matrix.Scale((Single) factorX, (Single) factorY, MatrixOrder.Append);
        matrix.Translate(this.GetPivot().X, this.GetPivot().Y, MatrixOrder.Append);
        // The saved origin is scaled about the same pivot as the box, and the saved size is
        // multiplied by the same factors, keeping the reference in step with the scaled box.
        this.SetOrigin(matrix.TransformPoint(this.GetOrigin()));
        this.scaleX *= factorX;
        this.scaleY *= factorY;
    }

    public override LayoutBox4 Clone()
    {
        TransformedRect copy = new TransformedRect();
        this.CopyTo(copy);
        return copy;
    }

    public override void Translate(Single dx, Single dy)
    {
        base.Translate(dx, dy);
        // Shifting the saved origin by the same amount leaves ExtentX and ExtentY unchanged by a
        // translation.
        this.originX += dx;
        this.originY += dy;
    }

    protected void CopyTo(TransformedRect element)
    {
        this.CopyBoxTo(element);
        // Copies the reference fields after the base box data so the clone maps identically.
        element.scaleY = this.scaleY;
        element.scaleX = this.scaleX;
        element.originX = this.originX;
        element.originY = this.originY;
    }

    public Double ScaleX()
    {
        return this.scaleX;
    }

    public void SetScaleX(Double value)
    {
        this.scaleX = value;
    }

    public Double ScaleY()
    {
        return this.scaleY;
    }

    public void SetScaleY(Double value)
    {
        this.scaleY = value;
    }

    public PointF GetOrigin()
    {
        return new PointF((Single) this.OriginX(), (Single) this.OriginY());
    }

    public void SetOrigin(PointF value)
    {
        this.SetOriginX((Double) value.X);
        this.SetOriginY((Double) value.Y);
    }

    public Double OriginX()
    {
        return this.originX;
    }

    public void SetOriginX(Double value)
    {
        this.originX = value;
    }

    public Double OriginY()
    {
        return this.originY;
    }

    public void SetOriginY(Double value)
    {
        this.originY = value;
    }

    public override Double ExtentX()
    {
        return (Double) (this.GetX() - this.OriginX());
    }

    public override Double ExtentY()
    {
        return (Double) (this.GetY() - this.OriginY());
    }

    public override Single ScaleFactorY()
    {
        return this.WidthRatio();
    }

    public override Single ScaleFactorX()
    {
        return this.HeightRatio();
    }

    public PointF GetCenter()
    {
        // Center of the reference box: saved origin plus half the saved size, e.g. origin (10, 20)
        // and size (100, 40) give (60, 40).
        return new PointF((Single) (this.OriginX() + this.ScaleX() / 2.0), (Single) (this.OriginY() + this.ScaleY() / 2.0));
    }
}
