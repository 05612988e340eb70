/// <summary>
/// Holds left, top, right and bottom as given, with no ordering check between opposite edges, and
/// passes the fixed values 5 and 16 to the NameBase3 constructor.
/// </summary>
internal sealed class TransformBase : NameBase3
{
    private double left;
    private double top;
    private double right;
    private double bottom;

    public TransformBase(double left, double top, double right, double bottom) : base(5, 16)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }

    public double GetLeft()
    {
        return left;
    }

    public double GetTop()
    {
        return top;
    }

    public double GetRight()
    {
        return right;
    }

    public double GetBottom()
    {
        return bottom;
    }
}
