/// <summary>
/// Mutable value type holding three points, each with its own getter and setter. Because it is a
/// struct, calling a setter on a copy, such as one returned from a method, leaves the original
/// unchanged.
/// </summary>
internal struct PointTriple
{
    public System.Drawing.PointF GetFirstPoint() { return this.firstPoint; }

    public void SetFirstPoint(System.Drawing.PointF value)
    {
        firstPoint = value;
    }

    public System.Drawing.PointF GetSecondPoint() { return this.secondPoint; }

    public void SetSecondPoint(System.Drawing.PointF value)
    {
        secondPoint = value;
    }

    public System.Drawing.PointF GetThirdPoint() { return this.thirdPoint; }

    public void SetThirdPoint(System.Drawing.PointF value)
    {
        thirdPoint = value;
    }

    private System.Drawing.PointF firstPoint;
    private System.Drawing.PointF secondPoint;
    private System.Drawing.PointF thirdPoint;
}
