/*
 * Mutable 2D point of doubles with copy construction, Clone and value comparison.
 */
using Aspose.Diagram;

internal class Point2D
{
	// FieldOfs
	private double x;
	private double y;

	// Constructors
	public Point2D() : this(0, 0) {}
	public Point2D(Point2D other) : this(other.GetX(), other.GetY()) {}
	public Point2D(double x, double y)
	{
		this.SetX(x);
		this.SetY(y);
	}

	// Functions
	public double GetX() {return x;}
	public void SetX(double value) { x = value; }
	public double GetY() {return y;}
	public void SetY(double value) { y = value; }
	
	public bool IsEqualTo(Point2D other)
	{
		// Uses exact == on doubles, so 0.1+0.2 and 0.3 compare unequal; a null argument gives
		// false.
		return other != null && other.GetX() == GetX() && other.GetY() == GetY();
	}
	
	public Point2D Clone()
	{
		return new Point2D(this);
	}
}
