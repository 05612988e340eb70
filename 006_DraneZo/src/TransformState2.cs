/*
 * Holds a shape's position, size, flip flags and rotation, and builds Matrix2 transforms from
 * them. ComposeMatrix puts the Left/Top translation first and appends the centred matrix after it.
 * Every step in these builders uses MatrixOrder.Append, so each step applies after the ones before
 * it. Scale works about the current centre. Clone copies the fields but shares the Angle instance.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal class TransformState2
{
	private bool flipX;

	private double height;

	private bool flipY;

	private double width;

	private double left;

	private double top;

	private Angle rotation = new Angle();

	public SizeF Size()
	{
		return new SizeF((float)Width(), (float)Height());
	}

	public virtual Matrix2 TranslationMatrix()
	{
		return new Matrix2(1f, 0f, 0f, 1f, (float)Left(), (float)Top());
	}

	public virtual Matrix2 ComposeMatrix()
	{
		Matrix2 matrix = TranslationMatrix();
		Matrix2 matrix2 = CreateCenteredMatrix();
		matrix.fblj(matrix2, MatrixOrder.Append);
		return matrix;
	}

	public virtual Matrix2 CreateCenteredMatrix()
	{
		PointF p = Center();
		Matrix2 matrix = new Matrix2();
		matrix.fbli(0f - p.X, 0f - p.Y, MatrixOrder.Append);
		// Each flip becomes a factor of -1 on its axis, and an unflipped axis keeps 1.
		float num = (FlipX() ? (-1f) : 1f);
		float num2 = (FlipY() ? (-1f) : 1f);
		matrix.fblh(num, num2, MatrixOrder.Append);
		matrix.fbln((float)Rotation().ghly(), MatrixOrder.Append);
		matrix.fbli(p.X, p.Y, MatrixOrder.Append);
		return matrix;
	}

	public virtual void Scale(double horizontalScalingFactor, double verticalScalingFactor)
	{
		Matrix2 matrix = new Matrix2();
		PointF p = Center();
		matrix.fbli(0f - p.X, 0f - p.Y, MatrixOrder.Append);
		matrix.fblh((float)horizontalScalingFactor, (float)verticalScalingFactor, MatrixOrder.Append);
		matrix.fbli(p.X, p.Y, MatrixOrder.Append);
		// Center() is read before width and height change, so the location is mapped about the old
		// centre. For example, Left 0, Width 10 and factor 2 give centre 5, so Left maps to -5,
		// Width becomes 20, and the centre stays at 5.
		SetLocation(matrix.fblf(Location()));
		width *= horizontalScalingFactor;
		height *= verticalScalingFactor;
	}

	public virtual void Translate(float x, float y)
	{
		// The float offsets are added to the double fields, so repeated calls build up in double
		// precision.
		left += x;
		top += y;
	}

	public virtual TransformState2 Clone()
	{
		TransformState2 copy = new TransformState2();
		// Subclasses that override Clone can call CopyTo to fill in the base fields.
		CopyTo(copy);
		return copy;
	}

	protected void CopyTo(TransformState2 target)
	{
		target.flipX = flipX;
		target.height = height;
		// The rotation is copied by reference, so a clone and its source share one Angle until
		// SetRotation replaces it.
		target.rotation = rotation;
		target.flipY = flipY;
		target.width = width;
		target.left = left;
		target.top = top;
	}

	public bool FlipX()
	{
		return flipX;
	}

	public void SetFlipX(bool value)
	{
		flipX = value;
	}

	public bool FlipY()
	{
		return flipY;
	}

	public void SetFlipY(bool value)
	{
		flipY = value;
	}

	public Angle Rotation()
	{
		return rotation;
	}

	public void SetRotation(Angle value)
	{
		rotation = value;
	}

	public double Width()
	{
		return width;
	}

	public void SetWidth(double value)
	{
		width = value;
	}

	public double Height()
	{
		return height;
	}

	public void SetHeight(double value)
	{
		height = value;
	}

	public double Left()
	{
		return left;
	}

	public void SetLeft(double value)
	{
		left = value;
	}

	public double Top()
	{
		return top;
	}

	public void SetTop(double value)
	{
		top = value;
	}

	public PointF Location()
	{
		return new PointF((float)Left(), (float)Top());
	}

	public void SetLocation(PointF p)
	{
		SetLeft(p.X);
		SetTop(p.Y);
	}

	public RectangleF Bounds()
	{
		return new RectangleF((float)Left(), (float)Top(), (float)Width(), (float)Height());
	}

	public virtual PointF HalfSize()
	{
		return new PointF((float)(Width() / 2.0), (float)(Height() / 2.0));
	}

	public virtual PointF Center()
	{
		// For example, Left 10 and Width 4 give a centre X of 12.
		return new PointF((float)(Left() + Width() / 2.0), (float)(Top() + Height() / 2.0));
	}

	public virtual float ScaleX()
	{
		// This base type always reports 1, and only overrides return anything else.
		return 1f;
	}

	public virtual float ScaleY()
	{
		return 1f;
	}

	public virtual double MinX()
	{
		return Left();
	}

	public virtual double MinY()
	{
		return Top();
	}
}
